/*
 * Runs the application's main menu window. On load it reads the stored templates, enables the OP,
 * OPT and DPE links only for document types that have a template, and offers to resume an
 * autosaved document. Most links, and the Ctrl shortcuts set up in the constructor, open a child
 * form inside a using block, so that form is disposed when the call returns. Import restores data
 * from a chosen file and then restarts the application, setting a flag first so that FormClosing
 * skips its exit question. Closing the form stores null as the current document.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Pelnero.Dematerializare.Code;
using Pelnero.Dematerializare.CustomControls;
using Pelnero.Dematerializare.Resources;
using Pelnero.Dematerializare.Storage;

namespace Pelnero.Dematerializare.Forms
{
	public class FormMenu : Form
	{
		/// <summary>
		/// Set only just before Application.Restart, so the restart's close of this form is not
		/// stopped by the exit question.
		/// </summary>
		private bool applicationIsForcedRestart = false;

		/// <summary>
		/// Filled in Load; the three fields below hold the first template found for each TipDoc, or
		/// null when none matches.
		/// </summary>
		private List<Template> Templates;
		private Template TemplateOP;
		private Template TemplateOPT;
		private Template TemplateDPE;

		/// <summary>
		/// Owns infoProvider, which is created with this container, so disposing it in Dispose also
		/// disposes the provider.
		/// </summary>
		private IContainer components;
		private PictureBox pictureBox;
		private LinkLabel linkLabelDPE;
		private LinkLabel linkLabelOPT;
		private LinkLabel linkLabelOP;
		private LinkLabel linkLabelCautare;
		private LinkLabel linkLabelParola;
		private LinkLabel linkLabelAdministrare;
		private LinkLabel linkLabelManual;
		private LinkLabel linkLabelIesire;
		private Label labelVersiune;
		private LinkLabel linkLabelImport;
		private Label label1;
		private LinkLabel linkLabelExport;
		private LinkLabel linkLabelVersiune;
		private ErrorProvider infoProvider;

		/// <summary>
		/// Replaces the designer fonts of every link in the constructor, including the version
		/// link's smaller 8.25 point font.
		/// </summary>
		private Font LinkFont = new Font("Arial", 11.25F, FontStyle.Regular);
		private Font LinkFontBold = new Font("Arial", 11.25F, FontStyle.Bold);
		
		public FormMenu()
		{
			InitializeComponent();
			// The menu form registers itself here as soon as its controls exist.
			SingleInstance.MainForm = this;
			Icon = ResourceHandler.MainIcon;
			pictureBox.Image = ResourceHandler.BackgroundFormMenu;
			
			// Checked once, at construction, so a manual copied in later stays unavailable until
			// the form is created again.
			linkLabelManual.Enabled = File.Exists(UserManualPath);
			
			linkLabelVersiune.Text = string.Format("Versiunea {0}", GetAssemblyControl.Versiune);
			
			ApplyLinkStyle(linkLabelDPE);
			ApplyLinkStyle(linkLabelOPT);
			ApplyLinkStyle(linkLabelOP);
			ApplyLinkStyle(linkLabelCautare);
			ApplyLinkStyle(linkLabelParola);
			ApplyLinkStyle(linkLabelAdministrare);
			ApplyLinkStyle(linkLabelImport);
			ApplyLinkStyle(linkLabelExport);
			ApplyLinkStyle(linkLabelManual);
			ApplyLinkStyle(linkLabelIesire);
			
			ApplyLinkStyleForVersion(linkLabelVersiune);
			
			// Must follow ApplyLinkStyle(linkLabelIesire), which would otherwise put the regular
			// font back.
			linkLabelIesire.Font = this.LinkFontBold;
			
			// The error provider is used only to show an info icon whose tooltip sits beside the
			// version link.
			infoProvider.Icon = ResourceHandler.InfoIconGray;
			infoProvider.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
			infoProvider.SetError(
				this.linkLabelVersiune,
				"PRISAVIK va recomanda sa utilizati cea mai recenta versiune a aplicatiei SmartOP.\n\t\t\tApasati linkul alaturat pentru mai multe detalii.");
			
			// Escape goes through Close, so the exit question in FormClosing still applies. The
			// Ctrl shortcuts call the click handlers with null arguments, which those handlers
			// never read.
			FormUtils.AddEventsKeys(this, delegate(KeyEventArgs e) {
				if ((e.KeyCode == Keys.Escape) && !e.Handled) {
					e.Handled = true;
					this.Close();
				}
				
				if ((e.KeyCode == Keys.R) && (e.Modifiers == Keys.Control) &&
				    !e.Handled) {
					e.Handled = true;
					buttonDocumente_Click(null, null);
				}
				
				if ((e.KeyCode == Keys.B) && (e.Modifiers == Keys.Control) &&
				    !e.Handled) {
					e.Handled = true;
					buttonConturi_Click(null, null);
				}
				
				if ((e.KeyCode == Keys.P) && (e.Modifiers == Keys.Control) &&
				    !e.Handled) {
					e.Handled = true;
					buttonParola_Click(null, null);
				}
				
				// Ctrl+Shift+1 opens the versions dialog, which has no link of its own on the
				// menu.
				if ((e.KeyCode == Keys.D1) && (e.Modifiers == (Keys.Control | Keys.Shift))) {
					using (FormVersiuni dlg = new FormVersiuni()) {
						DialogUtil.ShowDialog(this, dlg);
					}
				}
			});
		}
		
		private void ApplyLinkStyle(LinkLabel link)
		{
			link.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			link.Font = this.LinkFont;
		}
		
		private void ApplyLinkStyleForVersion(LinkLabel link)
		{
			link.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			link.Font = this.LinkFont;
		}
		
		private void FormMenu_Load(object sender, EventArgs e)
		{
			Templates = Isolated.ListTemplates();
			TemplateOP = Templates.Find(t => t.TipDoc == "OP");
			TemplateOPT = Templates.Find(t => t.TipDoc == "OPT");
			TemplateDPE = Templates.Find(t => t.TipDoc == "DPE");
			
			// Find returns null when no template has that TipDoc, so the link is disabled. A
			// disabled LinkLabel raises no Click, so the OP, OPT and DPE handlers run only with a
			// non-null template.
			linkLabelOP.Enabled = (TemplateOP != null);
			linkLabelOPT.Enabled = (TemplateOPT != null);
			linkLabelDPE.Enabled = (TemplateDPE != null);
			
			// Runs after the template links are enabled, so the menu's state is already set if a
			// recovered document is opened.
			VerificaAutoSave();
		}
		
		private void FormMenu_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Both Escape and the Iesire link end up here; answering No cancels the close.
			if (!applicationIsForcedRestart) {
				if (!MessageBoxUtil.AskQuestion(this, "SmartOP", "Sunteti sigur ca doriti sa parasiti aplicatia?")) {
					e.Cancel = true;
				}
			}
		}

		private void FormMenu_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Runs after any close that was not cancelled, so the stored in-progress document does
			// not survive a normal exit.
			Isolated.SaveCurrentDocument(null);
		}
		
		private void VerificaAutoSave()
		{
			try {
				// A null result means nothing was autosaved, and the user is not asked anything.
				XmlDocument doc = Isolated.LoadCurrentDocument();
				if (doc != null) {
					if (MessageBoxUtil.AskQuestion(this, this.Text, "Exista un document care nu a fost salvat! Doriti sa continuati editarea acestuia?", MessageBoxDefaultButton.Button1)) {
						using (FormDocumentHost dlg = new FormDocumentHost()) {
							dlg.OpenDocument(this, doc);
						}
					} else {
						// Declining recovery discards the stored document, so the question is not
						// asked again on the next start.
						Isolated.SaveCurrentDocument(null);
					}
				}
			} catch (Exception e) {
				Trace.WriteLine(e.ToString(), "FormMenu");
				Isolated.SaveException(e);
				MessageBoxUtil.ShowError(this, this.Text, "A aparut o eroare in procesul de recuperare a documentului!");
			}
		}

		void buttonOP_Click(object sender, EventArgs e)
		{
			// Disposed as soon as CreateDocument returns; the menu is passed as owner.
			using (FormDocumentHost dlg = new FormDocumentHost()) {
				dlg.CreateDocument(this, TemplateOP);
			}
		}
		
		void buttonOPT_Click(object sender, EventArgs e)
		{
			using (FormDocumentHost dlg = new FormDocumentHost()) {
				dlg.CreateDocument(this, TemplateOPT);
			}
		}
		
		void buttonDPE_Click(object sender, EventArgs e)
		{
			using (FormDocumentHost dlg = new FormDocumentHost()) {
				dlg.CreateDocument(this, TemplateDPE);
			}
		}
		
		void buttonDocumente_Click(object sender, EventArgs e)
		{
			using (FormCautare dlg = new FormCautare(TypeCautare.Toate)) {
				DialogUtil.ShowDialog(this, dlg);
			}
		}
		
		void buttonParola_Click(object sender, EventArgs e)
		{
			using (FormSchimbareParola dlg = new FormSchimbareParola()) {
				DialogUtil.ShowDialog(this, dlg);
			}
		}
		
		void buttonConturi_Click(object sender, EventArgs e)
		{
			using (FormBeneficiariPlatitoriList dlg = new FormBeneficiariPlatitoriList()) {
				DialogUtil.ShowDialog(this, dlg);
			}
		}
		
		void buttonManual_Click(object sender, EventArgs e)
		{
			// Returns early when no manual file was found at construction.
			if (!linkLabelManual.Enabled)
				return;

			try {
				// Disposing the Process object releases only its handle; the viewer it started
				// keeps running.
				using (Process p = new Process()) {
					p.StartInfo = ShellStartInfo(UserManualPath);
					p.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
					p.Start();
					// Logged only after Start succeeds.
					Isolated.SaveInfo("am deschis manualul");
				}
			} catch (Exception ex) {
				Isolated.SaveException(ex);
				MessageBoxUtil.ShowError(this, this.Text, ex.Message);
			}
		}
		
		void buttonIesire_Click(object sender, EventArgs e)
		{
			Close();
		}
		
		void linkLabelImport_Click(object sender, EventArgs e)
		{
			bool importat = false;
		    try {
				// The dialog has no filter, so any file can be picked; a false result from
				// RestoreFromFile shows nothing and skips the restart.
				using (OpenFileDialog dlg = new OpenFileDialog()) {
					if (dlg.ShowDialog() == DialogResult.OK) {
						string filePath = dlg.FileName;
						if (Isolated.RestoreFromFile(filePath)) {
				            MessageBox.Show("Importul a fost efectuat cu succes! Aplicatia se va restarta automat pentru a incarca noile date.");
				            importat = true;
                        }
					}
				}
			} catch (NotImplementedException ex) {
				Trace.WriteLine(ex.ToString(), "linkLabelImport_Click");
				Isolated.SaveException(ex);
				MessageBox.Show(ex.Message);
			} catch (Exception ex) {
				Trace.WriteLine(ex.ToString(), "linkLabelImport_Click");
				Isolated.SaveException(ex);
				MessageBox.Show("Importul datelor a esuat. Va rugam sa reincercati!");
			}
			
			// Only an import that replaced the data needs the restart that loads it.
			if (!importat) {
				return;
			}
			
			try {
				// Must be set before Restart, which closes this form and would otherwise raise the
				// exit question.
				applicationIsForcedRestart = true;
				Application.Restart();
			} catch (Exception ex) {
                Trace.WriteLine(ex.ToString(), "linkLabelImport_Click");
				Isolated.SaveException(ex);
				MessageBox.Show("Sistemul dvs. nu permite restartarea automata a aplicatiei.\r\nVa rugam sa inchideti si sa redeschideti aplicatia!");
			}
		}
		
		void linkLabelExport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try {
				string filePath = string.Empty;
				using (SaveFileDialog dlg = new SaveFileDialog()) {
					dlg.AddExtension = true;
					// A new file name is allowed, but the folder must exist. AddExtension turns a
					// typed "date" into "date.bakdemat".
					dlg.CheckFileExists = false;
					dlg.CheckPathExists = true;
					dlg.DefaultExt = ".bakdemat";
					dlg.Filter = "Export (*.bakdemat)|*.bakdemat";
					dlg.FilterIndex = 0;
					dlg.Title = "SmartOP - Export date";

					if (dlg.ShowDialog() == DialogResult.OK) {
						filePath = dlg.FileName;
						Isolated.BackupToFile(filePath, false);
						MessageBox.Show("Exportul a fost efectuat cu succes!");
					}
				}
			} catch (Exception ex) {
				Trace.WriteLine(ex.ToString(), "linkLabelExport_LinkClicked");
				Isolated.SaveException(ex);
				MessageBox.Show("Exportul datelor a esuat. Va rugam sa reincercati!");
			}
		}
		
		void buttonCheckVersion_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(
				"PRISAVIK va recomanda sa utilizati cea mai recenta versiune a aplicatiei SmartOP.\nPentru a verifica daca utilizati ultima versiune, va rugam sa accesati website-ul PRISAVIK.\nDoriti sa accesati website-ul acum?",
				"Recomandare",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Information) == DialogResult.Yes) {
				Process.Start(ShellStartInfo("https://www.bank.example/smartop#cum-functioneaza"));
			}
		}
		
		/// <summary>
		/// Mono's shell execute does not hand a document or a link to xdg-open, so there the
		/// system's opener is asked for directly.
		/// </summary>
		private static ProcessStartInfo ShellStartInfo(string target)
		{
			// Unix gets the target quoted as one argument, so "/opt/app dir/manual.pdf" reaches
			// xdg-open as a single path instead of being split at the space.
			if (Environment.OSVersion.Platform == PlatformID.Unix) {
				return new ProcessStartInfo("xdg-open", "\"" + target + "\"") { UseShellExecute = true };
			}
			return new ProcessStartInfo(target) { UseShellExecute = true };
		}
		
		public string UserManualPath {
			get {
				string path = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
				return Path.Combine(path, "manual.pdf");
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// pictureBox is added to Controls last, so it sits behind every link as the full-window
		/// background. Export is wired to LinkClicked, while the other links use Click.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.pictureBox = new PictureBox();
			this.linkLabelDPE = new LinkLabel();
			this.linkLabelOPT = new LinkLabel();
			this.linkLabelOP = new LinkLabel();
			this.linkLabelCautare = new LinkLabel();
			this.linkLabelParola = new LinkLabel();
			this.linkLabelAdministrare = new LinkLabel();
			this.linkLabelManual = new LinkLabel();
			this.linkLabelIesire = new LinkLabel();
			this.labelVersiune = new Label();
			this.linkLabelImport = new LinkLabel();
			this.label1 = new Label();
			this.linkLabelExport = new LinkLabel();
			this.linkLabelVersiune = new LinkLabel();
			this.infoProvider = new ErrorProvider(this.components);
			((ISupportInitialize)(this.pictureBox)).BeginInit();
			((ISupportInitialize)(this.infoProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			this.pictureBox.Dock = DockStyle.Fill;
			this.pictureBox.Location = new Point(0, 0);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new Size(804, 414);
			this.pictureBox.TabIndex = 0;
			this.pictureBox.TabStop = false;
			// 
			// linkLabelDPE
			// 
			this.linkLabelDPE.ActiveLinkColor = Color.Black;
			this.linkLabelDPE.AutoSize = true;
			this.linkLabelDPE.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.linkLabelDPE.LinkColor = Color.Black;
			this.linkLabelDPE.Location = new Point(530, 143);
			this.linkLabelDPE.Name = "linkLabelDPE";
			this.linkLabelDPE.Size = new Size(183, 17);
			this.linkLabelDPE.TabIndex = 2;
			this.linkLabelDPE.TabStop = true;
			this.linkLabelDPE.Text = "Dispozitie de Plata Externa";
			this.linkLabelDPE.VisitedLinkColor = Color.Black;
			this.linkLabelDPE.Click += new EventHandler(this.buttonDPE_Click);
			// 
			// linkLabelOPT
			// 
			this.linkLabelOPT.ActiveLinkColor = Color.Black;
			this.linkLabelOPT.AutoSize = true;
			this.linkLabelOPT.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.linkLabelOPT.LinkColor = Color.Black;
			this.linkLabelOPT.Location = new Point(530, 120);
			this.linkLabelOPT.Name = "linkLabelOPT";
			this.linkLabelOPT.Size = new Size(171, 17);
			this.linkLabelOPT.TabIndex = 1;
			this.linkLabelOPT.TabStop = true;
			this.linkLabelOPT.Text = "Ordin de Plata Trezorerie";
			this.linkLabelOPT.VisitedLinkColor = Color.Black;
			this.linkLabelOPT.Click += new EventHandler(this.buttonOPT_Click);
			// 
			// linkLabelOP
			// 
			this.linkLabelOP.ActiveLinkColor = Color.Black;
			this.linkLabelOP.AutoSize = true;
			this.linkLabelOP.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.linkLabelOP.LinkColor = Color.Black;
			this.linkLabelOP.Location = new Point(530, 98);
			this.linkLabelOP.Name = "linkLabelOP";
			this.linkLabelOP.Size = new Size(101, 17);
			this.linkLabelOP.TabIndex = 0;
			this.linkLabelOP.TabStop = true;
			this.linkLabelOP.Text = "Ordin de Plata";
			this.linkLabelOP.VisitedLinkColor = Color.Black;
			this.linkLabelOP.Click += new EventHandler(this.buttonOP_Click);
			// 
			// linkLabelCautare
			// 
			this.linkLabelCautare.ActiveLinkColor = Color.Black;
			this.linkLabelCautare.AutoSize = true;
			this.linkLabelCautare.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.linkLabelCautare.LinkColor = Color.Black;
			this.linkLabelCautare.Location = new Point(530, 198);
			this.linkLabelCautare.Name = "linkLabelCautare";
			this.linkLabelCautare.Size = new Size(148, 17);
			this.linkLabelCautare.TabIndex = 3;
			this.linkLabelCautare.TabStop = true;
			this.linkLabelCautare.Text = "Rapoarte Documente";
			this.linkLabelCautare.VisitedLinkColor = Color.Black;
			this.linkLabelCautare.Click += new EventHandler(this.buttonDocumente_Click);
			// 
			// linkLabelParola
			// 
			this.linkLabelParola.ActiveLinkColor = Color.Black;
			this.linkLabelParola.AutoSize = true;
			this.linkLabelParola.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.linkLabelParola.LinkColor = Color.Black;
			this.linkLabelParola.Location = new Point(530, 249);
			this.linkLabelParola.Name = "linkLabelParola";
			this.linkLabelParola.Size = new Size(97, 17);
			this.linkLabelParola.TabIndex = 4;
			this.linkLabelParola.TabStop = true;
			this.linkLabelParola.Text = "Setare Parola";
			this.linkLabelParola.VisitedLinkColor = Color.Black;
			this.linkLabelParola.Click += new EventHandler(this.buttonParola_Click);
			// 
			// linkLabelAdministrare
			// 
			this.linkLabelAdministrare.ActiveLinkColor = Color.Black;
			this.linkLabelAdministrare.AutoSize = true;
			this.linkLabelAdministrare.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.linkLabelAdministrare.LinkColor = Color.Black;
			this.linkLabelAdministrare.Location = new Point(530, 271);
			this.linkLabelAdministrare.Name = "linkLabelAdministrare";
			this.linkLabelAdministrare.Size = new Size(122, 17);
			this.linkLabelAdministrare.TabIndex = 5;
			this.linkLabelAdministrare.TabStop = true;
			this.linkLabelAdministrare.Text = "Beneficiar/Platitor";
			this.linkLabelAdministrare.VisitedLinkColor = Color.Black;
			this.linkLabelAdministrare.Click += new EventHandler(this.buttonConturi_Click);
			// 
			// linkLabelManual
			// 
			this.linkLabelManual.ActiveLinkColor = Color.Black;
			this.linkLabelManual.AutoSize = true;
			this.linkLabelManual.BackColor = Color.FromArgb(178, 178, 178);
			this.linkLabelManual.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.linkLabelManual.LinkColor = Color.Black;
			this.linkLabelManual.Location = new Point(530, 354);
			this.linkLabelManual.Name = "linkLabelManual";
			this.linkLabelManual.Size = new Size(108, 17);
			this.linkLabelManual.TabIndex = 6;
			this.linkLabelManual.TabStop = true;
			this.linkLabelManual.Text = "Manual utilizare";
			this.linkLabelManual.VisitedLinkColor = Color.Black;
			this.linkLabelManual.Click += new EventHandler(this.buttonManual_Click);
			// 
			// linkLabelIesire
			// 
			this.linkLabelIesire.ActiveLinkColor = Color.Black;
			this.linkLabelIesire.AutoSize = true;
			this.linkLabelIesire.BackColor = Color.FromArgb(178, 178, 178);
			this.linkLabelIesire.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.linkLabelIesire.LinkColor = Color.Black;
			this.linkLabelIesire.Location = new Point(720, 354);
			this.linkLabelIesire.Name = "linkLabelIesire";
			this.linkLabelIesire.Size = new Size(43, 17);
			this.linkLabelIesire.TabIndex = 7;
			this.linkLabelIesire.TabStop = true;
			this.linkLabelIesire.Text = "Iesire";
			this.linkLabelIesire.VisitedLinkColor = Color.Black;
			this.linkLabelIesire.Click += new EventHandler(this.buttonIesire_Click);
			// 
			// linkLabelVersiune
			// 
			this.linkLabelVersiune.AutoSize = true;
			this.linkLabelVersiune.BackColor = Color.FromArgb(178, 178, 178);
			this.linkLabelVersiune.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.linkLabelVersiune.LinkColor = Color.Black;
			this.linkLabelVersiune.Location = new Point(650, 378);
			this.linkLabelVersiune.Name = "linkLabelVersiune";
			this.linkLabelVersiune.Size = new Size(107, 14);
			this.linkLabelVersiune.TabIndex = 8;
			this.linkLabelVersiune.VisitedLinkColor = Color.Black;
			this.linkLabelVersiune.Click += new EventHandler(this.buttonCheckVersion_Click);
			// 
			// infoProvider
			// 
			this.infoProvider.ContainerControl = this;
			// 
			// linkLabelImport
			// 
			this.linkLabelImport.ActiveLinkColor = Color.Black;
			this.linkLabelImport.AutoSize = true;
			this.linkLabelImport.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.linkLabelImport.LinkColor = Color.Black;
			this.linkLabelImport.Location = new Point(530, 292);
			this.linkLabelImport.Name = "linkLabelImport";
			this.linkLabelImport.Size = new Size(49, 17);
			this.linkLabelImport.TabIndex = 9;
			this.linkLabelImport.TabStop = true;
			this.linkLabelImport.Text = "Import";
			this.linkLabelImport.VisitedLinkColor = Color.Black;
			this.linkLabelImport.Click += new EventHandler(this.linkLabelImport_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new Point(578, 294);
			this.label1.Name = "label1";
			this.label1.Size = new Size(28, 17);
			this.label1.TabIndex = 10;
			this.label1.Text = "  /  ";
			// 
			// linkLabelExport
			// 
			this.linkLabelExport.ActiveLinkColor = Color.Black;
			this.linkLabelExport.AutoSize = true;
			this.linkLabelExport.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.linkLabelExport.LinkColor = Color.Black;
			this.linkLabelExport.Location = new Point(602, 292);
			this.linkLabelExport.Name = "linkLabelExport";
			this.linkLabelExport.Size = new Size(50, 17);
			this.linkLabelExport.TabIndex = 11;
			this.linkLabelExport.TabStop = true;
			this.linkLabelExport.Text = "Export";
			this.linkLabelExport.VisitedLinkColor = Color.Black;
			this.linkLabelExport.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelExport_LinkClicked);
			// 
			// FormMenu
			// 
			this.BackColor = Color.White;
			this.ClientSize = new Size(804, 414);
			this.Controls.Add(this.linkLabelExport);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.linkLabelImport);
			this.Controls.Add(this.labelVersiune);
			this.Controls.Add(this.linkLabelIesire);
			this.Controls.Add(this.linkLabelManual);
			this.Controls.Add(this.linkLabelAdministrare);
			this.Controls.Add(this.linkLabelParola);
			this.Controls.Add(this.linkLabelCautare);
			this.Controls.Add(this.linkLabelOP);
			this.Controls.Add(this.linkLabelOPT);
			this.Controls.Add(this.linkLabelDPE);
			this.Controls.Add(this.linkLabelVersiune);
			this.Controls.Add(this.pictureBox);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "FormMenu";
			this.SizeGripStyle = SizeGripStyle.Hide;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "SmartOP";
			this.FormClosing += new FormClosingEventHandler(this.FormMenu_FormClosing);
			this.FormClosed += new FormClosedEventHandler(this.FormMenu_FormClosed);
			this.Load += new EventHandler(this.FormMenu_Load);
			((ISupportInitialize)(this.pictureBox)).EndInit();
			((ISupportInitialize)(this.infoProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
