namespace Hello.ChainReaction
{
	/// <summary>
	/// A step of a chain reaction.
	/// </summary>
	public interface IChainReactionEvent
	{
		/// <summary>
		/// Advances the step, from the chain update that reaches it on; returns true once it is done.
		/// </summary>
		bool Update();
	}
}
