/*
 * Label whose text is set once, at construction, to the Versiune constant's version string.
 */
using System.Windows.Forms;

namespace Pelnero.Dematerializare.CustomControls
{
    public class GetAssemblyControl : Label
    {
        public const string Versiune = "1/2015";

        public GetAssemblyControl()
        {
            this.Text = string.Format(@"Versiunea {0}", Versiune);
        }
    }
}
