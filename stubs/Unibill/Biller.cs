// Stand-in for the Unibill billing plug-in: namespace Unibill.Impl, which Store.cs imports; nothing in it is used.
namespace Unibill.Impl
{
	internal class Biller
	{
	}
}
