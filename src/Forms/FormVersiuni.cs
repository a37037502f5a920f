/*
 * Shows the entry assembly's version and the Versiune value of the OP, OPT and DPE templates from
 * Isolated.ListTemplates. The Load handler must fill Templates before SetLabelVersiune runs,
 * because every lookup reads that list.
 */
using System;
using System.Windows.Forms;
using Pelnero.Dematerializare.Storage;
using System.Reflection;

namespace Pelnero.Dematerializare.Forms {
    public partial class FormVersiuni : FormBase {
        private System.Collections.Generic.List<Pelnero.Dematerializare.Storage.Template> Templates;

        public FormVersiuni() {
            InitializeComponent();

            ApplyButtonStyle(buttonCancel);

            // Enter is marked handled with no action; Escape is marked handled and clicks Inapoi,
            // which closes the form with Cancel.
            Pelnero.Dematerializare.Code.FormUtils.AddEventsKeys(this,
                delegate(KeyEventArgs e) {
                    if (e.KeyCode == Keys.Return && !e.Handled) {
                        e.Handled = true;
                    }
                    if (e.KeyCode == Keys.Escape && !e.Handled) {
                        e.Handled = true;
                        buttonCancel.PerformClick();
                    }
                });
        }

        private void FormVersiuni_Load(object sender, EventArgs e) {
            try {
                var entryAssembly = Assembly.GetEntryAssembly();
                Version vAssembly = entryAssembly.GetName().Version;
                labelAssembly.Text = vAssembly.ToString();

                Templates = Isolated.ListTemplates();

                SetLabelVersiune(labelVersiuneOP, "OP");
                SetLabelVersiune(labelVersiuneOPT, "OPT");
                SetLabelVersiune(labelVersiuneDPE, "DPE");
            }
            catch (Exception) {
                // Reached when the assembly version or the template list cannot be read; failures
                // inside SetLabelVersiune are caught there instead.
                labelVersiuneOP.Text = "Eroare";
                labelVersiuneOPT.Text = "Eroare";
                labelVersiuneDPE.Text = "Eroare";
            }
        }

        private void SetLabelVersiune(Label label, string tipDoc) {
            try {
                // A missing template type leaves template null, so the next line throws and the
                // label shows Eroare 1; the dash appears only when the template exists without a
                // Versiune node.
                var template = Templates.Find(t => { return t.TipDoc == tipDoc; });
                var nodeVersiune = template.TemplateNode.SelectSingleNode("Versiune");
                label.Text = (nodeVersiune != null) ? nodeVersiune.InnerText : "-";
            }
            catch (Exception) {
                label.Text = "Eroare 1";
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
