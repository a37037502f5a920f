/*
 * A recovery dialog that shows the stored secret question and, once the matching answer is typed,
 * either saves a new key or removes the password. The Load handler fills the password field that
 * both action handlers then edit and pass to Isolated.ChangePassword, so those handlers depend on
 * Load having run first. Enter and Escape press OK and Cancel through the handler registered in
 * the constructor. The dialog returns OK only after a change has been saved.
 */
using System;
using System.Windows.Forms;

using Pelnero.Dematerializare.Code;
using Pelnero.Dematerializare.Storage;

namespace Pelnero.Dematerializare.Forms
{
	public class FormRecuperareParola : FormBase
	{
		/// <summary>
		/// Loaded in the Load handler and edited in place by both save paths; it is null until the
		/// form has loaded.
		/// </summary>
		private Password password = null;	

		private TextBox textBoxEditorParola2;
		private Label labelParola2;
		private TextBox textBoxEditorParola1;
		private Label labelParola1;
		private TextBox textBoxEditorRaspuns;
		private Label labelIntrebare;
		private Button buttonCancel;
		private Button buttonOK;
		private Button buttonDeleteParola;
		
		public FormRecuperareParola()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            this.ApplyButtonStyle(this.buttonOK);
            this.ApplyButtonStyle(this.buttonCancel);
		    this.ApplyButtonStyle(this.buttonDeleteParola);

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

		#region Desktop 

        #region Controls

        private void FormRecuperareParola_Load(object sender, EventArgs e)
        {
            this.password = Isolated.LoadPassword();
            // A null stored question shows as blank instead of the designer's placeholder text.
            this.labelIntrebare.Text = this.password.SecretQuestion ?? string.Empty;
        }

