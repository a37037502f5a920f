/*
 * A dialog that sets or changes the password together with its recovery question and answer, or
 * removes the password. The Load handler reads the stored record into the password field, and the
 * OK and remove handlers edit that field and save it through Isolated.ChangePassword. The
 * constructor maps Enter and Escape to OK and Cancel. It also attaches an information icon beside
 * the question box through a CustomErrorProvider, which is disposed together with the form. Saving
 * asks only for the new values, and removing asks only for a confirmation.
 */
using System;
using System.Windows.Forms;

using Pelnero.Dematerializare.Code;
using Pelnero.Dematerializare.CustomControls;
using Pelnero.Dematerializare.Resources;
using Pelnero.Dematerializare.Storage;

namespace Pelnero.Dematerializare.Forms
{
	public class FormSchimbareParola : FormBase
	{
		private Password password = null;
        /// <summary>
        /// Used to show a hint icon with a tooltip, not to report a validation error.
        /// </summary>
        private CustomErrorProvider infoProvider = null;

		private TextBox textBoxEditorRaspuns;
		private Label labelRaspuns;
		private TextBox textBoxEditorIntrebare;
		private Label labelIntrebare;
		private TextBox textBoxEditorParola2;
		private Label labelParola2;
		private TextBox textBoxEditorParola1;
		private Label labelParola1;
		private Button buttonCancel;
		private Button buttonOK;
		private Button buttonDeleteParola;
		
		public FormSchimbareParola()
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

            this.infoProvider = new CustomErrorProvider();
            // BeginInit and EndInit bracket the property setup so the provider applies the
            // settings together. ContainerControl ties the icon to this form.
            this.infoProvider.BeginInit();
            this.infoProvider.Icon = ResourceHandler.InfoIcon;
            this.infoProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            this.infoProvider.ContainerControl = this;
            // SetError with a non-empty message is what makes the icon and its text appear next to
            // the question box.
            this.infoProvider.SetError(this.textBoxEditorIntrebare, "Se poate modifica intrebarea de recuperare a parolei");
            this.infoProvider.EndInit();
            // The provider is not added to components, so the Dispose override would not release
            // it; this handler disposes it when the form is disposed.
            this.Disposed += delegate { this.infoProvider.Dispose(); };
		}

		#region Desktop 

		#region Controls

