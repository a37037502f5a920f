/*
 * Draws its own check box: a square of side CheckboxHeight placed CheckboxLeft pixels from the
 * left and centred vertically, an X inside it when Checked, and Text to its right. Nothing is kept
 * between paints: every Paint rebuilds the picture from these four properties.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Pelnero.Dematerializare.CustomControls
{
	[DefaultBindingProperty("Checked")]
	public partial class UserControlCheckBox : UserControl
	{
		public UserControlCheckBox()
		{
			InitializeComponent();
			this.Checked = false;
			this.CheckboxHeight = 14;
			this.CheckboxLeft = 2;
			this.Text = "checkBox";
			this.Paint+=new PaintEventHandler(UserControlCheckBox_Paint);
		}

		private void UserControlCheckBox_Paint(object sender, PaintEventArgs e)
		{
			int left = this.CheckboxLeft;
			// Integer division centres the square. For example, Height 20 and CheckboxHeight 14
			// give top 3, right 16 and bottom 17.
			int top = (this.Height- this.CheckboxHeight)/2;
			int right = left + this.CheckboxHeight;
			int bottom = top + this.CheckboxHeight;
			const int SPACE = 3;

			e.Graphics.DrawRectangle(Pens.Black, left,top,this.CheckboxHeight, this.CheckboxHeight);
			if (this.Checked)
			{
				// The pen is created for each paint and disposed by the using block.
				using (Pen tickPen = new Pen(System.Drawing.Brushes.Black, 2.0f))
				{
					// With SPACE 3 and the numbers above, the two diagonals run from (5,6) to
					// (13,14) and from (5,14) to (13,6).
					e.Graphics.DrawLine(tickPen, left+SPACE, top+SPACE, right-SPACE, bottom-SPACE);
					e.Graphics.DrawLine(tickPen, left + SPACE, bottom - SPACE, right - SPACE, top + SPACE);
				}
			}

			SizeF textSize = e.Graphics.MeasureString(this.Text, this.Font);
			int textTop = (int)((this.Height-textSize.Height)/2);
			// The text starts SPACE pixels right of the box, at x 19 in the example, and is
			// centred on its measured height.
			e.Graphics.DrawString(this.Text, this.Font, Brushes.Black, right + SPACE, textTop);
		}

		[DefaultValue("")]
		public override string Text
		{
			get;
			set;
		}

		[DefaultValue(false)]
		public bool Checked
		{
			get;
			set;
		}

		[DefaultValue(14)]
		public int CheckboxHeight
		{
			get;
			set;
		}

		[DefaultValue(2)]
		public int CheckboxLeft
		{
			get;
			set;
		}
	}
}
