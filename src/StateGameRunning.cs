/// <summary>
/// Playing state that adds nothing to StateGamePlayingBase.
/// </summary>
public class StateGameRunning : StateGamePlayingBase
{
}
