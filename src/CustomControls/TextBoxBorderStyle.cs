/*
 * Width and gap of one border side of a template control's box.
 */
namespace Pelnero.Dematerializare.CustomControls
{
    public struct TextBoxBorderStyle
    {
        public int borderWidth;
        public int borderGap;
        public TextBoxBorderStyle(int borderWidth, int borderGap)
        {
            this.borderWidth = borderWidth;
            this.borderGap = borderGap;
        }
    }
}
