// Stand-in for the Unibill billing plug-in: how the biller came up.
public enum UnibillState
{
	SUCCESS,
	SUCCESS_WITH_ERRORS,
	CRITICAL_ERROR
}
