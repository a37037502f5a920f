/*
 * Lets a date be typed as eight character boxes, day, month and year in that order, and turns them
 * to and from a DateTime through ValueDateTime, which is also its default binding property.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Pelnero.Dematerializare.CustomControls
{
    [DefaultBindingProperty("ValueDateTime")]
    public class DateTimeTemplateControl : TextTemplateControl
    {
        private IContainer components;

        public DateTimeTemplateControl() : base()
		{
            InitializeComponent();

            // One box per character of the two-digit day, two-digit month and four-digit year.
            this.NumDigits = 8; // "ddMMyyyy"
            // Every box gets a spacing of 2, and all four border sides get zero width and zero
            // gap.
            this.FSpatiereControale = (i => 2);
            this.FBorderStyleTop = (i => new TextBoxBorderStyle(0, 0));
            this.FBorderStyleBottom = (i => new TextBoxBorderStyle(0, 0));
            this.FBorderStyleLeft = (i => new TextBoxBorderStyle(0, 0));
            this.FBorderStyleRight = (i => new TextBoxBorderStyle(0, 0));
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DateTime ValueDateTime
        {
            get
            {
                DateTime data;
                // Any text that is not a valid date in this exact form, such as a half-filled one,
                // is read as today's date instead of failing.
                if (DateTime.TryParseExact(Value, "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out data))
                    return data;
                else
                    return DateTime.Today;
            }
            // Only the date part is kept; the time of day is dropped by the format.
            set { Value = value.ToString("ddMMyyyy", CultureInfo.InvariantCulture); }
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
            components = new Container();
        }
    }
}
