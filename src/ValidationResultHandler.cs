namespace Hello.Validation
{
	/// <summary>
	/// Receives the results of a validation.
	/// </summary>
	public delegate void ValidationResultHandler( ValidationResult pResult );
}
