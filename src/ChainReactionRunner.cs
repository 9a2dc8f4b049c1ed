using UnityEngine;

namespace Hello.ChainReaction
{
	/// <summary>
	/// Component that updates a chain reaction each frame.
	/// </summary>
	public class ChainReactionRunner : MonoBehaviour
	{
		public ChainReaction chain = new ChainReaction();

		/// <summary>
		/// Removes the component once the chain is empty.
		/// </summary>
		public bool RemoveWhenEmpty { get; set; }

		void Update()
		{
			chain.Update();

			if( RemoveWhenEmpty && chain.isEmpty )
			{
				Destroy( this );
			}
		}
	}
}
