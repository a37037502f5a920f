/*
 * Sets up a text template of 24 character boxes for an IBAN, grouped in fours by wider spacing,
 * bound by its Value text.
 */
using System.ComponentModel;

namespace Pelnero.Dematerializare.CustomControls
{
    [DefaultBindingProperty("Value")]
    public class IbanTemplateControl : TextTemplateControl
    {
        private IContainer components;

        public IbanTemplateControl() : base()
		{
            InitializeComponent();

            this.NumDigits = 24; // "aa nnnn nnnn nnnn nnnn nnnn"
            // Indices 3, 7, 11, 15, 19 and 23 get a spacing of 6 and all others 2, so the 24 boxes
            // read as six groups of four.
            this.FSpatiereControale = (i => (i % 4 == 3) ? 6 : 2);
            this.FBorderStyleTop = (i => new TextBoxBorderStyle(0, 0));
            this.FBorderStyleBottom = (i => new TextBoxBorderStyle(0, 0));
            this.FBorderStyleLeft = (i => new TextBoxBorderStyle(0, 0));
            this.FBorderStyleRight = (i => new TextBoxBorderStyle(0, 0));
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
