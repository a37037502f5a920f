/*
 * A password-entry dialog that closes with OK only when the typed text equals the stored key, or
 * when the recovery dialog it opens reports success. The constructor registers a key handler so
 * Enter and Escape press the OK and Cancel buttons. Each OK click reloads the stored password and
 * compares it with the input. A mismatch clears the box and keeps the dialog open for another
 * attempt.
 */
using System;
using System.Windows.Forms;

using Pelnero.Dematerializare.Code;
using Pelnero.Dematerializare.Storage;

namespace Pelnero.Dematerializare.Forms
{
	public class FormLogin : FormBase
	{
		private LinkLabel linkLabelParolaUitata;
		private Label labelParola;
		private Button buttonCancel;
		private Button buttonOK;
		private TextBox textBoxEditorPassword;

		public FormLogin()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		    
            this.ApplyButtonStyle(this.buttonOK);
            this.ApplyButtonStyle(this.buttonCancel);

		    // Enter maps to OK and Escape maps to Cancel. Checking Handled first keeps a key that
		    // was already consumed from clicking a button again, and setting Handled stops later
		    // handlers from acting on it.
		    FormUtils.AddEventsKeys(this, delegate(KeyEventArgs e)
		                              {
                                          if (e.KeyCode == Keys.Return && !e.Handled)
                                          {
                                              e.Handled = true;
                                              buttonOK.PerformClick();
                                          }
                                          if (e.KeyCode == Keys.Escape && !e.Handled)
                                          {
                                              e.Handled = true;
                                              buttonCancel.PerformClick();
                                          }
		                              });
		}

	    #region Disposing

	    protected override void Dispose(bool disposing)
	    {
	        // components stays null unless the designer adds container-owned parts, so the check
	        // avoids a null dereference before base disposal.
	        if (disposing && (this.components != null))
	        {
	            this.components.Dispose();
	        }
	        base.Dispose(disposing);
	    }

	    #endregion

		#region Desktop 

		#region Controls

		private void buttonOK_Click(object sender, EventArgs e)
        {
			string password = this.textBoxEditorPassword.Text;

			// Empty input is rejected before storage is read; MaxLength 8 caps what can be typed.
			if (string.IsNullOrEmpty(password))
			{
				MessageBoxUtil.ShowInformation(this, this.TitleText, "Introduceti parola!");
				this.textBoxEditorPassword.Focus();
				return;
			}

			// The record is reloaded on every click, so a key changed through the recovery dialog
			// takes effect on the very next attempt.
			Password storedPassword = Isolated.LoadPassword();
			// String.Equals compares ordinally and is case-sensitive, so "Abc" does not match
			// "abc".
			if (!String.Equals(password,storedPassword.Key))
			{
				MessageBoxUtil.ShowError(this, this.TitleText, "Parola introdusa este gresita!");
				this.textBoxEditorPassword.Text = string.Empty;
				this.textBoxEditorPassword.Focus();
				return;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void linkLabelParolaUitata_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			using (FormRecuperareParola f = new FormRecuperareParola())
			{
				// A successful recovery, whether it sets a new key or drops the password, counts
				// as logging in, so this dialog also closes with OK. A cancelled recovery leaves
				// the login dialog open.
				if (DialogUtil.ShowDialog(this, f) == DialogResult.OK)
				{
					this.DialogResult = DialogResult.OK;
					this.Close();				
				}
			}
		}

		#endregion

		#region Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBoxEditorPassword = new System.Windows.Forms.TextBox();
            this.labelParola = new System.Windows.Forms.Label();
            this.linkLabelParolaUitata = new System.Windows.Forms.LinkLabel();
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
            this.panelFill.Controls.Add(this.linkLabelParolaUitata);
            this.panelFill.Controls.Add(this.labelParola);
            this.panelFill.Controls.Add(this.textBoxEditorPassword);
            this.panelFill.Location = new System.Drawing.Point(0, 121);
            this.panelFill.Size = new System.Drawing.Size(398, 117);
            // 
            // panelOptions
            // 
            this.panelOptions.Controls.Add(this.buttonCancel);
            this.panelOptions.Controls.Add(this.buttonOK);
            this.panelOptions.Location = new System.Drawing.Point(0, 238);
            this.panelOptions.Size = new System.Drawing.Size(398, 60);
            this.panelOptions.Controls.SetChildIndex(this.buttonOK, 0);
            this.panelOptions.Controls.SetChildIndex(this.buttonCancel, 0);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(182, 10);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(100, 40);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(288, 10);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 40);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Iesire";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // textBoxEditorPassword
            // 
            this.textBoxEditorPassword.Location = new System.Drawing.Point(140, 36);
            this.textBoxEditorPassword.MaxLength = 8;
            this.textBoxEditorPassword.Name = "textBoxEditorPassword";
            this.textBoxEditorPassword.PasswordChar = '*';
            this.textBoxEditorPassword.Size = new System.Drawing.Size(245, 21);
            this.textBoxEditorPassword.TabIndex = 1;
            // 
            // labelParola
            // 
            this.labelParola.Location = new System.Drawing.Point(20, 36);
            this.labelParola.Name = "labelParola";
            this.labelParola.Size = new System.Drawing.Size(72, 21);
            this.labelParola.TabIndex = 0;
            this.labelParola.Text = "Parola";
            // 
            // linkLabelParolaUitata
            // 
            this.linkLabelParolaUitata.ActiveLinkColor = System.Drawing.Color.Blue;
            this.linkLabelParolaUitata.AutoSize = true;
            this.linkLabelParolaUitata.LinkColor = System.Drawing.Color.Blue;
            this.linkLabelParolaUitata.Location = new System.Drawing.Point(304, 63);
            this.linkLabelParolaUitata.Name = "linkLabelParolaUitata";
            this.linkLabelParolaUitata.Size = new System.Drawing.Size(89, 15);
            this.linkLabelParolaUitata.TabIndex = 2;
            this.linkLabelParolaUitata.TabStop = true;
            this.linkLabelParolaUitata.Text = "Am uitat parola";
            this.linkLabelParolaUitata.VisitedLinkColor = System.Drawing.Color.Blue;
            this.linkLabelParolaUitata.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelParolaUitata_LinkClicked);
            // 
            // FormLogin
            // 
            this.ClientSize = new System.Drawing.Size(398, 298);
            this.DisplayLogo = true;
            this.DisplayLogoText = true;
            this.KeyPreview = true;
            this.Name = "FormLogin";
            this.Text = "Introduceti Parola";
            this.TitleText = "Introduceti Parola";
            this.panelFill.ResumeLayout(false);
            this.panelFill.PerformLayout();
            this.panelOptions.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
