using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Globalization;

namespace Pelnero.Dematerializare.CustomControls
{
	[DefaultBindingProperty("Value")]
	public partial class UserControlSuma : UserControl
	{
		public UserControlSuma()
		{
			InitializeComponent();
			this.Value = 0;
		}


		// Also on Click: under Mono a click past the last character leaves a caret where typing is rejected.
		private void textBoxParteIntreaga_Enter(object sender, EventArgs e)
		{
			this.textBoxParteIntreaga.Focus();
			this.textBoxParteIntreaga.SelectAll();
		}

		private void textBoxParteZecimala_Enter(object sender, EventArgs e)
		{
			this.textBoxParteZecimala.Focus();
			this.textBoxParteZecimala.SelectAll();
		}

		private void textBoxParteIntreaga_Leave(object sender, EventArgs e)
		{
			// Writing back the parsed value rewrites the typed text in canonical form.
			this.ParteIntreaga = this.ParteIntreaga;	// trigger reformatting
			this.textBoxParteIntreaga.SelectionLength = 0;
		}

		private void textBoxParteZecimala_Leave(object sender, EventArgs e)
		{
			this.ParteZecimala = this.ParteZecimala;	// trigger reformatting
			this.textBoxParteZecimala.SelectionLength = 0;
		}

		private void textBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Space is the prompt character, so it is swallowed rather than typed into a digit
			// field.
			if (!e.Handled && e.KeyCode == Keys.Space)
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
			}
		}

		/// <summary>
		/// Obtine sau seteaza valoarea intreaga sau totala a sumei
		/// </summary>
		public long ParteIntreaga
		{
			get
			{
				string str = this.textBoxParteIntreaga.Text.Replace(" ", String.Empty);
				long val = 0;
				// An empty field reads as zero.
				if (!String.IsNullOrEmpty(str))
				{
					val = Int64.Parse(str, CultureInfo.InvariantCulture);
				}
				return val;
			}
			set
			{
				this.textBoxParteIntreaga.Text = value.ToString();
			}
		}

		/// <summary>
		/// Obtine sau seteaza valoarea zecimalelor sumei.
		/// </summary>
		public long ParteZecimala
		{
			get
			{
				string str = this.textBoxParteZecimala.Text.Replace(" ", String.Empty);
				long val = 0;
				if (!String.IsNullOrEmpty(str))
				{
					val = Int64.Parse(str, CultureInfo.InvariantCulture);
				}
				return val;
			}
			set
			{
				// The digits-only mask doubles as a numeric format string, padding to full width,
				// so 5 becomes "05".
				this.textBoxParteZecimala.Text = value.ToString(textBoxParteZecimala.Mask, CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// Obtine sau seteaza numarul de cifre ale sumei
		/// </summary>
		[DefaultValue(10)]
		public int NumarCifre
		{
			get
			{
				return textBoxParteIntreaga.Mask.Length;
			}
			set
			{
				this.textBoxParteIntreaga.Mask = new string('0', value);
			}
		}

		/// <summary>
		/// Obtine sau seteaza numarul de zecimale ale sumei
		/// </summary>
		[DefaultValue(2)]
		public int NumarZecimale
		{
			get
			{
				return textBoxParteZecimala.Mask.Length;
			}
			set
			{
				this.textBoxParteZecimala.Mask = new string('0', value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public decimal PutereZecimala
		{
			get
			{
				// Scale 1 makes this 1.0, and each decimal digit multiplies it by 0.1, so
				// NumarZecimale 2 gives 0.01.
				decimal val = new decimal(10 ,0,0,false, 1);
				for (int i=0; i<this.NumarZecimale; i++)
				{
					val *= new decimal(1,0,0,false,1);
				}
				return val;
			}
		}

		/// <summary>
		/// Obtine sau seteaza valoare
		/// </summary>
		public decimal Value
		{
			get
			{
				// Recombines the two fields: 12 and 34 with two decimals give 12 + 0.01 × 34 =
				// 12.34.
				return ((decimal)this.ParteIntreaga + this.PutereZecimala * (decimal)this.ParteZecimala);
			}
			set
			{
				this.ParteIntreaga = (long)value;
				decimal zecim = value - (long)value;
				// The fraction is divided by the step and truncated: 12.345 with two decimals
				// gives 12 and 34, dropping the 0.005.
				this.ParteZecimala = (long)(zecim / this.PutereZecimala);
			}
		}

		public int RightTextBoxWidth
		{
			get
			{
				return this.textBoxParteZecimala.Width;
			}
			set
			{
				this.textBoxParteZecimala.Width = value;
			}
		}
	}
}
