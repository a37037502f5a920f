/*
 * Lists the stored Cont rows in a read-only grid and adds, edits or deletes them one at a time.
 * Add and edit open FormBeneficiariPlatitoriEdit on a row, and on OK the whole dataset is saved
 * through Isolated and reloaded. Delete asks for confirmation before it removes a row. When a save
 * fails, the error is traced, passed to Isolated.SaveException and reported. The grid is then
 * reloaded from the store anyway, so the unsaved change no longer shows.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using Pelnero.Dematerializare.Storage;
using static Pelnero.Dematerializare.Storage.DataSetCont;

namespace Pelnero.Dematerializare.Forms
{
    /// <summary>
    /// The stored payers and beneficiaries, with add, edit and delete through
    /// FormBeneficiariPlatitoriEdit.
    /// </summary>
    public class FormBeneficiariPlatitoriList : FormBase
    {
        /// <summary>
        /// Replaced by every reload. The rows given to the edit form or removed on delete belong to
        /// the current instance.
        /// </summary>
        private DataSetCont datasetCont;

        public FormBeneficiariPlatitoriList()
        {
            // Runs first so the grid and buttons exist before they are styled and filled.
            InitializeComponent();

            TitleText = "Beneficiari / Platitori";
            ApplyGridStyle(dataGridViewConturi);
            ApplyButtonStyle(buttonAdauga);
            ApplyButtonStyle(buttonModifica);
            ApplyButtonStyle(buttonSterge);
            ApplyButtonStyle(buttonInchide);

            IncarcaConturi();
        }

        /// <summary>
        /// Reloads the grid from the store. It runs after every save, so the rows keep the
        /// RuntimeIndex of their stored position, which the edit form's uniqueness checks compare.
        /// </summary>
        private void IncarcaConturi()
        {
            datasetCont = Isolated.LoadConturiOrdered();
            dataGridViewConturi.DataSource = datasetCont.Cont;
        }

        private ContRow SelectedRow
        {
            get
            {
                DataGridViewRow selected = dataGridViewConturi.CurrentRow;
                // Null when the grid has no current row, as in an empty list; the callers then do
                // nothing.
                return selected == null ? null : (ContRow)((DataRowView)selected.DataBoundItem).Row;
            }
        }

        private void SalveazaConturi()
        {
            try
            {
                Isolated.SaveConturi(datasetCont);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString(), "FormBeneficiariPlatitoriList");
                Isolated.SaveException(ex);
                MessageBoxUtil.ShowError(this, this.TitleText, "A aparut o eroare. Va rugam sa contactati administratorul !");
            }
            IncarcaConturi();
        }

        private void buttonAdauga_Click(object sender, EventArgs e)
        {
            // The new row is detached and joins the table only on OK, so Cancel leaves the table
            // unchanged.
            ContRow row = datasetCont.Cont.NewContRow();
            using (FormBeneficiariPlatitoriEdit form = new FormBeneficiariPlatitoriEdit(null, row))
            {
                if (DialogUtil.ShowDialog(this, form) == DialogResult.OK)
                {
                    datasetCont.Cont.AddContRow(form.row);
                    SalveazaConturi();
                }
            }
        }

        private void buttonModifica_Click(object sender, EventArgs e)
        {
            ContRow row = SelectedRow;
            if (row == null)
            {
                return;
            }
            // The grid index goes with the row here; the add path passes null in its place.
            using (FormBeneficiariPlatitoriEdit form = new FormBeneficiariPlatitoriEdit(dataGridViewConturi.CurrentRow.Index, row))
            {
                if (DialogUtil.ShowDialog(this, form) == DialogResult.OK)
                {
                    SalveazaConturi();
                }
            }
        }

        private void buttonSterge_Click(object sender, EventArgs e)
        {
            ContRow row = SelectedRow;
            if (row == null)
            {
                return;
            }
            if (MessageBoxUtil.AskQuestion(this, this.TitleText, string.Format("Doriti sa stergeti beneficiarul/platitorul '{0}'?", row["PersonalizareCont"])))
            {
                // Rows.Remove takes the row out of the table at once instead of marking it
                // deleted, so the saved dataset no longer holds it.
                datasetCont.Cont.Rows.Remove(row);
                SalveazaConturi();
            }
        }

        private void buttonInchide_Click(object sender, EventArgs e)
        {
            // Returns Cancel whatever was done, since each change has already been saved.
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.DataGridView dataGridViewConturi;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPersonalizare;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnDenumire;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnTip;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnIBAN;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCUICNP;
        private System.Windows.Forms.Button buttonAdauga;
        private System.Windows.Forms.Button buttonModifica;
        private System.Windows.Forms.Button buttonSterge;
        private System.Windows.Forms.Button buttonInchide;

        /// <summary>
        /// Sets AutoGenerateColumns off, so only the five columns bound by DataPropertyName appear.
        /// The grid is read-only with single selection, and the buttons are anchored to the top
        /// right.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridViewConturi = new System.Windows.Forms.DataGridView();
            this.columnPersonalizare = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnDenumire = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnTip = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnIBAN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCUICNP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonAdauga = new System.Windows.Forms.Button();
            this.buttonModifica = new System.Windows.Forms.Button();
            this.buttonSterge = new System.Windows.Forms.Button();
            this.buttonInchide = new System.Windows.Forms.Button();
            this.panelFill.SuspendLayout();
            this.panelOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewConturi)).BeginInit();
            this.SuspendLayout();
            // 
            // panelLogo
            // 
            this.panelLogo.Size = new System.Drawing.Size(794, 76);
            // 
            // panelTitle
            // 
            this.panelTitle.Size = new System.Drawing.Size(794, 45);
            // 
            // panelFill
            // 
            this.panelFill.Controls.Add(this.dataGridViewConturi);
            this.panelFill.Location = new System.Drawing.Point(0, 121);
            this.panelFill.Size = new System.Drawing.Size(794, 415);
            // 
            // panelOptions
            // 
            this.panelOptions.Controls.Add(this.buttonAdauga);
            this.panelOptions.Controls.Add(this.buttonModifica);
            this.panelOptions.Controls.Add(this.buttonSterge);
            this.panelOptions.Controls.Add(this.buttonInchide);
            this.panelOptions.Location = new System.Drawing.Point(0, 536);
            this.panelOptions.Size = new System.Drawing.Size(794, 60);
            // 
            // dataGridViewConturi
            // 
            this.dataGridViewConturi.AutoGenerateColumns = false;
            this.dataGridViewConturi.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewConturi.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnPersonalizare,
            this.columnDenumire,
            this.columnTip,
            this.columnIBAN,
            this.columnCUICNP});
            this.dataGridViewConturi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewConturi.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewConturi.MultiSelect = false;
            this.dataGridViewConturi.Name = "dataGridViewConturi";
            this.dataGridViewConturi.ReadOnly = true;
            this.dataGridViewConturi.RowHeadersVisible = false;
            this.dataGridViewConturi.Size = new System.Drawing.Size(794, 415);
            this.dataGridViewConturi.TabIndex = 0;
            // 
            // columnPersonalizare
            // 
            this.columnPersonalizare.DataPropertyName = "PersonalizareCont";
            this.columnPersonalizare.HeaderText = "Personalizare cont";
            this.columnPersonalizare.Name = "columnPersonalizare";
            this.columnPersonalizare.Width = 150;
            // 
            // columnDenumire
            // 
            this.columnDenumire.DataPropertyName = "Denumire";
            this.columnDenumire.HeaderText = "Denumire";
            this.columnDenumire.Name = "columnDenumire";
            this.columnDenumire.Width = 180;
            // 
            // columnTip
            // 
            this.columnTip.DataPropertyName = "Tip";
            this.columnTip.HeaderText = "Tip";
            this.columnTip.Name = "columnTip";
            this.columnTip.Width = 80;
            // 
            // columnIBAN
            // 
            this.columnIBAN.DataPropertyName = "IBAN";
            this.columnIBAN.HeaderText = "Cont IBAN";
            this.columnIBAN.Name = "columnIBAN";
            this.columnIBAN.Width = 240;
            // 
            // columnCUICNP
            // 
            this.columnCUICNP.DataPropertyName = "CUICNP";
            this.columnCUICNP.HeaderText = "CUI / CNP";
            this.columnCUICNP.Name = "columnCUICNP";
            this.columnCUICNP.Width = 120;
            // 
            // buttonAdauga
            // 
            this.buttonAdauga.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAdauga.Location = new System.Drawing.Point(366, 10);
            this.buttonAdauga.Name = "buttonAdauga";
            this.buttonAdauga.Size = new System.Drawing.Size(100, 40);
            this.buttonAdauga.TabIndex = 1;
            this.buttonAdauga.Text = "Adauga";
            this.buttonAdauga.Click += new System.EventHandler(this.buttonAdauga_Click);
            // 
            // buttonModifica
            // 
            this.buttonModifica.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonModifica.Location = new System.Drawing.Point(472, 10);
            this.buttonModifica.Name = "buttonModifica";
            this.buttonModifica.Size = new System.Drawing.Size(100, 40);
            this.buttonModifica.TabIndex = 2;
            this.buttonModifica.Text = "Modifica";
            this.buttonModifica.Click += new System.EventHandler(this.buttonModifica_Click);
            // 
            // buttonSterge
            // 
            this.buttonSterge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSterge.Location = new System.Drawing.Point(578, 10);
            this.buttonSterge.Name = "buttonSterge";
            this.buttonSterge.Size = new System.Drawing.Size(100, 40);
            this.buttonSterge.TabIndex = 3;
            this.buttonSterge.Text = "Sterge";
            this.buttonSterge.Click += new System.EventHandler(this.buttonSterge_Click);
            // 
            // buttonInchide
            // 
            this.buttonInchide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonInchide.Location = new System.Drawing.Point(684, 10);
            this.buttonInchide.Name = "buttonInchide";
            this.buttonInchide.Size = new System.Drawing.Size(100, 40);
            this.buttonInchide.TabIndex = 4;
            this.buttonInchide.Text = "Inchide";
            this.buttonInchide.Click += new System.EventHandler(this.buttonInchide_Click);
            // 
            // FormBeneficiariPlatitoriList
            // 
            // Escape closes through CancelButton, which also works while the grid has the focus.
            this.CancelButton = this.buttonInchide;
            this.ClientSize = new System.Drawing.Size(794, 596);
            this.DisplayLogo = true;
            this.DisplayLogoText = true;
            this.Name = "FormBeneficiariPlatitoriList";
            this.Text = "Beneficiari / Platitori";
            this.panelFill.ResumeLayout(false);
            this.panelOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewConturi)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
