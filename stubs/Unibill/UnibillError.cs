// Stand-in for the Unibill billing plug-in: the errors the biller reports (it reports none).
namespace Unibill
{
	public enum UnibillError
	{
	}
}
