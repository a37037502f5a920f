/*
 * Declares one method, MarcheazaDocumentNemodificat, taking and returning nothing, for
 * implementers.
 */
namespace Pelnero.Dematerializare.Forms
{
	public interface IMarcheazaDocumentNemodificat
	{
		void MarcheazaDocumentNemodificat();
	}
}