		private void FormSchimbareParola_Load(object sender, EventArgs e)
		{
			this.password = Isolated.LoadPassword();
			string question = this.password.SecretQuestion;
			// A null or empty stored question is replaced by a default suggestion, which the user
			// may edit before saving.
			if (string.IsNullOrEmpty(question))
			{
				question = "Numele mamei inainte de casatorie?";
			}
			this.textBoxEditorIntrebare.Text = question;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			string parola1 = this.textBoxEditorParola1.Text;
			string parola2 = this.textBoxEditorParola2.Text;
			string intrebare = this.textBoxEditorIntrebare.Text;
			string raspuns = this.textBoxEditorRaspuns.Text;

			// Validation order: the entries match, the password is non-empty, the question is
			// filled, the answer is filled, and the answer differs from the password. The first
			// failure returns without saving.
			if (!string.Equals(parola1,parola2))
			{
				MessageBoxUtil.ShowError(this, this.TitleText, "Cele doua parole nu sunt identice!");
				this.textBoxEditorParola1.Text = string.Empty;
				this.textBoxEditorParola2.Text = string.Empty;
				this.textBoxEditorParola1.Focus();
				return;
			}
			// This is reached only when both entries are equal, so it catches two empty boxes.
			if (parola1 == string.Empty)
			{
				MessageBoxUtil.ShowError(this, "Setare parola", "Parola nu poate fi goala!");
				return;
			}
			if (string.IsNullOrEmpty(intrebare))
			{
				MessageBoxUtil.ShowInformation(this, this.TitleText, "Completati intrebarea pentru recuperarea parolei!");
				this.textBoxEditorIntrebare.Focus();
				return;
			}
			if (string.IsNullOrEmpty(raspuns))
			{
				MessageBoxUtil.ShowInformation(this, this.TitleText, "Completati raspunsul pentru recuperarea parolei!");
				this.textBoxEditorRaspuns.Focus();
				return;
			}
			// This is an ordinal comparison: for example, password "abc" with answer "abc" is
			// rejected, but answer "ABC" is accepted.
			if (raspuns == parola1)
			{
				MessageBoxUtil.ShowError(this, this.TitleText, "Raspunsul pentru recuperarea parolei nu poate fi identic cu parola propriu-zisa!");
				return;
			}
			// All three values are replaced and then saved in a single ChangePassword call.
			this.password.Key = parola1;
			this.password.SecretQuestion = intrebare;
			this.password.SecretAnswer = raspuns;
			Isolated.ChangePassword(this.password);
			MessageBoxUtil.ShowInformation(this, this.TitleText, "Parola a fost setata cu succes!");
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
			if (!MessageBoxUtil.AskQuestion(this, "Renuntare parola", "Sunteti sigur ca doriti sa renuntati la parola?"))
			{
				return;
			}
			// This clears the key to the no-password value and blanks the recovery pair, matching
			// the removal done in the recovery dialog.
			this.password.Key = Isolated.NoPasswordKey;
			this.password.SecretQuestion = string.Empty;
			this.password.SecretAnswer = string.Empty;
			Isolated.ChangePassword(this.password);
			MessageBoxUtil.ShowInformation(this, this.TitleText, "S-a renuntat la parola!");
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#endregion

		#region Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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
		
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelParola2 = new System.Windows.Forms.Label();
            this.labelParola1 = new System.Windows.Forms.Label();
            this.textBoxEditorParola2 = new System.Windows.Forms.TextBox();
            this.textBoxEditorParola1 = new System.Windows.Forms.TextBox();
            this.textBoxEditorIntrebare = new System.Windows.Forms.TextBox();
            this.textBoxEditorRaspuns = new System.Windows.Forms.TextBox();
            this.labelIntrebare = new System.Windows.Forms.Label();
            this.labelRaspuns = new System.Windows.Forms.Label();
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
            this.panelFill.Controls.Add(this.labelRaspuns);
            this.panelFill.Controls.Add(this.labelIntrebare);
            this.panelFill.Controls.Add(this.labelParola2);
            this.panelFill.Controls.Add(this.labelParola1);
            this.panelFill.Controls.Add(this.textBoxEditorParola2);
            this.panelFill.Controls.Add(this.textBoxEditorParola1);
            this.panelFill.Controls.Add(this.textBoxEditorRaspuns);
            this.panelFill.Controls.Add(this.textBoxEditorIntrebare);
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
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Inapoi";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(182, 11);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(100, 40);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // labelParola2
            // 
            this.labelParola2.Location = new System.Drawing.Point(11, 35);
            this.labelParola2.Name = "labelParola2";
            this.labelParola2.Size = new System.Drawing.Size(153, 21);
            this.labelParola2.TabIndex = 2;
            this.labelParola2.Text = "Parola (confirmare)";
            // 
            // labelParola1
            // 
            this.labelParola1.Location = new System.Drawing.Point(11, 6);
            this.labelParola1.Name = "labelParola1";
            this.labelParola1.Size = new System.Drawing.Size(153, 21);
            this.labelParola1.TabIndex = 0;
            this.labelParola1.Text = "Parola";
            // 
            // textBoxEditorParola2
            // 
            this.textBoxEditorParola2.Location = new System.Drawing.Point(182, 35);
            this.textBoxEditorParola2.MaxLength = 8;
            this.textBoxEditorParola2.Name = "textBoxEditorParola2";
            this.textBoxEditorParola2.PasswordChar = '*';
            this.textBoxEditorParola2.Size = new System.Drawing.Size(196, 21);
            this.textBoxEditorParola2.TabIndex = 3;
            // 
            // textBoxEditorParola1
            // 
            this.textBoxEditorParola1.Location = new System.Drawing.Point(182, 6);
            this.textBoxEditorParola1.MaxLength = 8;
            this.textBoxEditorParola1.Name = "textBoxEditorParola1";
            this.textBoxEditorParola1.PasswordChar = '*';
            this.textBoxEditorParola1.Size = new System.Drawing.Size(196, 21);
            this.textBoxEditorParola1.TabIndex = 1;
            // 
            // textBoxEditorIntrebare
            // 
            this.textBoxEditorIntrebare.Location = new System.Drawing.Point(182, 64);
            this.textBoxEditorIntrebare.MaxLength = 50;
            this.textBoxEditorIntrebare.Name = "textBoxEditorIntrebare";
            this.textBoxEditorIntrebare.Size = new System.Drawing.Size(196, 21);
            this.textBoxEditorIntrebare.TabIndex = 5;
            // 
            // textBoxEditorRaspuns
            // 
            this.textBoxEditorRaspuns.Location = new System.Drawing.Point(182, 93);
            this.textBoxEditorRaspuns.MaxLength = 15;
            this.textBoxEditorRaspuns.Name = "textBoxEditorRaspuns";
            this.textBoxEditorRaspuns.Size = new System.Drawing.Size(196, 21);
            this.textBoxEditorRaspuns.TabIndex = 7;
            // 
            // labelIntrebare
            // 
            this.labelIntrebare.Location = new System.Drawing.Point(11, 64);
            this.labelIntrebare.Name = "labelIntrebare";
            this.labelIntrebare.Size = new System.Drawing.Size(166, 21);
            this.labelIntrebare.TabIndex = 4;
            this.labelIntrebare.Text = "Intrebare recuperare parola";
            // 
            // labelRaspuns
            // 
            this.labelRaspuns.Location = new System.Drawing.Point(11, 93);
            this.labelRaspuns.Name = "labelRaspuns";
            this.labelRaspuns.Size = new System.Drawing.Size(153, 21);
            this.labelRaspuns.TabIndex = 6;
            this.labelRaspuns.Text = "Raspuns";
            // 
            // buttonDeleteParola
            // 
            this.buttonDeleteParola.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDeleteParola.Location = new System.Drawing.Point(8, 10);
            this.buttonDeleteParola.Name = "buttonDeleteParola";
            this.buttonDeleteParola.Size = new System.Drawing.Size(117, 40);
            this.buttonDeleteParola.TabIndex = 6;
            this.buttonDeleteParola.TabStop = false;
            this.buttonDeleteParola.Text = "Renunt la parola";
            this.buttonDeleteParola.Click += new System.EventHandler(this.buttonDeleteParola_Click);
            // 
            // FormSchimbareParola
            // 
            this.ClientSize = new System.Drawing.Size(398, 298);
            this.DisplayLogo = true;
            this.DisplayLogoText = true;
            this.KeyPreview = true;
            this.Name = "FormSchimbareParola";
            this.Text = "Setare Parola";
            this.TitleText = "Setare Parola";
            this.Load += new System.EventHandler(this.FormSchimbareParola_Load);
            this.panelFill.ResumeLayout(false);
            this.panelFill.PerformLayout();
            this.panelOptions.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		
		#endregion
		
	}
}
