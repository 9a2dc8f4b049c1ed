namespace Hello.Dependency
{
	/// <summary>
	/// Something a state needs loaded before it begins.
	/// </summary>
	public interface IDependency
	{
		/// <summary>
		/// Starts loading.
		/// </summary>
		void Load();

		/// <summary>
		/// Polled each frame while loading.
		/// </summary>
		void Update();

		bool isLoaded { get; }
	}
}
