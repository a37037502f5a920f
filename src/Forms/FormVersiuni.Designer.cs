namespace Pelnero.Dematerializare.Forms {
    partial class FormVersiuni {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelOPT;
        private System.Windows.Forms.Label labelOP;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelOPT = new System.Windows.Forms.Label();
            this.labelOP = new System.Windows.Forms.Label();
            this.labelDPE = new System.Windows.Forms.Label();
            this.labelVersiuneOP = new System.Windows.Forms.Label();
            this.labelVersiuneOPT = new System.Windows.Forms.Label();
            this.labelVersiuneDPE = new System.Windows.Forms.Label();
            this.labelProgram = new System.Windows.Forms.Label();
            this.labelAssembly = new System.Windows.Forms.Label();
            this.panelFill.SuspendLayout();
            this.panelOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLogo
            // 
            this.panelLogo.Size = new System.Drawing.Size(398, 76);
            // 
            // panelTitle
            // 
            this.panelTitle.Size = new System.Drawing.Size(398, 45);
            // 
            // panelFill
            // 
            this.panelFill.Controls.Add(this.labelAssembly);
            this.panelFill.Controls.Add(this.labelProgram);
            this.panelFill.Controls.Add(this.labelVersiuneDPE);
            this.panelFill.Controls.Add(this.labelVersiuneOPT);
            this.panelFill.Controls.Add(this.labelVersiuneOP);
            this.panelFill.Controls.Add(this.labelDPE);
            this.panelFill.Controls.Add(this.labelOPT);
            this.panelFill.Controls.Add(this.labelOP);
            this.panelFill.Location = new System.Drawing.Point(0, 121);
            this.panelFill.Size = new System.Drawing.Size(398, 117);
            // 
            // panelOptions
            // 
            this.panelOptions.Controls.Add(this.buttonCancel);
            this.panelOptions.Location = new System.Drawing.Point(0, 238);
            this.panelOptions.Size = new System.Drawing.Size(398, 60);
            this.panelOptions.Controls.SetChildIndex(this.buttonCancel, 0);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(288, 11);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 40);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Inapoi";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelOPT
            // 
            this.labelOPT.Location = new System.Drawing.Point(11, 35);
            this.labelOPT.Name = "labelOPT";
            this.labelOPT.Size = new System.Drawing.Size(153, 21);
            this.labelOPT.TabIndex = 2;
            this.labelOPT.Text = "OPT";
            // 
            // labelOP
            // 
            this.labelOP.Location = new System.Drawing.Point(11, 6);
            this.labelOP.Name = "labelOP";
            this.labelOP.Size = new System.Drawing.Size(153, 21);
            this.labelOP.TabIndex = 0;
            this.labelOP.Text = "OP";
            // 
            // labelDPE
            // 
            this.labelDPE.Location = new System.Drawing.Point(11, 64);
            this.labelDPE.Name = "labelDPE";
            this.labelDPE.Size = new System.Drawing.Size(166, 21);
            this.labelDPE.TabIndex = 4;
            this.labelDPE.Text = "DPE";
            // 
            // labelVersiuneOP
            // 
            this.labelVersiuneOP.Location = new System.Drawing.Point(235, 6);
            this.labelVersiuneOP.Name = "labelVersiuneOP";
            this.labelVersiuneOP.Size = new System.Drawing.Size(153, 21);
            this.labelVersiuneOP.TabIndex = 5;
            this.labelVersiuneOP.Text = "Versiune OP";
            // 
            // labelVersiuneOPT
            // 
            this.labelVersiuneOPT.Location = new System.Drawing.Point(235, 35);
            this.labelVersiuneOPT.Name = "labelVersiuneOPT";
            this.labelVersiuneOPT.Size = new System.Drawing.Size(153, 21);
            this.labelVersiuneOPT.TabIndex = 6;
            this.labelVersiuneOPT.Text = "Versiune OPT";
            // 
            // labelVersiuneDPE
            // 
            this.labelVersiuneDPE.Location = new System.Drawing.Point(235, 64);
            this.labelVersiuneDPE.Name = "labelVersiuneDPE";
            this.labelVersiuneDPE.Size = new System.Drawing.Size(153, 21);
            this.labelVersiuneDPE.TabIndex = 7;
            this.labelVersiuneDPE.Text = "Versiune DPE";
            // 
            // labelProgram
            // 
            this.labelProgram.AutoSize = true;
            this.labelProgram.Location = new System.Drawing.Point(11, 89);
            this.labelProgram.Name = "labelProgram";
            this.labelProgram.Size = new System.Drawing.Size(55, 15);
            this.labelProgram.TabIndex = 8;
            this.labelProgram.Text = "Program";
            // 
            // labelAssembly
            // 
            this.labelAssembly.Location = new System.Drawing.Point(235, 89);
            this.labelAssembly.Name = "labelAssembly";
            this.labelAssembly.Size = new System.Drawing.Size(153, 21);
            this.labelAssembly.TabIndex = 9;
            this.labelAssembly.Text = "dinamic";
            // 
            // FormVersiuni
            // 
            this.ClientSize = new System.Drawing.Size(398, 298);
            this.DisplayLogo = true;
            this.DisplayLogoText = true;
            this.KeyPreview = true;
            this.Name = "FormVersiuni";
            this.Text = "Versiuni template-uri";
            this.TitleText = "Versiuni template-uri";
            this.Load += new System.EventHandler(this.FormVersiuni_Load);
            this.panelFill.ResumeLayout(false);
            this.panelFill.PerformLayout();
            this.panelOptions.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        private System.Windows.Forms.Label labelDPE;
        private System.Windows.Forms.Label labelVersiuneDPE;
        private System.Windows.Forms.Label labelVersiuneOPT;
        private System.Windows.Forms.Label labelVersiuneOP;
        private System.Windows.Forms.Label labelAssembly;
        private System.Windows.Forms.Label labelProgram;
    }
}
