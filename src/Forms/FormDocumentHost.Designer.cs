namespace Pelnero.Dematerializare.Forms
{
    partial class FormDocumentHost
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button buttonSalvare;
        private System.Windows.Forms.Button buttonTiparire;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Panel panelHost;
        private System.Windows.Forms.ErrorProvider infoProvider;
        private System.Windows.Forms.Timer timerAutoSave;
        private System.Windows.Forms.Button buttonSalvareImagine;
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDocumentHost));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonTiparire = new System.Windows.Forms.Button();
            this.buttonSalvare = new System.Windows.Forms.Button();
            this.panelHost = new System.Windows.Forms.Panel();
            this.infoProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.timerAutoSave = new System.Windows.Forms.Timer(this.components);
            this.buttonSalvareImagine = new System.Windows.Forms.Button();
            this.panelFill.SuspendLayout();
            this.panelOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // panelLogo
            // 
            this.panelLogo.Click += new System.EventHandler(this.panelLogo_Click);
            // 
            // panelFill
            // 
            this.panelFill.Controls.Add(this.panelHost);
            // 
            // panelOptions
            // 
            this.panelOptions.Controls.Add(this.buttonSalvareImagine);
            this.panelOptions.Controls.Add(this.buttonSalvare);
            this.panelOptions.Controls.Add(this.buttonTiparire);
            this.panelOptions.Controls.Add(this.buttonCancel);
            this.panelOptions.Controls.SetChildIndex(this.buttonCancel, 0);
            this.panelOptions.Controls.SetChildIndex(this.buttonTiparire, 0);
            this.panelOptions.Controls.SetChildIndex(this.buttonSalvare, 0);
            this.panelOptions.Controls.SetChildIndex(this.buttonSalvareImagine, 0);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonCancel.Location = new System.Drawing.Point(686, 10);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(105, 40);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Inapoi";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonTiparire
            // 
            this.buttonTiparire.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonTiparire.Location = new System.Drawing.Point(575, 10);
            this.buttonTiparire.Name = "buttonTiparire";
            this.buttonTiparire.Size = new System.Drawing.Size(105, 40);
            this.buttonTiparire.TabIndex = 2;
            this.buttonTiparire.Text = "Tiparire";
            this.buttonTiparire.Click += new System.EventHandler(this.buttonTiparire_Click);
            // 
            // buttonSalvare
            // 
            this.buttonSalvare.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonSalvare.Location = new System.Drawing.Point(353, 10);
            this.buttonSalvare.Name = "buttonSalvare";
            this.buttonSalvare.Size = new System.Drawing.Size(105, 40);
            this.buttonSalvare.TabIndex = 0;
            this.buttonSalvare.Text = "Salvare";
            this.buttonSalvare.Click += new System.EventHandler(this.buttonSalvare_Click);
            // 
            // panelHost
            // 
            this.panelHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelHost.Location = new System.Drawing.Point(0, 0);
            this.panelHost.Name = "panelHost";
            this.panelHost.Size = new System.Drawing.Size(798, 423);
            this.panelHost.TabIndex = 4;
            // 
            // infoProvider
            // 
            this.infoProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.infoProvider.ContainerControl = this;
            this.infoProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("infoProvider.Icon")));
            // 
            // timerAutoSave
            // 
            this.timerAutoSave.Interval = 30000;
            this.timerAutoSave.Tick += new System.EventHandler(this.timerAutoSave_Tick);
            // 
            // buttonSalvareImagine
            // 
            this.buttonSalvareImagine.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonSalvareImagine.Location = new System.Drawing.Point(464, 10);
            this.buttonSalvareImagine.Name = "buttonSalvareImagine";
            this.buttonSalvareImagine.Size = new System.Drawing.Size(105, 40);
            this.buttonSalvareImagine.TabIndex = 1;
            this.buttonSalvareImagine.Text = "Salvare Imagine";
            this.buttonSalvareImagine.Click += new System.EventHandler(this.buttonSalvareImagine_Click);
            // 
            // FormDocumentHost
            // 
            this.ClientSize = new System.Drawing.Size(798, 598);
            this.DisplayLogo = true;
            this.DisplayLogoText = true;
            this.Name = "FormDocumentHost";
            this.Text = "Creare Documente";
            this.TitleText = "Creare Documente";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDocumentHost_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormDocumentHost_FormClosed);
            this.Load += new System.EventHandler(this.FormDocumentHost_Load);
            this.Shown += new System.EventHandler(this.FormDocumentHost_Shown);
            this.panelFill.ResumeLayout(false);
            this.panelOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.infoProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
