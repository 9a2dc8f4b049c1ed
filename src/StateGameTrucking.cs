/// <summary>
/// Playing state with no behaviour beyond StateGamePlayingBase.
/// </summary>
public class StateGameTrucking : StateGamePlayingBase
{
}
