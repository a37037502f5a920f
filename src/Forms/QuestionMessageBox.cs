/*
 * A fixed Yes/No dialog: Question sets the label text, and each button's DialogResult closes it
 * with Yes or No. Enter presses the AcceptButton, Yes unless DefaultToNo moves it, and focus, to
 * No. Escape always answers No through CancelButton.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Pelnero.Dematerializare.Forms
{
	/// <summary>
	/// The Yes/No question dialog of MessageBoxUtil.AskQuestion.
	/// </summary>
	public class QuestionMessageBox : Form
	{
		private Label labelQuestion;
		private Button buttonYes;
		private Button buttonNo;

		public QuestionMessageBox()
		{
			InitializeComponent();
		}

		public string Question
		{
			get { return labelQuestion.Text; }
			set { labelQuestion.Text = value; }
		}

		/// <summary>
		/// Makes No the default button, so Enter answers No.
		/// </summary>
		public bool DefaultToNo
		{
			get { return AcceptButton == buttonNo; }
			set
			{
				AcceptButton = value ? buttonNo : buttonYes;
				ActiveControl = value ? buttonNo : buttonYes;
			}
		}

		private void InitializeComponent()
		{
			this.labelQuestion = new Label();
			this.buttonYes = new Button();
			this.buttonNo = new Button();
			this.SuspendLayout();
			// 
			// labelQuestion
			// 
			this.labelQuestion.Location = new Point(12, 12);
			this.labelQuestion.Name = "labelQuestion";
			this.labelQuestion.Size = new Size(376, 60);
			this.labelQuestion.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// buttonYes
			// 
			this.buttonYes.DialogResult = DialogResult.Yes;
			this.buttonYes.Location = new Point(232, 84);
			this.buttonYes.Name = "buttonYes";
			this.buttonYes.Size = new Size(75, 23);
			this.buttonYes.TabIndex = 0;
			this.buttonYes.Text = "Da";
			// 
			// buttonNo
			// 
			this.buttonNo.DialogResult = DialogResult.No;
			this.buttonNo.Location = new Point(313, 84);
			this.buttonNo.Name = "buttonNo";
			this.buttonNo.Size = new Size(75, 23);
			this.buttonNo.TabIndex = 1;
			this.buttonNo.Text = "Nu";
			// 
			// QuestionMessageBox
			// 
			this.AcceptButton = this.buttonYes;
			this.CancelButton = this.buttonNo;
			this.ClientSize = new Size(400, 119);
			this.Controls.Add(this.labelQuestion);
			this.Controls.Add(this.buttonYes);
			this.Controls.Add(this.buttonNo);
			this.Font = new Font("Arial", 8.5f);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "QuestionMessageBox";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}
