/*
 * Tests the document search form end to end. Documents are written straight into a fresh store,
 * the form is shown, and its grid is read through control names. The test checks newest-first
 * order by save time and filtering by type through the combo box. It also checks that opening a
 * draft, editing and saving it shows the change in the grid.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Pelnero.Dematerializare.DocumentHandling;
using Pelnero.Dematerializare.Forms;
using Pelnero.Dematerializare.Storage;
using Xunit;

namespace Pelnero.Dematerializare.Tests
{
    public class CautareTests
    {
        /// <summary>Stores a document in the shape DocumentHandler.SaveDocument writes; its number is its id.</summary>
        private static void Salveaza(string tipDoc, string numar, string stare, int minuteInUrma)
        {
            // First throws when the store holds no template of this TipDoc, so every type used
            // must have one.
            string templateId = Isolated.ListTemplates().First(t => t.TipDoc == tipDoc).TemplateID;
            // The save time lies minuteInUrma minutes back, so document 1 (1 minute) is newest and
            // 4 (4 minutes) oldest, which fixes the expected order.
            string data = XmlConvert.ToString(DateTime.Now.AddMinutes(-minuteInUrma), XmlDateTimeSerializationMode.Local);
            var xml = new XmlDocument();
            xml.LoadXml(string.Format(
                "<Document><DocumentData><Header><IDDocument>{0}</IDDocument><TemplateID>{1}</TemplateID>" +
                "<TipDoc>{2}</TipDoc><StareDocument>{3}</StareDocument><DataSalvarii>{4}</DataSalvarii>" +
                "<NumarDocument>{0}</NumarDocument><DataDocument>{4}</DataDocument><NumePlatitor>Popescu</NumePlatitor>" +
                "<Suma>12.5</Suma></Header></DocumentData></Document>",
                numar, templateId, tipDoc, stare, data));
            Isolated.AddDocument(xml);
        }

        private static T Control<T>(Form form, string name) where T : Control
        {
            // Find with true also searches nested containers; Single fails the test when the name
            // is missing or repeated.
            return (T)form.Controls.Find(name, true).Single();
        }

        private static string[] Coloana(DataGridView grid, string coloana)
        {
            // Cells are compared as text; a null cell becomes an empty string.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[coloana].Value)).ToArray();
        }

        [Fact]
        public void ListsNewestFirst_FiltersByType_OpensSelectedAndRefreshes()
        {
            TestStore.Fresh();
            Salveaza("OP", "1", "Finalizat", 1);
            Salveaza("DPE", "2", "Nefinalizat", 2);
            Salveaza("OP", "3", "Nefinalizat", 3);
            Salveaza("OPT", "4", "Nefinalizat", 4);

            using (var form = new FormCautare(TypeCautare.Toate))
            {
                form.Show();
                // Lets pending window messages run before the grid is read.
                Application.DoEvents();
                var grid = Control<DataGridView>(form, "dataGridViewDocumente");
                Assert.Equal(new[] { "1", "2", "3", "4" }, Coloana(grid, "columnNumar"));
                Assert.Equal(new[] { "OP", "DPE", "OP", "OPT" }, Coloana(grid, "columnTip"));
                // The Suma cell holds a decimal value, not the text 12.5 from the XML.
                Assert.Equal(12.5m, grid.Rows[0].Cells["columnSuma"].Value);

                // Only the two OP documents remain; OPT counts as a different type.
                Control<ComboBox>(form, "comboBoxTip").SelectedItem = TypeCautare.OP;
                Assert.Equal(new[] { "1", "3" }, Coloana(grid, "columnNumar"));
                Assert.Equal(new[] { "Finalizat", "Nefinalizat" }, Coloana(grid, "columnStare"));

                // Opens the draft "3", changes and saves it: back in the list it is the newest.
                grid.Rows[1].Selected = true;
                // The host's DocumentHandler is read by reflection from its private
                // documentHandler field to check which document opened and in what state.
                Modal.Run(() => Control<Button>(form, "buttonDeschide").PerformClick(), host =>
                {
                    var handler = (DocumentHandler)typeof(FormDocumentHost)
                        .GetField("documentHandler", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(host);
                    Assert.Equal("3", handler.CurrentDocument.IDDocument);
                    Assert.Equal(DocumentState.Edit, handler.CurrentState);
                    handler.DocumentData.Tables["Header"].Rows[0]["NumePlatitor"] = "Ionescu";
                    handler.SaveDocument(c => { }, c => { }, false);
                    // Cancel closes the host; the assertions below run after it is gone.
                    host.DialogResult = DialogResult.Cancel;
                    return true;
                });
                // The OP filter still holds after the save: only 3 and 1 remain, 3 first, and its
                // payer now reads Ionescu.
                Assert.Equal(new[] { "3", "1" }, Coloana(grid, "columnNumar"));
                Assert.Equal(new[] { "Ionescu", "Popescu" }, Coloana(grid, "columnPlatitor"));
                form.Close();
            }
        }
    }
}
