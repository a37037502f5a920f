/*
 * New is 0, the enum's default value; then Edit 1, View 2.
 */
namespace Pelnero.Dematerializare.DocumentHandling
{
	public enum DocumentState
	{
		New,
		Edit,
		View
	}
}
