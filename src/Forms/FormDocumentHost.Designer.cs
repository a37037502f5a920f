namespace Pelnero.Dematerializare.Forms
{
    partial class FormDocumentHost
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button ultraButtonSalvare;
        private System.Windows.Forms.Button ultraButtonTiparire;
        private System.Windows.Forms.Button ultraButtonCancel;
        private System.Windows.Forms.Panel panelHost;
        private System.Windows.Forms.ErrorProvider infoProvider;
        private System.Windows.Forms.Timer timerAutoSave;
        private System.Windows.Forms.Button ultraButtonSalvareImagine;
        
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
            this.ultraButtonCancel = new System.Windows.Forms.Button();
            this.ultraButtonTiparire = new System.Windows.Forms.Button();
            this.ultraButtonSalvare = new System.Windows.Forms.Button();
            this.panelHost = new System.Windows.Forms.Panel();
            this.infoProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.timerAutoSave = new System.Windows.Forms.Timer(this.components);
            this.ultraButtonSalvareImagine = new System.Windows.Forms.Button();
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
            this.panelOptions.Controls.Add(this.ultraButtonSalvareImagine);
            this.panelOptions.Controls.Add(this.ultraButtonSalvare);
            this.panelOptions.Controls.Add(this.ultraButtonTiparire);
            this.panelOptions.Controls.Add(this.ultraButtonCancel);
            this.panelOptions.Controls.SetChildIndex(this.ultraButtonCancel, 0);
            this.panelOptions.Controls.SetChildIndex(this.ultraButtonTiparire, 0);
            this.panelOptions.Controls.SetChildIndex(this.ultraButtonSalvare, 0);
            this.panelOptions.Controls.SetChildIndex(this.ultraButtonSalvareImagine, 0);
            // 
            // ultraButtonCancel
            // 
            this.ultraButtonCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.ultraButtonCancel.Location = new System.Drawing.Point(686, 10);
            this.ultraButtonCancel.Name = "ultraButtonCancel";
            this.ultraButtonCancel.Size = new System.Drawing.Size(105, 40);
            this.ultraButtonCancel.TabIndex = 3;
            this.ultraButtonCancel.Text = "Inapoi";
            this.ultraButtonCancel.Click += new System.EventHandler(this.ultraButtonCancel_Click);
            // 
            // ultraButtonTiparire
            // 
            this.ultraButtonTiparire.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.ultraButtonTiparire.Location = new System.Drawing.Point(575, 10);
            this.ultraButtonTiparire.Name = "ultraButtonTiparire";
            this.ultraButtonTiparire.Size = new System.Drawing.Size(105, 40);
            this.ultraButtonTiparire.TabIndex = 2;
            this.ultraButtonTiparire.Text = "Tiparire";
            this.ultraButtonTiparire.Click += new System.EventHandler(this.buttonTiparire_Click);
            // 
            // ultraButtonSalvare
            // 
            this.ultraButtonSalvare.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.ultraButtonSalvare.Location = new System.Drawing.Point(353, 10);
            this.ultraButtonSalvare.Name = "ultraButtonSalvare";
            this.ultraButtonSalvare.Size = new System.Drawing.Size(105, 40);
            this.ultraButtonSalvare.TabIndex = 0;
            this.ultraButtonSalvare.Text = "Salvare";
            this.ultraButtonSalvare.Click += new System.EventHandler(this.buttonSalvare_Click);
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
            // ultraButtonSalvareImagine
            // 
            this.ultraButtonSalvareImagine.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.ultraButtonSalvareImagine.Location = new System.Drawing.Point(464, 10);
            this.ultraButtonSalvareImagine.Name = "ultraButtonSalvareImagine";
            this.ultraButtonSalvareImagine.Size = new System.Drawing.Size(105, 40);
            this.ultraButtonSalvareImagine.TabIndex = 1;
            this.ultraButtonSalvareImagine.Text = "Salvare Imagine";
            this.ultraButtonSalvareImagine.Click += new System.EventHandler(this.buttonSalvareImagine_Click);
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
