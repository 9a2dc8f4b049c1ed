namespace JohJSON
{
	/// <summary>
	/// Kind of a JSON node.
	/// </summary>
	public enum JSONNodeType
	{
		Null,
		Object,
		Array,
		String,
		Number,
		Bool
	}
}
