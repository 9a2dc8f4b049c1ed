namespace CalmefenSequences
{
	/// <summary>
	/// Plays an effect sequence (the HelloSequence children under it).
	/// </summary>
	public class CalmefenSequencePlayer : HelloSequencePlayer
	{
	}
}
