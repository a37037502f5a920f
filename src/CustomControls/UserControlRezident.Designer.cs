namespace Pelnero.Dematerializare.CustomControls
{
    partial class UserControlRezident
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.radioButtonR1 = new System.Windows.Forms.RadioButton();
            this.radioButtonR2 = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // radioButtonR1
            // 
            this.radioButtonR1.AutoSize = true;
            this.radioButtonR1.Dock = System.Windows.Forms.DockStyle.Left;
            this.radioButtonR1.Location = new System.Drawing.Point(0, 0);
            this.radioButtonR1.Name = "radioButtonR1";
            this.radioButtonR1.Size = new System.Drawing.Size(67, 20);
            this.radioButtonR1.TabIndex = 0;
            this.radioButtonR1.Text = "Rezident";
            this.radioButtonR1.UseVisualStyleBackColor = true;
            // 
            // radioButtonR2
            // 
            this.radioButtonR2.AutoSize = true;
            this.radioButtonR2.Dock = System.Windows.Forms.DockStyle.Left;
            this.radioButtonR2.Location = new System.Drawing.Point(67, 0);
            this.radioButtonR2.Name = "radioButtonR2";
            this.radioButtonR2.Size = new System.Drawing.Size(76, 20);
            this.radioButtonR2.TabIndex = 1;
            this.radioButtonR2.TabStop = true;
            this.radioButtonR2.Text = "Nerezident";
            this.radioButtonR2.UseVisualStyleBackColor = true;
            // 
            // UserControlRezident
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radioButtonR2);
            this.Controls.Add(this.radioButtonR1);
            this.Name = "UserControlRezident";
            this.Size = new System.Drawing.Size(170, 20);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.RadioButton radioButtonR1;
        private System.Windows.Forms.RadioButton radioButtonR2;
    }
}
