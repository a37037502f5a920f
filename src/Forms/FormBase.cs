/*
 * A shared base window for the application's forms, with a logo panel, a grey title strip, a fill
 * area and a bottom options strip. It paints the title in large white Arial on the title strip.
 * The constructor runs the designer layout first, then sets the title, logo visibility, window
 * buttons and images, because those setters use controls that InitializeComponent creates. Derived
 * forms put their content into the protected panels and can apply the style helpers to their own
 * controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Pelnero.Dematerializare.Resources;

namespace Pelnero.Dematerializare.Forms
{
	public class FormBase : Form
	{
		protected const string FontName = "Arial";

		#region Protected, Public

		/// <summary>
		/// These fonts are static, so every instance of every derived form shares them.
		/// </summary>
		protected static readonly Font FormFont = new Font(FontName, 8.5f);
		protected static readonly Font MediumFont = new Font(FontName, 12);
		protected static readonly Font LargeFont = new Font(FontName, 20);

		#endregion

		#region Constructor

		public FormBase()
		{
			// Turning off scaling keeps the fixed pixel positions, including those used in
			// panelTitle_Paint, as laid out.
			AutoScaleMode = AutoScaleMode.None;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Through the setter, an empty title sets the window caption to "SmartOP".
			TitleText = string.Empty;

			DisplayLogo = true;
			DisplayLogoText = true;

			Icon = ResourceHandler.MainIcon;
			ControlBox = true;
			ShowInTaskbar = true;
			MinimizeBox = true;
			MaximizeBox = false;

			Font = FormFont;
			ForeColor = Color.Black;

			//Install here the images, needed only once, no need to install them in each inherited form
			pictureBoxTitlu.Image = ResourceHandler.SiglaSmartOP;
			pictureBoxSigla.Image = ResourceHandler.Sigla;
			pictureBoxDreptunghiuri.Image = ResourceHandler.Dreptunghiuri;
		}

		#endregion

		#region Events

		/// <summary>
		/// The text's bottom edge sits 6 pixels above the panel's bottom, and it starts at x = 83,
		/// just right of pictureBoxDreptunghiuri (x 8 to 79). With a panel height of 39 and a
		/// measured text height of 31, y = 39 - 31 - 6 = 2.
		/// </summary>
		private void panelTitle_Paint(object sender, PaintEventArgs e)
		{
			SizeF size = e.Graphics.MeasureString(TitleText, LargeFont);
			float x, y;
	
			y = this.panelTitle.Height - size.Height - 6;
			x = 83;

			// Titlul se afiseaza cu font mare, aliniat la stg 
			e.Graphics.DrawString(TitleText, LargeFont, Brushes.White, x, y);
		}


		#endregion

		#region Style

		protected void ApplyButtonStyle(Button button)
		{
			button.FlatStyle = FlatStyle.System;
		}

		protected void ApplyGridStyle(DataGridView grid)
		{
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			// Together with the two lines above, this keeps rows built from the template
			// view-only.
			grid.RowTemplate.ReadOnly = true;
			grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			grid.BackgroundColor = Color.White;
		}

		protected void ApplyComboStyle(ComboBox combo)
		{
		}

		#endregion

		#region Custom Form Properties

		private string titleText = string.Empty;
		[Category("Custom"), DefaultValue("")]
		public string TitleText
		{
			get
			{
				return titleText;
			}
			set
			{
				titleText = value;
				Text=value;
				// An empty title shows "SmartOP" in the caption, but TitleText still returns empty
				// and nothing is painted.
				if (value == string.Empty)
				{
					Text= "SmartOP";
				}
			}
		}

		[Category("Custom"), DefaultValue(true)]
		public bool DisplayLogo
		{
			get
			{
				// Hiding this top-docked panel lets the title panel move up to the top.
				return panelLogo.Visible;
			}
			set
			{
				panelLogo.Visible = value;
			}
		}
		[Category("Custom"), DefaultValue(true)]
		public bool DisplayLogoText
		{
			get
			{
				return pictureBoxTitlu.Visible;
			}
			set
			{
				pictureBoxTitlu.Visible = value;
			}
		}

		/// <summary>
		/// Each control is invalidated and then refreshed, so it repaints at once rather than on a
		/// later paint cycle.
		/// </summary>
		public void RefreshControls()
		{
			Invalidate();
			Refresh();

			panelLogo.Invalidate();
			panelLogo.Refresh();

			pictureBoxSigla.Invalidate();
			pictureBoxSigla.Refresh();

			pictureBoxTitlu.Invalidate();
			pictureBoxTitlu.Refresh();
		}

		#endregion
	
		#region Dispose & generated code

		/// <summary>
		/// Only the designer's components container is disposed here, and only when disposing is
		/// true.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		private System.ComponentModel.IContainer components;
		protected System.Windows.Forms.Panel panelLogo;
		protected System.Windows.Forms.Panel panelTitle;
		protected System.Windows.Forms.Panel panelFill;
		protected System.Windows.Forms.Panel panelOptions;
		private System.Windows.Forms.PictureBox pictureBoxSigla;
		private System.Windows.Forms.PictureBox pictureBoxTitlu;
		private System.Windows.Forms.PictureBox pictureBoxGradientHeader;
		private System.Windows.Forms.PictureBox pictureBoxDreptunghiuri;
		private System.Windows.Forms.Panel panel1;
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBase));
			this.panelLogo = new System.Windows.Forms.Panel();
			this.pictureBoxGradientHeader = new System.Windows.Forms.PictureBox();
			this.pictureBoxTitlu = new System.Windows.Forms.PictureBox();
			this.pictureBoxSigla = new System.Windows.Forms.PictureBox();
			this.panelTitle = new System.Windows.Forms.Panel();
			this.pictureBoxDreptunghiuri = new System.Windows.Forms.PictureBox();
			this.panelFill = new System.Windows.Forms.Panel();
			this.panelOptions = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panelLogo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxGradientHeader)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxTitlu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxSigla)).BeginInit();
			this.panelTitle.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDreptunghiuri)).BeginInit();
			this.panelOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelLogo
			// 
			this.panelLogo.Controls.Add(this.pictureBoxGradientHeader);
			this.panelLogo.Controls.Add(this.pictureBoxTitlu);
			this.panelLogo.Controls.Add(this.pictureBoxSigla);
			this.panelLogo.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelLogo.Location = new System.Drawing.Point(0, 0);
			this.panelLogo.Name = "panelLogo";
			this.panelLogo.Size = new System.Drawing.Size(798, 76);
			this.panelLogo.TabIndex = 0;
			// 
			// pictureBoxGradientHeader
			// 
			this.pictureBoxGradientHeader.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxGradientHeader.BackgroundImage")));
			this.pictureBoxGradientHeader.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pictureBoxGradientHeader.Location = new System.Drawing.Point(0, 66);
			this.pictureBoxGradientHeader.Name = "pictureBoxGradientHeader";
			this.pictureBoxGradientHeader.Size = new System.Drawing.Size(798, 10);
			this.pictureBoxGradientHeader.TabIndex = 4;
			this.pictureBoxGradientHeader.TabStop = false;
			// 
			// pictureBoxTitlu
			// 
			this.pictureBoxTitlu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBoxTitlu.Location = new System.Drawing.Point(691, 36);
			this.pictureBoxTitlu.Name = "pictureBoxTitlu";
			this.pictureBoxTitlu.Size = new System.Drawing.Size(100, 26);
			this.pictureBoxTitlu.TabIndex = 2;
			this.pictureBoxTitlu.TabStop = false;
			this.pictureBoxTitlu.Visible = false;
			// 
			// pictureBoxSigla
			// 
			this.pictureBoxSigla.Location = new System.Drawing.Point(8, 7);
			this.pictureBoxSigla.Name = "pictureBoxSigla";
			this.pictureBoxSigla.Size = new System.Drawing.Size(280, 55);
			this.pictureBoxSigla.TabIndex = 3;
			this.pictureBoxSigla.TabStop = false;
			// 
			// panelTitle
			// 
			this.panelTitle.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(178)), ((System.Byte)(178)), ((System.Byte)(178)));
			this.panelTitle.Controls.Add(this.pictureBoxDreptunghiuri);
			this.panelTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTitle.Location = new System.Drawing.Point(0, 76);
			this.panelTitle.Name = "panelTitle";
			this.panelTitle.Size = new System.Drawing.Size(798, 39);
			this.panelTitle.TabIndex = 1;
			this.panelTitle.Paint += new System.Windows.Forms.PaintEventHandler(this.panelTitle_Paint);
			// 
			// pictureBoxDreptunghiuri
			// 
			this.pictureBoxDreptunghiuri.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pictureBoxDreptunghiuri.Location = new System.Drawing.Point(8, 32);
			this.pictureBoxDreptunghiuri.Name = "pictureBoxDreptunghiuri";
			this.pictureBoxDreptunghiuri.Size = new System.Drawing.Size(71, 7);
			this.pictureBoxDreptunghiuri.TabIndex = 0;
			this.pictureBoxDreptunghiuri.TabStop = false;
			// 
			// panelFill
			// 
			this.panelFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelFill.Location = new System.Drawing.Point(0, 115);
			this.panelFill.Name = "panelFill";
			this.panelFill.Size = new System.Drawing.Size(798, 423);
			this.panelFill.TabIndex = 2;
			// 
			// panelOptions
			// 
			this.panelOptions.Controls.Add(this.panel1);
			this.panelOptions.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelOptions.Location = new System.Drawing.Point(0, 538);
			this.panelOptions.Name = "panelOptions";
			this.panelOptions.Size = new System.Drawing.Size(798, 60);
			this.panelOptions.TabIndex = 3;
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(798, 1);
			this.panel1.TabIndex = 0;
			// 
			// FormBase
			// 
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(798, 598);
			this.Controls.Add(this.panelFill);
			this.Controls.Add(this.panelOptions);
			this.Controls.Add(this.panelTitle);
			this.Controls.Add(this.panelLogo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "FormBase";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.panelLogo.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxGradientHeader)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxTitlu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxSigla)).EndInit();
			this.panelTitle.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDreptunghiuri)).EndInit();
			this.panelOptions.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
