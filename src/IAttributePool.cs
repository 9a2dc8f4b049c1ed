/// <summary>
/// An attribute asset that makes scene objects; Teardown destroys them.
/// </summary>
public interface IAttributePool
{
	void Teardown();
}
