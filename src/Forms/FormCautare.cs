/*
 * Lists the stored documents in a read-only grid, filtered by the type chosen in the combo and
 * sorted so the most recently saved comes first. The constructor styles the controls, routes
 * Escape to the Inchide button, and then sets the combo's selection. Because that selection moves
 * from no item to one, SelectedIndexChanged fires and IncarcaDocumente runs the first load. Each
 * row shows values read from the document's DocumentData/Header elements, and its Tag holds the
 * IDDocument. Deschide, or a double-click on a data row, uses that Tag to open the document in
 * FormDocumentHost, then reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Pelnero.Dematerializare.Code;
using Pelnero.Dematerializare.Storage;

namespace Pelnero.Dematerializare.Forms
{
    /// <summary>
    /// Fereastra 'Rapoarte Documente': lista documentelor salvate, cele mai noi primele.
    /// </summary>
    public class FormCautare : FormBase
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelTip;
        private System.Windows.Forms.Label labelTip;
        private System.Windows.Forms.ComboBox comboBoxTip;
        private System.Windows.Forms.DataGridView dataGridViewDocumente;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnTip;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnNumar;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnData;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPlatitor;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnBeneficiar;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnSuma;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnStare;
        private System.Windows.Forms.Button buttonDeschide;
        private System.Windows.Forms.Button buttonInchide;

        /// <summary>
        /// tipCautare is the filter selected on opening; every TypeCautare value is in the combo's
        /// items, so the assignment below always finds a match.
        /// </summary>
        public FormCautare(TypeCautare tipCautare)
        {
            InitializeComponent();

            ApplyGridStyle(dataGridViewDocumente);
            ApplyComboStyle(comboBoxTip);
            ApplyButtonStyle(buttonDeschide);
            ApplyButtonStyle(buttonInchide);

            // An Escape that no earlier handler has consumed is marked handled and sent through
            // the Inchide button, so it closes the form the same way a click does.
            FormUtils.AddEventsKeys(this, delegate(KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Escape && !e.Handled)
                {
                    e.Handled = true;
                    buttonInchide.PerformClick();
                }
            });

            // Alegerea tipului incarca lista (comboBoxTip_SelectedIndexChanged).
            comboBoxTip.SelectedItem = tipCautare;
        }

        /// <summary>
        /// Reads every document from the store again on each call, so the grid reflects changes
        /// made elsewhere. Toate skips filtering; any other value keeps documents whose TipDoc text
        /// equals the enum member's name, e.g. OPT keeps TipDoc "OPT".
        /// </summary>
        private void IncarcaDocumente()
        {
            List<Document> documente = Isolated.ListDocuments();
            TypeCautare tip = (TypeCautare)comboBoxTip.SelectedItem;
            if (tip != TypeCautare.Toate)
            {
                documente = documente.FindAll(d => d.TipDoc == tip.ToString());
            }

            // Passing b before a makes the comparison descending: a document saved at 11:00 lands
            // above one saved at 10:00. Nullable.Compare ranks null below any date, so documents
            // without DataSalvarii end up last.
            documente.Sort((a, b) => Nullable.Compare(DataHeader(b, "DataSalvarii"), DataHeader(a, "DataSalvarii")));

            // Clearing first keeps the reload after Deschide from duplicating rows.
            dataGridViewDocumente.Rows.Clear();
            foreach (Document document in documente)
            {
                string suma = TextHeader(document, "Suma");
                // Values go in column order: Tip, Numar, Data, Platitor, Beneficiar, Suma, Stare.
                // The date stays a DateTime? so the column's dd.MM.yyyy format applies. Suma is
                // parsed with XmlConvert, which expects invariant text such as "1234.5", into a
                // decimal so the N2 format can show it; an absent Suma leaves the cell empty.
                int index = dataGridViewDocumente.Rows.Add(
                    document.TipDoc,
                    TextHeader(document, "NumarDocument"),
                    DataHeader(document, "DataDocument"),
                    TextHeader(document, "NumePlatitor"),
                    TextHeader(document, "NumeBeneficiar"),
                    (suma != null) ? (object)XmlConvert.ToDecimal(suma) : null,
                    document.StareDocument);
                // buttonDeschide_Click reads this Tag back as a string, so it must stay the
                // IDDocument.
                dataGridViewDocumente.Rows[index].Tag = document.IDDocument;
            }
        }

        /// <summary>
        /// Textul coloanei din Header; null cand lipseste (WriteXml omite valorile nule).
        /// </summary>
        private static string TextHeader(Document document, string coloana)
        {
            // DocumentData and Header must be present; the indexer yields null only for the last
            // lookup, the column element.
            XmlElement element = document.DocumentNode["DocumentData"]["Header"][coloana];
            return (element != null) ? element.InnerText : null;
        }

        /// <summary>
        /// The text is converted to local time; text that is not a valid xs:dateTime makes
        /// XmlConvert throw FormatException.
        /// </summary>
        private static DateTime? DataHeader(Document document, string coloana)
        {
            string text = TextHeader(document, coloana);
            return (text != null) ? XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.Local) : (DateTime?)null;
        }

        private void comboBoxTip_SelectedIndexChanged(object sender, EventArgs e)
        {
            IncarcaDocumente();
        }

        /// <summary>
        /// Does nothing when no row is selected; MultiSelect is off, so SelectedRows[0] is the only
        /// chosen row.
        /// </summary>
        private void buttonDeschide_Click(object sender, EventArgs e)
        {
            if (dataGridViewDocumente.SelectedRows.Count == 0)
            {
                return;
            }

            string idDocument = (string)dataGridViewDocumente.SelectedRows[0].Tag;
            // The dialog is disposed once OpenDocument returns, and the list is then reloaded so
            // edits or new states made there show up.
            using (FormDocumentHost dlg = new FormDocumentHost())
            {
                dlg.OpenDocument(this, idDocument);
            }

            IncarcaDocumente();
        }

        /// <summary>
        /// RowIndex is -1 for the header row, so only data rows open a document.
        /// </summary>
        private void dataGridViewDocumente_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Dublu-click pe antet sorteaza, nu deschide.
            if (e.RowIndex >= 0)
            {
                buttonDeschide.PerformClick();
            }
        }

        private void buttonInchide_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The logo, title, fill and options panels come from FormBase; this method only resizes
        /// them and fills them. The combo is a DropDownList holding only TypeCautare values, which
        /// keeps the cast in IncarcaDocumente valid.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelTip = new System.Windows.Forms.Panel();
            this.labelTip = new System.Windows.Forms.Label();
            this.comboBoxTip = new System.Windows.Forms.ComboBox();
            this.dataGridViewDocumente = new System.Windows.Forms.DataGridView();
            this.columnTip = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnNumar = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnData = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPlatitor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnBeneficiar = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnSuma = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnStare = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonDeschide = new System.Windows.Forms.Button();
            this.buttonInchide = new System.Windows.Forms.Button();
            this.panelFill.SuspendLayout();
            this.panelOptions.SuspendLayout();
            this.panelTip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDocumente)).BeginInit();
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
            this.panelFill.Controls.Add(this.dataGridViewDocumente);
            this.panelFill.Controls.Add(this.panelTip);
            this.panelFill.Location = new System.Drawing.Point(0, 121);
            this.panelFill.Size = new System.Drawing.Size(794, 415);
            // 
            // panelOptions
            // 
            this.panelOptions.Controls.Add(this.buttonDeschide);
            this.panelOptions.Controls.Add(this.buttonInchide);
            this.panelOptions.Location = new System.Drawing.Point(0, 536);
            this.panelOptions.Size = new System.Drawing.Size(794, 60);
            this.panelOptions.Controls.SetChildIndex(this.buttonInchide, 0);
            this.panelOptions.Controls.SetChildIndex(this.buttonDeschide, 0);
            // 
            // panelTip
            // 
            this.panelTip.Controls.Add(this.comboBoxTip);
            this.panelTip.Controls.Add(this.labelTip);
            this.panelTip.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTip.Location = new System.Drawing.Point(0, 0);
            this.panelTip.Name = "panelTip";
            this.panelTip.Size = new System.Drawing.Size(794, 36);
            this.panelTip.TabIndex = 0;
            // 
            // labelTip
            // 
            this.labelTip.Location = new System.Drawing.Point(5, 10);
            this.labelTip.Name = "labelTip";
            this.labelTip.Size = new System.Drawing.Size(100, 22);
            this.labelTip.TabIndex = 0;
            this.labelTip.Text = "Tip document";
            // 
            // comboBoxTip
            // 
            this.comboBoxTip.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTip.Items.AddRange(new object[] {
                TypeCautare.Toate,
                TypeCautare.OP,
                TypeCautare.OPT,
                TypeCautare.DPE});
            this.comboBoxTip.Location = new System.Drawing.Point(110, 7);
            this.comboBoxTip.Name = "comboBoxTip";
            this.comboBoxTip.Size = new System.Drawing.Size(150, 21);
            this.comboBoxTip.TabIndex = 1;
            this.comboBoxTip.SelectedIndexChanged += new System.EventHandler(this.comboBoxTip_SelectedIndexChanged);
            // 
            // dataGridViewDocumente
            // 
            this.dataGridViewDocumente.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                this.columnTip,
                this.columnNumar,
                this.columnData,
                this.columnPlatitor,
                this.columnBeneficiar,
                this.columnSuma,
                this.columnStare});
            this.dataGridViewDocumente.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewDocumente.Location = new System.Drawing.Point(0, 36);
            this.dataGridViewDocumente.MultiSelect = false;
            this.dataGridViewDocumente.Name = "dataGridViewDocumente";
            this.dataGridViewDocumente.ReadOnly = true;
            this.dataGridViewDocumente.RowHeadersVisible = false;
            this.dataGridViewDocumente.Size = new System.Drawing.Size(794, 379);
            this.dataGridViewDocumente.TabIndex = 1;
            this.dataGridViewDocumente.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewDocumente_CellDoubleClick);
            // 
            // columnTip
            // 
            this.columnTip.HeaderText = "Tip";
            this.columnTip.Name = "columnTip";
            this.columnTip.Width = 50;
            // 
            // columnNumar
            // 
            this.columnNumar.HeaderText = "Numar";
            this.columnNumar.Name = "columnNumar";
            this.columnNumar.Width = 80;
            // 
            // columnData
            // 
            this.columnData.DefaultCellStyle.Format = "dd.MM.yyyy";
            this.columnData.HeaderText = "Data";
            this.columnData.Name = "columnData";
            this.columnData.Width = 80;
            // 
            // columnPlatitor
            // 
            this.columnPlatitor.HeaderText = "Platitor";
            this.columnPlatitor.Name = "columnPlatitor";
            this.columnPlatitor.Width = 180;
            // 
            // columnBeneficiar
            // 
            this.columnBeneficiar.HeaderText = "Beneficiar";
            this.columnBeneficiar.Name = "columnBeneficiar";
            this.columnBeneficiar.Width = 180;
            // 
            // columnSuma
            // 
            this.columnSuma.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.columnSuma.DefaultCellStyle.Format = "N2";
            this.columnSuma.HeaderText = "Suma";
            this.columnSuma.Name = "columnSuma";
            this.columnSuma.Width = 100;
            // 
            // columnStare
            // 
            this.columnStare.HeaderText = "Stare";
            this.columnStare.Name = "columnStare";
            this.columnStare.Width = 100;
            // 
            // buttonDeschide
            // 
            this.buttonDeschide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDeschide.Location = new System.Drawing.Point(578, 10);
            this.buttonDeschide.Name = "buttonDeschide";
            this.buttonDeschide.Size = new System.Drawing.Size(100, 40);
            this.buttonDeschide.TabIndex = 2;
            this.buttonDeschide.Text = "Deschide";
            this.buttonDeschide.Click += new System.EventHandler(this.buttonDeschide_Click);
            // 
            // buttonInchide
            // 
            this.buttonInchide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonInchide.Location = new System.Drawing.Point(684, 10);
            this.buttonInchide.Name = "buttonInchide";
            this.buttonInchide.Size = new System.Drawing.Size(100, 40);
            this.buttonInchide.TabIndex = 3;
            this.buttonInchide.Text = "Inchide";
            this.buttonInchide.Click += new System.EventHandler(this.buttonInchide_Click);
            // 
            // FormCautare
            // 
            this.ClientSize = new System.Drawing.Size(794, 596);
            this.DisplayLogo = true;
            this.DisplayLogoText = true;
            this.Name = "FormCautare";
            this.Text = "Rapoarte Documente";
            this.TitleText = "Rapoarte Documente";
            this.panelFill.ResumeLayout(false);
            this.panelOptions.ResumeLayout(false);
            this.panelTip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDocumente)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
