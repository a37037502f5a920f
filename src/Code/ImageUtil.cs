using System.Drawing;
using System.Windows.Forms;

namespace Pelnero.Dematerializare.Code
{
	public static class ImageUtil
	{
		/// <summary>
		/// Draws the control and its visible children into the bitmap, also when the control has
		/// no parent or window, as the print view is never on screen. Each control is drawn on its
		/// own and placed at its offset, children over their parent.
		/// </summary>
		public static void DrawToBitmap(Bitmap bitmap, Control control)
		{
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				DrawControl(g, control, Point.Empty);
			}
		}

		private static void DrawControl(Graphics g, Control control, Point offset)
		{
			if (control.Width <= 0 || control.Height <= 0)
			{
				return;
			}

			using (Bitmap image = new Bitmap(control.Width, control.Height))
			{
				control.DrawToBitmap(image, new Rectangle(Point.Empty, control.Size));
				g.DrawImage(image, offset.X, offset.Y, control.Width, control.Height);
			}

			for (int i = control.Controls.Count - 1; i >= 0; i--)
			{
				Control child = control.Controls[i];
				if (child.Visible)
				{
					DrawControl(g, child, new Point(offset.X + child.Left, offset.Y + child.Top));
				}
			}
		}
	}
}
