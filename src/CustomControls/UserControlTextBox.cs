/*
 * Paints Text from TextOffsetY pixels down, then rules horizontal lines, like lined paper, down to
 * the bottom edge.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Pelnero.Dematerializare.CustomControls
{
	[DefaultBindingProperty("Text")]
	public partial class UserControlTextBox : UserControl
	{
		public UserControlTextBox()
		{
			InitializeComponent();
			this.Text = "textBoxs";
			this.TextOffsetY = 5;
			this.Paint+=new PaintEventHandler(UserControlTextBox_Paint);
		}

		private void UserControlTextBox_Paint(object sender, PaintEventArgs e)
		{
			// text
			Rectangle rect = new Rectangle(0, this.TextOffsetY, this.Width, this.Height - this.TextOffsetY);
			e.Graphics.DrawString(this.Text, this.Font, Brushes.Black, rect);
			// linii
			float indent = 1.5f;
			// "A" stands in for an empty Text so the line spacing still comes from the font.
			string test = (!String.IsNullOrEmpty(this.Text)? this.Text : "A");
			SizeF size = e.Graphics.MeasureString(test, this.Font);
			// Spacing is the measured height less 1.5. With Height 50, offset 5 and a measured
			// height of 15, lines fall at 18.5, 32 and 45.5, and 59 stops the loop.
			for (int line = 1; this.TextOffsetY + line * (size.Height - indent) < this.Height; line++)
			{
				float y = this.TextOffsetY + line * (size.Height - indent);
				e.Graphics.DrawLine(Pens.Black, 0, y,this.Width, y);
			}
		}

		[DefaultValue("")]
		public override string Text
		{
			get { return base.Text; }
			// Invalidate makes the new text show on the next repaint.
			set { base.Text = value; this.Invalidate(); }
		}

		[DefaultValue(5)]
		public int TextOffsetY
		{
			get;
			set;
		}
	}
}
