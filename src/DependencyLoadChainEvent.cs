using Hello.Dependency;

namespace Hello.ChainReaction
{
	/// <summary>
	/// Chain step that loads a dependency and holds the chain until it is loaded.
	/// </summary>
	public class DependencyLoadChainEvent : IChainReactionEvent
	{
		IDependency _dependency;
		bool _started;

		public DependencyLoadChainEvent( IDependency pDependency )
		{
			_dependency = pDependency;
		}

		public bool Update()
		{
			if( !_started )
			{
				_started = true;
				_dependency.Load();
			}

			if( !_dependency.isLoaded )
			{
				_dependency.Update();
			}

			return _dependency.isLoaded;
		}
	}
}
