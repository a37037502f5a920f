namespace Pelnero.Dematerializare.CustomControls
{
	partial class UserControlTextBox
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
			this.SuspendLayout();
			this.Name = "UserControlTextBox";
			this.Size = new System.Drawing.Size(200, 20);
			this.ResumeLayout(false);
		}
	}
}