        private void buttonOK_Click(object sender, EventArgs e)
		{
			string answer = this.textBoxEditorRaspuns.Text;
            // A null stored answer becomes empty, so with no stored answer an empty response
            // passes the check below.
            string correctAnswer = this.password.SecretAnswer ?? string.Empty;
			string parola1 = this.textBoxEditorParola1.Text;
			string parola2 = this.textBoxEditorParola2.Text;

			// The checks run in order: the answer, then whether the two new entries match, then
			// whether they are non-empty. The first failure shows a message and returns without
			// saving anything.
			if (!string.Equals(answer,correctAnswer))
			{
				MessageBoxUtil.ShowError(this, this.TitleText, "Raspunsul la intrebarea secreta este gresit!");
				this.textBoxEditorRaspuns.Focus();
				return;
			}
			// On a mismatch both entry boxes are cleared, so the user must retype both values.
			if (!string.Equals(parola1,parola2))
			{
				MessageBoxUtil.ShowError(this, this.TitleText, "Cele doua parole nu sunt identice!");
				this.textBoxEditorParola1.Text = string.Empty;
				this.textBoxEditorParola2.Text = string.Empty;
				this.textBoxEditorParola1.Focus();
				return;
			}
			// This is reached only when both entries are equal, so it rejects the case where both
			// boxes were left empty.
			if (parola1 == string.Empty)
			{
				MessageBoxUtil.ShowError(this, "Setare parola", "Parola nu poate fi goala!");
				return;
			}
			// Only Key changes here; the stored question and answer are saved back unchanged.
			this.password.Key = parola1;
			Isolated.ChangePassword(this.password);
			MessageBoxUtil.ShowInformation(this, this.TitleText, "Parola a fost schimbata cu succes!");
			this.DialogResult = DialogResult.OK;
			this.Close();	
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void buttonDeleteParola_Click(object sender, EventArgs e)
		{
            string answer = this.textBoxEditorRaspuns.Text;
            string correctAnswer = this.password.SecretAnswer ?? string.Empty;

			// Uses the same answer check as OK, followed by a yes/no confirmation, before anything
			// is changed.
			if (!string.Equals(answer,correctAnswer))
			{
				MessageBoxUtil.ShowError(this, this.TitleText, "Raspunsul la intrebarea secreta este gresit!");
				this.textBoxEditorRaspuns.Focus();
				return;
			}
			if (!MessageBoxUtil.AskQuestion(this, "Renuntare parola", "Sunteti sigur ca doriti sa renuntati la parola?"))
			{
				return;
			}
			// The key is set to the no-password value and the question and answer are blanked, so
			// a later recovery dialog shows an empty question.
			this.password.Key = Isolated.NoPasswordKey;
			this.password.SecretQuestion = string.Empty;
			this.password.SecretAnswer = string.Empty;
			Isolated.ChangePassword(this.password);
			MessageBoxUtil.ShowInformation(this, this.TitleText, "S-a renuntat la parola!");
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#endregion

        #region Disposing

        protected override void Dispose(bool disposing)
        {
            // components is null unless the designer adds container-owned parts.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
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
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.textBoxEditorRaspuns = new System.Windows.Forms.TextBox();
            this.textBoxEditorParola1 = new System.Windows.Forms.TextBox();
            this.textBoxEditorParola2 = new System.Windows.Forms.TextBox();
            this.labelParola1 = new System.Windows.Forms.Label();
            this.labelParola2 = new System.Windows.Forms.Label();
            this.labelIntrebare = new System.Windows.Forms.Label();
            this.buttonDeleteParola = new System.Windows.Forms.Button();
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
            this.panelFill.Controls.Add(this.labelParola2);
            this.panelFill.Controls.Add(this.labelParola1);
            this.panelFill.Controls.Add(this.labelIntrebare);
            this.panelFill.Controls.Add(this.textBoxEditorParola2);
            this.panelFill.Controls.Add(this.textBoxEditorParola1);
            this.panelFill.Controls.Add(this.textBoxEditorRaspuns);
            this.panelFill.Location = new System.Drawing.Point(0, 121);
            this.panelFill.Size = new System.Drawing.Size(398, 117);
            // 
            // panelOptions
            // 
            this.panelOptions.Controls.Add(this.buttonDeleteParola);
            this.panelOptions.Controls.Add(this.buttonCancel);
            this.panelOptions.Controls.Add(this.buttonOK);
            this.panelOptions.Location = new System.Drawing.Point(0, 238);
            this.panelOptions.Size = new System.Drawing.Size(398, 60);
            this.panelOptions.Controls.SetChildIndex(this.buttonOK, 0);
            this.panelOptions.Controls.SetChildIndex(this.buttonCancel, 0);
            this.panelOptions.Controls.SetChildIndex(this.buttonDeleteParola, 0);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(288, 11);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 40);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Inapoi";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(182, 11);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(100, 40);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // textBoxEditorRaspuns
            // 
            this.textBoxEditorRaspuns.Location = new System.Drawing.Point(11, 29);
            this.textBoxEditorRaspuns.MaxLength = 15;
            this.textBoxEditorRaspuns.Name = "textBoxEditorRaspuns";
            this.textBoxEditorRaspuns.Size = new System.Drawing.Size(377, 21);
            this.textBoxEditorRaspuns.TabIndex = 1;
            // 
            // textBoxEditorParola1
            // 
            this.textBoxEditorParola1.Location = new System.Drawing.Point(182, 58);
            this.textBoxEditorParola1.MaxLength = 8;
            this.textBoxEditorParola1.Name = "textBoxEditorParola1";
            this.textBoxEditorParola1.PasswordChar = '*';
            this.textBoxEditorParola1.Size = new System.Drawing.Size(206, 21);
            this.textBoxEditorParola1.TabIndex = 3;
            // 
            // textBoxEditorParola2
            // 
            this.textBoxEditorParola2.Location = new System.Drawing.Point(182, 87);
            this.textBoxEditorParola2.MaxLength = 8;
            this.textBoxEditorParola2.Name = "textBoxEditorParola2";
            this.textBoxEditorParola2.PasswordChar = '*';
            this.textBoxEditorParola2.Size = new System.Drawing.Size(206, 21);
            this.textBoxEditorParola2.TabIndex = 5;
            // 
            // labelParola1
            // 
            this.labelParola1.Location = new System.Drawing.Point(11, 58);
            this.labelParola1.Name = "labelParola1";
            this.labelParola1.Size = new System.Drawing.Size(153, 21);
            this.labelParola1.TabIndex = 2;
            this.labelParola1.Text = "Parola noua";
            // 
            // labelParola2
            // 
            this.labelParola2.Location = new System.Drawing.Point(11, 87);
            this.labelParola2.Name = "labelParola2";
            this.labelParola2.Size = new System.Drawing.Size(153, 21);
            this.labelParola2.TabIndex = 4;
            this.labelParola2.Text = "Parola noua (confirmare)";
            // 
            // labelIntrebare
            // 
            this.labelIntrebare.Location = new System.Drawing.Point(11, 8);
            this.labelIntrebare.Name = "labelIntrebare";
            this.labelIntrebare.Size = new System.Drawing.Size(377, 21);
            this.labelIntrebare.TabIndex = 0;
            this.labelIntrebare.Text = "?";
            // 
            // buttonDeleteParola
            // 
            this.buttonDeleteParola.Location = new System.Drawing.Point(8, 10);
            this.buttonDeleteParola.Name = "buttonDeleteParola";
            this.buttonDeleteParola.Size = new System.Drawing.Size(117, 40);
            this.buttonDeleteParola.TabIndex = 7;
            this.buttonDeleteParola.TabStop = false;
            this.buttonDeleteParola.Text = "Renunt la parola";
            this.buttonDeleteParola.Click += new System.EventHandler(this.buttonDeleteParola_Click);
            // 
            // FormRecuperareParola
            // 
            this.ClientSize = new System.Drawing.Size(398, 298);
            this.DisplayLogo = true;
            this.DisplayLogoText = true;
            this.KeyPreview = true;
            this.Name = "FormRecuperareParola";
            this.Text = "Recuperare Parola";
            this.TitleText = "Recuperare Parola";
            this.Load += new System.EventHandler(this.FormRecuperareParola_Load);
            this.panelFill.ResumeLayout(false);
            this.panelFill.PerformLayout();
            this.panelOptions.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#endregion
		
	}
}
