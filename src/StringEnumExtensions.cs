using System;

public static class StringEnumExtensions
{
	/// <summary>
	/// Parses an enum value by name, or returns the default when the string names none.
	/// </summary>
	public static T ToEnum<T>( this string pValue, T pDefault ) where T : struct
	{
		T result;

		return Enum.TryParse<T>( pValue, out result ) ? result : pDefault;
	}
}
