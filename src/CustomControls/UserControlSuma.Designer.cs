namespace Pelnero.Dematerializare.CustomControls
{
	partial class UserControlSuma
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.textBoxParteIntreaga = new System.Windows.Forms.MaskedTextBox();
			this.textBoxParteZecimala = new System.Windows.Forms.MaskedTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// textBoxParteIntreaga
			// 
			this.textBoxParteIntreaga.AllowPromptAsInput = false;
			this.textBoxParteIntreaga.AsciiOnly = true;
			this.textBoxParteIntreaga.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
			this.textBoxParteIntreaga.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBoxParteIntreaga.HidePromptOnLeave = true;
			this.textBoxParteIntreaga.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
			this.textBoxParteIntreaga.Location = new System.Drawing.Point(0, 0);
			this.textBoxParteIntreaga.Mask = "0000000000";
			this.textBoxParteIntreaga.Name = "textBoxParteIntreaga";
			this.textBoxParteIntreaga.PromptChar = ' ';
			this.textBoxParteIntreaga.Size = new System.Drawing.Size(85, 20);
			this.textBoxParteIntreaga.TabIndex = 0;
			this.textBoxParteIntreaga.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBoxParteIntreaga.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
			this.textBoxParteIntreaga.Enter += new System.EventHandler(this.textBoxParteIntreaga_Enter);
			this.textBoxParteIntreaga.Click += new System.EventHandler(this.textBoxParteIntreaga_Enter);
			this.textBoxParteIntreaga.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.textBoxParteIntreaga.Leave += new System.EventHandler(this.textBoxParteIntreaga_Leave);
			// 
			// textBoxParteZecimala
			// 
			this.textBoxParteZecimala.AllowPromptAsInput = false;
			this.textBoxParteZecimala.AsciiOnly = true;
			this.textBoxParteZecimala.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
			this.textBoxParteZecimala.Dock = System.Windows.Forms.DockStyle.Right;
			this.textBoxParteZecimala.HidePromptOnLeave = true;
			this.textBoxParteZecimala.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
			this.textBoxParteZecimala.Location = new System.Drawing.Point(95, 0);
			this.textBoxParteZecimala.Mask = "00";
			this.textBoxParteZecimala.Name = "textBoxParteZecimala";
			this.textBoxParteZecimala.PromptChar = ' ';
			this.textBoxParteZecimala.Size = new System.Drawing.Size(25, 20);
			this.textBoxParteZecimala.TabIndex = 0;
			this.textBoxParteZecimala.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
			this.textBoxParteZecimala.Enter += new System.EventHandler(this.textBoxParteZecimala_Enter);
			this.textBoxParteZecimala.Click += new System.EventHandler(this.textBoxParteZecimala_Enter);
			this.textBoxParteZecimala.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.textBoxParteZecimala.Leave += new System.EventHandler(this.textBoxParteZecimala_Leave);
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Right;
			this.label1.Location = new System.Drawing.Point(85, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(10, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = ",";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// UserControlSuma
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.textBoxParteIntreaga);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBoxParteZecimala);
			this.Name = "UserControlSuma";
			this.Size = new System.Drawing.Size(120, 20);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.MaskedTextBox textBoxParteIntreaga;
		private System.Windows.Forms.MaskedTextBox textBoxParteZecimala;
		private System.Windows.Forms.Label label1;
	}
}
