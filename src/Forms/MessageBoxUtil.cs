/*
 * Wrappers that show a message box owned by the given parent form, with a single OK button and an
 * icon chosen by severity. Yes/no questions go through a QuestionMessageBox dialog instead.
 */
using System.Windows.Forms;

namespace Pelnero.Dematerializare.Forms
{
	public static class MessageBoxUtil
	{
		#region Desktop

		public static void ShowInformation(Form parent, string caption, string text)
		{
			MessageBox.Show(parent, text, caption, MessageBoxButtons.OK,
				MessageBoxIcon.Asterisk);
		}

		public static void ShowWarning(Form parent, string caption, string text)
		{
			MessageBox.Show(parent, text, caption, MessageBoxButtons.OK,
				MessageBoxIcon.Warning);
		}

		public static void ShowError(Form parent, string caption, string text)
		{
			MessageBox.Show(parent, text, caption, MessageBoxButtons.OK, 
				MessageBoxIcon.Hand);
		}

		public static bool AskQuestion(Form parent, string caption, string text)
		{
			// Passing Button1 leaves Yes as the default choice.
			return AskQuestion(parent, caption, text, MessageBoxDefaultButton.Button1);
		}

		public static bool AskQuestion(Form parent, string caption, string text, MessageBoxDefaultButton defaultButton)
		{
			using (QuestionMessageBox box = new QuestionMessageBox())
			{
				box.Text = caption;
				box.Question = text;
				// Only Button2 makes No the default; any other value keeps Yes as the default.
				box.DefaultToNo = defaultButton == MessageBoxDefaultButton.Button2;
				// Returns true only for Yes, so closing the box any other way counts as No. The
				// using block disposes the box after its result has been read.
				return (box.ShowDialog(parent) == DialogResult.Yes);
			}
		}
		#endregion
	}
}
