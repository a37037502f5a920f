/*
 * Unknown is 0, so it is the default value.
 */
namespace Pelnero.Dematerializare.DocumentHandling
{
	public enum PrintResult
	{
		Unknown,
		SentToPrinter,
		SentToImageFile
	}
}
