/*
 * Banca is 0, the default value; Client is 1.
 */
namespace Pelnero.Dematerializare.DocumentHandling
{
	public enum TipExemplar
	{
		Banca,
		Client
	}
}
