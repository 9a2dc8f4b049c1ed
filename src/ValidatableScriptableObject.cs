using UnityEngine;

namespace Hello.Validation
{
	/// <summary>
	/// Base class for assets that validate themselves when they load.
	/// </summary>
	public abstract class ValidatableScriptableObject : ScriptableObject
	{
		protected ValidationResultHandler _resultHandler;

		#region Validation

		protected virtual void OnEnable()
		{
			_resultHandler = ValidationResult.Log;
			OnValidateObject( _resultHandler );
		}

		/// <summary>
		/// Checks the asset and reports problems to the handler.
		/// </summary>
		public virtual void OnValidateObject( ValidationResultHandler pResultHandler ) {}

		/// <summary>
		/// Reports a failure when the object is null.
		/// </summary>
		protected bool AssertNotNull( object pObject, string pMessage )
		{
			if( pObject == null || ( pObject is Object && (Object)pObject == null ) )
			{
				_resultHandler( new ValidationResult { message = pMessage, source = this } );
				return false;
			}

			return true;
		}

		/// <summary>
		/// Loads the named asset from Resources.
		/// </summary>
		protected T GetAsset<T>( string pName ) where T : Object
		{
			return Resources.Load( pName, typeof( T ) ) as T;
		}

		#endregion
	}
}
