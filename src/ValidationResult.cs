using UnityEngine;

namespace Hello.Validation
{
	/// <summary>
	/// A validation message about an object.
	/// </summary>
	public class ValidationResult
	{
		public bool success;
		public string message;
		public Object source;

		/// <summary>
		/// Result handler that logs failures with their source.
		/// </summary>
		public static void Log( ValidationResult pResult )
		{
			if( pResult.success )
			{
				return;
			}

			Component component = pResult.source as Component;
			string sourceName = component != null ? component.transform.FullName() : pResult.source.name;

			Debug.LogWarning( string.Format( "Validation failed: {0} ({1})", pResult.message, sourceName ) );
		}
	}
}
