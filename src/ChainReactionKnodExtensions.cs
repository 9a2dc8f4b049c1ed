using KnodSequences;

namespace Hello.ChainReaction
{
	public static class ChainReactionKnodExtensions
	{
		/// <summary>
		/// Plays the sequence and holds the chain until it has finished.
		/// </summary>
		public static void AddKnodSequencePlayer( this ChainReaction pChain, KnodSequencePlayer pPlayer )
		{
			pChain.AddAction( () => pPlayer.Play() );
			pChain.WaitUntil( () => !pPlayer.isPlaying );
		}
	}
}
