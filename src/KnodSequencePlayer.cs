namespace KnodSequences
{
	/// <summary>
	/// Plays a UI or character sequence (the HelloSequence children under it).
	/// </summary>
	public class KnodSequencePlayer : HelloSequencePlayer
	{
	}
}
