/*
 * Shows a decimal amount in right-aligned character boxes, formatted with the Romanian culture so
 * the decimal separator is a comma. ValueDecimal pads the formatted number with leading spaces to
 * the box count on write and parses the trimmed text back on read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace Pelnero.Dematerializare.CustomControls
{
    [DefaultBindingProperty("ValueDecimal")]
    public class NumericTemplateControl : TextTemplateControl
    {
        public NumericTemplateControl()
            : base()
        {
            InitializeComponent();

            this.NumericPrecision = 12;
            this.NumericScale = 2;
            this.FBorderStyleTop = (i => new TextBoxBorderStyle(0, 0));
            this.FBorderStyleBottom = (i => new TextBoxBorderStyle(0, 0));
            this.FBorderStyleLeft = (i => new TextBoxBorderStyle(0, 0));
            this.FBorderStyleRight = (i => new TextBoxBorderStyle(0, 0));
        }

        private bool initializedControls = false;
        private IContainer components;
        private CultureInfo culture = new CultureInfo("ro-RO");

        protected override void InitializeControls()
        {
            base.InitializeControls();
            // NumDigits is derived only on the first call, after the base setup, so changing
            // NumericPrecision later does not resize the boxes.
            if (!initializedControls)
            {
                // One extra box holds the decimal comma: precision 12 gives 13 boxes, enough for
                // "9999999999,99".
                this.NumDigits = 1 + this.NumericPrecision;
                initializedControls = true;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int NumericPrecision { get; set; } // total digits stored

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int NumericScale { get; set; } // digits to the right of the decimal point

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public decimal ValueDecimal
        {
            get
            {
                // The leading spaces from padding are dropped, so a minus sign stays first; blank
                // boxes after the first digit or sign count as zeros.
                string valoare = Value.TrimStart(' ').Replace(' ', '0');
                // An all-blank field reads as 0.
                return (valoare == String.Empty) ? new decimal(0) : decimal.Parse(valoare, culture);
            }
            set
            {
                // "F2" rounds to two decimals with no group separators, so -1234.5 becomes
                // "-1234,50".
                string mask = String.Format("F{0}", NumericScale);
                string valueStr = value.ToString(mask, culture);
                // A sign takes a box too, so with 13 boxes a negative value with ten integer
                // digits, 14 characters long, throws.
                if (valueStr.Length > NumDigits)
                    throw new ArgumentOutOfRangeException("value");
                // "-1234,50" gets five leading spaces to fill 13 boxes, which keeps the number
                // right-aligned.
                valueStr = new String(' ', NumDigits - valueStr.Length) + valueStr;
                Value = valueStr;
            }
        }

        private void NumericTemplateControl_Enter(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "NumericTemplateControl";
            this.Size = new Size(226, 24);
            this.Enter += new EventHandler(this.NumericTemplateControl_Enter);
            this.ResumeLayout(false);
        }
    }
}
