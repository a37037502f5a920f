/*
 * Shows a row of one-character text boxes and treats them as one string. InitializeControls
 * rebuilds the boxes whenever NumDigits, the spacing or a border delegate changes, and it keeps
 * the current Value. LayoutBoxes spreads the boxes over the client area, and OnPaint draws each
 * box's border lines. Typing fills a box and moves the focus right, and Backspace moves left. The
 * settingValue flag keeps user edits apart from Value assignments, so each kind raises
 * ValueChanged in its own way.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Pelnero.Dematerializare.CustomControls
{
    /// <summary>
    /// NumDigits casute de cate un caracter, asezate de la stanga la dreapta.
    /// </summary>
    [DefaultBindingProperty("Value")]
    public class TextTemplateControl : UserControl
    {
        private const int BoxWidth = 16;
        private const int BoxHeight = 20;

        private int numDigits;
        /// <summary>
        /// Starts empty, not null, so Value, layout and painting all work before NumDigits is set.
        /// </summary>
        private TextBox[] boxes = new TextBox[0];
        /// <summary>
        /// Takes a box index and gives the pixels between that box and the next one; the default is
        /// 2.
        /// </summary>
        private Func<int, int> fSpatiereControale = (i => 2);
        /// <summary>
        /// The four border delegates give each box, by index, the line width and the gap on each
        /// side. The default of zeros draws nothing and takes no space.
        /// </summary>
        private Func<int, TextBoxBorderStyle> fBorderStyleTop = (i => new TextBoxBorderStyle(0, 0));
        private Func<int, TextBoxBorderStyle> fBorderStyleBottom = (i => new TextBoxBorderStyle(0, 0));
        private Func<int, TextBoxBorderStyle> fBorderStyleLeft = (i => new TextBoxBorderStyle(0, 0));
        private Func<int, TextBoxBorderStyle> fBorderStyleRight = (i => new TextBoxBorderStyle(0, 0));
        /// <summary>
        /// True while the Value setter writes the boxes, so that their TextChanged events do not
        /// each raise ValueChanged.
        /// </summary>
        private bool settingValue;

        public event EventHandler ValueChanged;

        [DefaultValue(0)]
        public int NumDigits
        {
            get { return numDigits; }
            set
            {
                // Only a change rebuilds, so an override that sets the same value again ends here.
                if (numDigits == value)
                    return;
                numDigits = value;
                InitializeControls();
            }
        }

        /// <summary>
        /// Hidden from the designer, which does not write these delegates into generated code. Each
        /// set rebuilds the boxes, even when the same delegate is set again.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Func<int, int> FSpatiereControale
        {
            get { return fSpatiereControale; }
            set { fSpatiereControale = value; InitializeControls(); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Func<int, TextBoxBorderStyle> FBorderStyleTop
        {
            get { return fBorderStyleTop; }
            set { fBorderStyleTop = value; InitializeControls(); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Func<int, TextBoxBorderStyle> FBorderStyleBottom
        {
            get { return fBorderStyleBottom; }
            set { fBorderStyleBottom = value; InitializeControls(); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Func<int, TextBoxBorderStyle> FBorderStyleLeft
        {
            get { return fBorderStyleLeft; }
            set { fBorderStyleLeft = value; InitializeControls(); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Func<int, TextBoxBorderStyle> FBorderStyleRight
        {
            get { return fBorderStyleRight; }
            set { fBorderStyleRight = value; InitializeControls(); }
        }

        /// <summary>
        /// Caracterele casutelor; o casuta goala se citeste ca spatiu, spatiile de la sfarsit se elimina.
        /// </summary>
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Value
        {
            get
            {
                char[] chars = new char[boxes.Length];
                for (int i = 0; i < boxes.Length; i++)
                {
                    // Only the first character counts, as MaxLength is 1. An empty box in the
                    // middle stays a space, so boxes "A", "", "B", "" read "A B".
                    chars[i] = boxes[i].Text.Length > 0 ? boxes[i].Text[0] : ' ';
                }
                return new String(chars).TrimEnd();
            }
            set
            {
                // Read before writing, so the check below raises ValueChanged only on a real
                // change: setting "AB " over "AB" raises nothing.
                string old = Value;
                settingValue = true;
                try
                {
                    for (int i = 0; i < boxes.Length; i++)
                    {
                        // Characters past the last box are dropped, a null value clears every box,
                        // and a space leaves its box empty.
                        boxes[i].Text = (value != null && i < value.Length && value[i] != ' ') ? value[i].ToString() : String.Empty;
                    }
                }
                finally
                {
                    settingValue = false;
                }
                if (old != Value)
                    OnValueChanged(EventArgs.Empty);
            }
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, e);
        }

        /// <summary>
        /// Reface casutele, pastrand valoarea.
        /// </summary>
        protected virtual void InitializeControls()
        {
            // The value is saved before the old boxes are disposed and is written back below, cut
            // to the new box count. The new boxes start empty, so a rebuild raises ValueChanged
            // whenever the kept value is not empty.
            string valoare = Value;

            this.SuspendLayout();
            foreach (TextBox box in boxes)
            {
                this.Controls.Remove(box);
                box.Dispose();
            }

            boxes = new TextBox[numDigits];
            for (int i = 0; i < numDigits; i++)
            {
                TextBox box = new TextBox();
                box.MaxLength = 1;
                box.TextAlign = HorizontalAlignment.Center;
                box.BorderStyle = BorderStyle.FixedSingle;
                // Only the first box is a tab stop, so one Tab enters the control and the next Tab
                // leaves it. Typing and Backspace move the focus between boxes.
                box.TabStop = (i == 0);
                box.KeyPress += Box_KeyPress;
                box.KeyDown += Box_KeyDown;
                box.TextChanged += Box_TextChanged;
                box.Enter += delegate(object s, EventArgs e) { ((TextBox)s).SelectAll(); };
                boxes[i] = box;
                this.Controls.Add(box);
            }
            // The natural size gives each box BoxWidth x BoxHeight; a size set later stretches them.
            int width = 0, height = 0;
            for (int i = 0; i < numDigits; i++)
            {
                // Example: three boxes, no borders and spacing 2 give 16 + 2 + 16 + 2 + 16 = 52
                // pixels wide and 20 high.
                width += BoxWidth + BorderSpace(fBorderStyleLeft(i)) + BorderSpace(fBorderStyleRight(i)) + (i < numDigits - 1 ? fSpatiereControale(i) : 0);
                height = Math.Max(height, BoxHeight + BorderSpace(fBorderStyleTop(i)) + BorderSpace(fBorderStyleBottom(i)));
            }
            this.Size = new Size(width, height);
            // Called directly because OnResize does not run when the new size equals the old one.
            LayoutBoxes();
            this.ResumeLayout(false);

            Value = valoare;
            this.Invalidate();
        }

        private void LayoutBoxes()
        {
            if (boxes.Length == 0)
                return;

            int extra = 0;
            for (int i = 0; i < boxes.Length; i++)
            {
                extra += BorderSpace(fBorderStyleLeft(i)) + BorderSpace(fBorderStyleRight(i)) + (i < boxes.Length - 1 ? fSpatiereControale(i) : 0);
            }
            // The boxes share the client width left after borders and spacing, never less than 8
            // pixels each, and the remainder of the division stays unused on the right. At 52 wide
            // with three borderless boxes: (52 - 4) / 3 = 16.
            int width = Math.Max(8, (this.ClientSize.Width - extra) / boxes.Length);

            int x = 0;
            for (int i = 0; i < boxes.Length; i++)
            {
                int top = BorderSpace(fBorderStyleTop(i));
                // Each box fills the height left after its own top and bottom border space.
                int height = Math.Max(8, this.ClientSize.Height - top - BorderSpace(fBorderStyleBottom(i)));
                x += BorderSpace(fBorderStyleLeft(i));
                boxes[i].Bounds = new Rectangle(x, top, width, height);
                x += width + BorderSpace(fBorderStyleRight(i)) + fSpatiereControale(i);
            }
        }

        private static int BorderSpace(TextBoxBorderStyle style)
        {
            return style.borderWidth + style.borderGap;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutBoxes();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Border lines of borderWidth pixels, borderGap pixels away from each box.
            for (int i = 0; i < boxes.Length; i++)
            {
                // The lines go in the space LayoutBoxes left outside the box bounds. With a top
                // width of 1 and a gap of 2, the box starts at y 3 and the line is drawn at y 0.
                Rectangle r = boxes[i].Bounds;
                TextBoxBorderStyle top = fBorderStyleTop(i), bottom = fBorderStyleBottom(i), left = fBorderStyleLeft(i), right = fBorderStyleRight(i);
                if (top.borderWidth > 0)
                    e.Graphics.FillRectangle(Brushes.Black, r.Left, r.Top - BorderSpace(top), r.Width, top.borderWidth);
                if (bottom.borderWidth > 0)
                    e.Graphics.FillRectangle(Brushes.Black, r.Left, r.Bottom + bottom.borderGap, r.Width, bottom.borderWidth);
                if (left.borderWidth > 0)
                    e.Graphics.FillRectangle(Brushes.Black, r.Left - BorderSpace(left), r.Top, left.borderWidth, r.Height);
                if (right.borderWidth > 0)
                    e.Graphics.FillRectangle(Brushes.Black, r.Right + right.borderGap, r.Top, right.borderWidth, r.Height);
            }
        }

        private void Box_TextChanged(object sender, EventArgs e)
        {
            // Each edit the user makes in a box raises ValueChanged; the Value setter reports its
            // own edits once.
            if (!settingValue)
                OnValueChanged(EventArgs.Empty);
        }

        private void Box_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters go on to the text box's default handling.
            if (char.IsControl(e.KeyChar))
                return;

            // The typed character replaces the box's one and the next box gets the focus.
            TextBox box = (TextBox)sender;
            // Setting Text replaces the old character and raises ValueChanged through
            // Box_TextChanged. Handled stops the text box from inserting the key a second time.
            // The last box keeps the focus.
            box.Text = e.KeyChar.ToString();
            e.Handled = true;
            int index = Array.IndexOf(boxes, box);
            if (index < boxes.Length - 1)
                boxes[index + 1].Focus();
        }

        private void Box_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Back)
                return;

            // Backspace clears this box, or, if it is already empty, the previous one, moving there.
            TextBox box = (TextBox)sender;
            int index = Array.IndexOf(boxes, box);
            // In an empty first box, Backspace leaves it empty and keeps the focus there.
            if (box.Text.Length == 0 && index > 0)
            {
                box = boxes[index - 1];
                box.Focus();
            }
            box.Text = String.Empty;
            e.Handled = true;
            // SuppressKeyPress keeps Backspace from reaching KeyPress and the text box's own
            // editing.
            e.SuppressKeyPress = true;
        }
    }
}
