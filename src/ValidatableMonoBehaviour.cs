using System;
using UnityEngine;
using Hello.Validation;

/// <summary>
/// Base class for components that look up and validate their references when they wake.
/// </summary>
public abstract class ValidatableMonoBehaviour : MonoBehaviour
{
	#region Validation

	protected virtual void Awake()
	{
		Validate();
	}

	/// <summary>
	/// Runs the validation of the component.
	/// </summary>
	public void Validate()
	{
		OnValidateComponent( ValidationResult.Log );
	}

	/// <summary>
	/// Looks up the references of the component and reports problems to the handler.
	/// </summary>
	protected virtual void OnValidateComponent( ValidationResultHandler pResultHandler ) {}

	protected bool ValidateNotNull( object pObject, Type pType, string pPath )
	{
		return ValidateNotNull( pObject, string.Format( "no {0} at \"{1}\"", pType.Name, pPath ) );
	}

	/// <summary>
	/// Reports a failure when the object is null.
	/// </summary>
	protected bool ValidateNotNull( object pObject, string pMessage )
	{
		if( pObject == null || ( pObject is UnityEngine.Object && (UnityEngine.Object)pObject == null ) )
		{
			ValidationResult.Log( new ValidationResult { message = pMessage, source = this } );
			return false;
		}

		return true;
	}

	#endregion

	#region Lookups

	protected T GetElement<T>( string pFormat, params object[] pArgs ) where T : Component
	{
		return GetElement<T>( string.Format( pFormat, pArgs ) );
	}

	/// <summary>
	/// Finds the component at a path below this object: "A/B" (or "/A/B") walks down the children,
	/// "*/A/B" starts at the first A at any depth, "*/" takes the first one on this object or below.
	/// Missing objects are reported and created blank; an object lacking the component gets it added.
	/// </summary>
	protected T GetElement<T>( string pPath ) where T : Component
	{
		string path = pPath.TrimStart( '/' );
		bool anyDepth = path.StartsWith( "*/" );

		if( anyDepth )
		{
			path = path.Substring( 2 );

			if( path.Length == 0 )
			{
				T found = FindComponentBelow<T>( transform );
				return found != null ? found : ComponentOn<T>( transform );
			}
		}

		string[] parts = path.Split( '/' );
		Transform current = transform;
		bool reported = false;

		for( int i = 0; i < parts.Length; i++ )
		{
			Transform next = anyDepth && i == 0 ? FindBelow( current, parts[i] ) : FindChild( current, parts[i] );

			if( next == null )
			{
				if( !reported )
				{
					ValidationResult.Log( new ValidationResult { message = string.Format( "no \"{0}\", created a blank {1}", pPath, typeof( T ).Name ), source = this } );
					reported = true;
				}

				next = new GameObject( parts[i] ).transform;
				next.parent = current;
			}

			current = next;
		}

		return ComponentOn<T>( current );
	}

	/// <summary>
	/// Gets the named attribute from the attribute database; a missing one is reported and added blank.
	/// </summary>
	protected T GetAttribute<T>( string pName ) where T : GameAttribute
	{
		AttributeDatabase database = AttributeDatabase.instance;
		T attribute = database.GetAttribute<T>( pName );

		if( attribute == null )
		{
			ValidationResult.Log( new ValidationResult { message = string.Format( "no {0} \"{1}\", created a blank one", typeof( T ).Name, pName ), source = this } );

			attribute = ScriptableObject.CreateInstance<T>();
			attribute.name = pName;
			database.attributes.Add( attribute );
		}

		return attribute;
	}

	static T ComponentOn<T>( Transform pTransform ) where T : Component
	{
		if( typeof( T ) == typeof( Transform ) )
		{
			return pTransform as T;
		}

		return pTransform.gameObject.GetOrAddComponent<T>();
	}

	static T FindComponentBelow<T>( Transform pTransform ) where T : Component
	{
		T component = pTransform.GetComponent<T>();

		if( component != null )
		{
			return component;
		}

		foreach( Transform child in pTransform )
		{
			component = FindComponentBelow<T>( child );

			if( component != null )
			{
				return component;
			}
		}

		return null;
	}

	static Transform FindChild( Transform pParent, string pName )
	{
		foreach( Transform child in pParent )
		{
			if( child.name == pName )
			{
				return child;
			}
		}

		return null;
	}

	static Transform FindBelow( Transform pParent, string pName )
	{
		foreach( Transform child in pParent )
		{
			if( child.name == pName )
			{
				return child;
			}

			Transform found = FindBelow( child, pName );

			if( found != null )
			{
				return found;
			}
		}

		return null;
	}

	#endregion
}
