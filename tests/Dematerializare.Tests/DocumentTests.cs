/*
 * Exercises the document workflow against a store that TestStore.Fresh resets at the start of each
 * test, so documents, accounts and autosaves never carry over from one test to the next. A
 * DocumentHandler is bound to a FormDocumentHost and creates a document from a stored template.
 * The document's fields live in row 0 of the Header table of its DataSet. The document is then
 * saved unfinalized or finalized, reloaded by ID or from an autosave, printed to image files, or
 * closed through its window. Tests that show windows run inside Modal.Run, whose callbacks act on
 * each window as it appears, and reach private fields and handlers by reflection. The last two
 * tests check the amount-in-words converter and the template input controls on their own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Pelnero.Dematerializare.Code;
using Pelnero.Dematerializare.CustomControls;
using Pelnero.Dematerializare.DocumentHandling;
using Pelnero.Dematerializare.Forms;
using Pelnero.Dematerializare.Storage;
using Xunit;

namespace Pelnero.Dematerializare.Tests
{
    public class DocumentTests
    {
        /// <summary>
        /// Used for both the payer and the beneficiary IBAN by CompleteazaValid, and as the stored
        /// payer account in the finalize test.
        /// </summary>
        private const string IbanValid = "RO49AAAA1B31007593840000";

        /// <summary>
        /// First throws if the fresh store lists no template of that type, so a missing type fails
        /// the test at once rather than later.
        /// </summary>
        private static Template Sablon(string tipDoc)
        {
            return Isolated.ListTemplates().First(t => t.TipDoc == tipDoc);
        }

        /// <summary>
        /// The new document is in state New until its first save, as the first test checks right
        /// after calling this.
        /// </summary>
        private static DocumentHandler Creeaza(string tipDoc)
        {
            var handler = new DocumentHandler(new FormDocumentHost());
            handler.CreateDocument(Sablon(tipDoc));
            return handler;
        }

        /// <summary>Fills every text column, then a non-resident payer, valid IBANs and an amount.</summary>
        private static void CompleteazaValid(DocumentHandler handler)
        {
            // Every field the tests read or write sits in this single header row.
            DataRow row = handler.DocumentData.Tables["Header"].Rows[0];
            foreach (DataColumn col in row.Table.Columns)
            {
                // Only empty string columns are filled, so values the template already set stay in
                // place and non-string columns are left to the assignments below.
                if (col.DataType == typeof(string) && row[col].ToString().Length == 0)
                    row[col] = "X";
            }
            // These overwrite the "X" the loop just put in the IBAN columns.
            row["IBANPlatitor"] = IbanValid;
            row["IBANBeneficiar"] = IbanValid;
            row["PlatitorRezident"] = 2;
            row["Suma"] = 1234.56m;
        }

        /// <summary>
        /// Looks in both public and non-public instance fields; GetField returns null for a name it
        /// does not find, so a wrong name ends in a NullReferenceException.
        /// </summary>
        private static T Camp<T>(object obj, string name)
        {
            return (T)obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obj);
        }

        [Theory]
        [InlineData("OP")]
        [InlineData("OPT")]
        [InlineData("DPE")]
        public void CreateSaveReopen_StoredNefinalizatAndEditable(string tipDoc)
        {
            TestStore.Fresh();
            var handler = Creeaza(tipDoc);
            Assert.Equal(DocumentState.New, handler.CurrentState);
            handler.DocumentData.Tables["Header"].Rows[0]["NumePlatitor"] = "Popescu";

            // The two callbacks would receive new accounts, and false saves without finalizing, so
            // the store records the document as "Nefinalizat".
            handler.SaveDocument(c => { }, c => { }, false);

            string id = handler.CurrentDocument.IDDocument;
            Assert.Equal("Nefinalizat", Isolated.FindDocument(id).StareDocument);
            // A second handler loads by ID, so the name must come back from the store rather than
            // from the first handler's memory; a loaded document opens in Edit, not New.
            var reopened = new DocumentHandler(new FormDocumentHost());
            reopened.LoadDocument(id);
            Assert.Equal(DocumentState.Edit, reopened.CurrentState);
            Assert.Equal(tipDoc, reopened.CurrentDocument.TipDoc);
            Assert.Equal("Popescu", reopened.DocumentData.Tables["Header"].Rows[0]["NumePlatitor"]);
        }

        [Fact]
        public void FinalizeInvalid_ThrowsValidare_StaysNefinalizat()
        {
            TestStore.Fresh();
            var handler = Creeaza("OP");
            // Stores the empty document first, so that after the failed finalize there is a stored
            // copy to check.
            handler.SaveDocument(c => { }, c => { }, false);

            // The validation error must leave both the in-memory header and the stored copy at
            // "Nefinalizat".
            var ex = Assert.Throws<DocumentHandlerValidareException>(() => handler.SaveDocument(c => { }, c => { }, true));

            Assert.NotEmpty(ex.Message);
            Assert.Equal("Nefinalizat", handler.DocumentData.Tables["Header"].Rows[0]["StareDocument"]);
            var stored = Isolated.FindDocument(handler.CurrentDocument.IDDocument);
            Assert.Equal("Nefinalizat", stored.StareDocument);
        }

        /// <summary>
        /// A chosen stored payer is not offered again; the beneficiary typed with 'NU' is. The
        /// finalized document reopens read-only, with the amount in words where the type has it.
        /// </summary>
        [Theory]
        [InlineData("OP", null, null)]
        [InlineData("OPT", "SumaText", "o mie doua sute treizeci si patru de lei si 56/100")]
        [InlineData("DPE", "SumaInLitere", "o mie doua sute treizeci si patru si 56/100")]
        public void FinalizeValid_OffersNewAccountsOnlyForNU(string tipDoc, string coloanaSumaText, string sumaText)
        {
            TestStore.Fresh();
            var conturi = new DataSetCont();
            // The stored payer account carries the same IBAN that CompleteazaValid types; no
            // beneficiary account is stored.
            conturi.Cont.AddContRow("P1", "Firma", "Platitor", "", IbanValid, 2, "", "", "", "", "", "", "", "", "", "", "", "", 0);
            Isolated.SaveConturi(conturi);
            var handler = Creeaza(tipDoc);
            CompleteazaValid(handler);
            // Moving the existing-payer combo to position 0 through its binding context selects
            // the stored account, which is why no new payer is offered below.
            handler.FormView.BindingContext[Camp<ComboBox>(handler.FormView, "comboBoxPlatitorExistent").DataSource].Position = 0;
            var platitori = new List<DataSetCont.ContRow>();
            var beneficiari = new List<DataSetCont.ContRow>();

            // Passing List.Add as the callbacks collects every account the handler offers to
            // store.
            handler.SaveDocument(platitori.Add, beneficiari.Add, true);

            Assert.Empty(platitori);
            Assert.Equal("Beneficiar", beneficiari.Single().Tip);
            Assert.Equal(IbanValid, beneficiari.Single().IBAN);
            Assert.Equal(DocumentState.View, handler.CurrentState);
            Assert.Equal("Finalizat", Isolated.FindDocument(handler.CurrentDocument.IDDocument).StareDocument);
            // OP has no amount-in-words column. For 1234.56, OPT writes "o mie doua sute treizeci
            // si patru de lei si 56/100" and DPE writes the same words without "de lei".
            if (coloanaSumaText != null)
                Assert.Equal(sumaText, handler.DocumentData.Tables["Header"].Rows[0][coloanaSumaText]);
        }

        [Theory]
        [InlineData("OP", new[] { "" })]
        [InlineData("OPT", new[] { "" })]
        [InlineData("DPE", new[] { "-banca-pag1", "-client-pag1" })]
        public void PrintDocument_ToImageFiles(string tipDoc, string[] sufixe)
        {
            TestStore.Fresh();
            var handler = Creeaza(tipDoc);
            CompleteazaValid(handler);
            string cale = Path.Combine(TestStore.Fresh(), "document.png");

            // The path callback stands in for choosing a file, and the result must report that the
            // print went to an image file.
            PrintResult result = handler.PrintDocument(null, () => cale, false);

            Assert.Equal(PrintResult.SentToImageFile, result);
            foreach (string sufix in sufixe)
            {
                // DPE writes one file per exemplar, named with the suffix before ".png";
                // Image.FromFile keeps the file open until the image is disposed.
                using (var image = Image.FromFile(cale.Replace(".png", sufix + ".png")))
                {
                    // OP and OPT: the bank exemplar above the client one, 30 pixels apart.
                    if (sufix == "")
                        Assert.Equal(handler.PrintView.Height * 2 + 30, image.Height);
                }
            }
        }

        /// <summary>
        /// Depth-first: each child is yielded before its own descendants.
        /// </summary>
        private static IEnumerable<Control> Descendenti(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendenti(c)));
        }

        /// <summary>
        /// Returns the first TextBox in the host's handler view that has a data binding to the
        /// given column.
        /// </summary>
        private static TextBox Caseta(FormDocumentHost host, string coloana)
        {
            return Descendenti(Camp<DocumentHandler>(host, "documentHandler").FormView).OfType<TextBox>()
                .First(t => t.DataBindings.Cast<Binding>().Any(b => b.BindingMemberInfo.BindingField == coloana));
        }

        /// <summary>
        /// The autosave holds the value still being typed in the focused box; the autosave reopens
        /// as the recovered document; closing the window with unsaved changes asks first.
        /// </summary>
        [Fact]
        public void AutoSave_HoldsFocusedValue_RecoveredAndCloseBoxAsks()
        {
            TestStore.Fresh();
            var host = new FormDocumentHost();
            XmlDocument autosave = null;
            string intrebare = null;
            // The first callback runs once the document window is up; the last answers the close
            // question with Yes and keeps its text.
            Modal.Run(() => host.CreateDocument(null, Sablon("OP")),
                form =>
                {
                    TextBox nume = Caseta(host, "NumePlatitor");
                    // The text is set on the focused box without leaving it, so the autosave has
                    // to pick up a value that is still being typed.
                    nume.Focus();
                    nume.Text = "Popescu";
                    // Calls the private timer handler directly instead of waiting for its
                    // interval.
                    host.GetType().GetMethod("timerAutoSave_Tick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(host, new object[] { null, EventArgs.Empty });
                    autosave = Isolated.LoadCurrentDocument();
                    // Posting Close lets this callback return first, so the close question can
                    // come up as the next modal window.
                    host.BeginInvoke((Action)host.Close);
                    return true;
                },
                Modal.Answer(DialogResult.Yes, f => intrebare = ((QuestionMessageBox)f).Question));

            Assert.Contains("modificat", intrebare);
            Assert.Null(Isolated.LoadCurrentDocument());
            var recuperat = new DocumentHandler(new FormDocumentHost());
            // Loading from the autosave XmlDocument, rather than by ID, still opens the document
            // in Edit.
            recuperat.LoadDocument(autosave);
            Assert.Equal(DocumentState.Edit, recuperat.CurrentState);
            Assert.Equal("Popescu", recuperat.DocumentData.Tables["Header"].Rows[0]["NumePlatitor"]);
        }

        /// <summary>Ctrl+S stores the value still being typed, and the box keeps showing it.</summary>
        [Fact]
        public void CtrlS_SavesTheValueBeingTyped()
        {
            TestStore.Fresh();
            var host = new FormDocumentHost();
            string afisat = null;
            Modal.Run(() => host.CreateDocument(null, Sablon("OP")),
                form =>
                {
                    TextBox reprezentand = Caseta(host, "Reprezentand");
                    reprezentand.Focus();
                    reprezentand.Text = "Chirie";
                    // Control.OnKeyDown is invoked on the host with Ctrl+S, as a key press would
                    // do.
                    typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(host, new object[] { new KeyEventArgs(Keys.Control | Keys.S) });
                    return true;
                },
                Modal.Answer(DialogResult.OK, f =>
                {
                    // Read while the OK box after saving is still open, to show the box kept the
                    // typed text.
                    afisat = Caseta(host, "Reprezentand").Text;
                    host.BeginInvoke((Action)host.Close);
                }));

            Assert.Equal("Chirie", afisat);
            Document stored = Isolated.FindDocument(Camp<DocumentHandler>(host, "documentHandler").CurrentDocument.IDDocument);
            // "*" matches any element directly under the stored document node.
            Assert.Equal("Chirie", stored.DocumentNode.SelectSingleNode("*/Header/Reprezentand").InnerText);
        }

        /// <summary>
        /// A new document closed untouched does not ask; one with a typed value asks.
        /// </summary>
        [Theory]
        [InlineData("OP")]
        [InlineData("OPT")]
        [InlineData("DPE")]
        public void Close_AsksOnlyAfterAChange(string tipDoc)
        {
            TestStore.Fresh();
            var neatins = new FormDocumentHost();
            var modificat = new FormDocumentHost();
            var intrebari = new List<string>();
            // Both windows are created before any callback, so the untouched one is closed while
            // the changed one is still open.
            Modal.Run(() =>
                {
                    neatins.CreateDocument(null, Sablon(tipDoc));
                    modificat.CreateDocument(null, Sablon(tipDoc));
                },
                form =>
                {
                    neatins.BeginInvoke((Action)neatins.Close);
                    return true;
                },
                form =>
                {
                    // A question at this point can only come from closing the untouched window, so
                    // it is recorded and answered Yes.
                    if (form is QuestionMessageBox)
                    {
                        intrebari.Add("neatins");
                        form.DialogResult = DialogResult.Yes;
                        return false;
                    }
                    // Typing into the second window marks it changed before it is closed.
                    Caseta(modificat, "NumePlatitor").Text = "Popescu";
                    modificat.BeginInvoke((Action)modificat.Close);
                    return true;
                },
                Modal.Answer(DialogResult.Yes, f => intrebari.Add("modificat")));

            // Only "modificat" means closing the untouched window asked nothing.
            Assert.Equal(new[] { "modificat" }, intrebari);
        }

        /// <summary>Units, teens, tens, hundreds, thousands, millions, "de" and the cents.</summary>
        [Theory]
        [InlineData(0, true, "lei", "zero lei")]
        [InlineData(7, true, "lei", "sapte lei")]
        [InlineData(11, true, "lei", "unsprezece lei")]
        [InlineData(19, true, "lei", "nouasprezece lei")]
        [InlineData(20, true, "lei", "douazeci de lei")]
        [InlineData(21, true, "lei", "douazeci si unu de lei")]
        [InlineData(100, true, "lei", "o suta de lei")]
        [InlineData(101, true, "lei", "o suta unu lei")]
        [InlineData(219, true, "lei", "doua sute nouasprezece lei")]
        [InlineData(1001, true, "lei", "o mie unu lei")]
        [InlineData(2000, true, "lei", "doua mii de lei")]
        [InlineData(12000, true, "lei", "douasprezece mii de lei")]
        [InlineData(22000, true, "lei", "douazeci si doua de mii de lei")]
        [InlineData(1000000, true, "lei", "un milion de lei")]
        [InlineData(2000005, true, "lei", "doua milioane cinci lei")]
        [InlineData(1234.56, true, "lei", "o mie doua sute treizeci si patru de lei si 56/100")]
        [InlineData(0.05, true, "lei", "zero lei si 05/100")]
        [InlineData(2000000, true, "", "doua milioane")]
        [InlineData(0.5, true, "", "zero si 50/100")]
        [InlineData(5.25, false, "lei", "cinci lei")]
        public void NumberToStringRO_Rules(double suma, bool cuZecimale, string moneda, string asteptat)
        {
            // InlineData cannot hold decimals, so the amount passes as a double and is cast. The
            // cases show the rules. "de" comes before the unit when the last two digits are 00 or
            // 20 and above (20, 2000, 1234) and not for 01–19 (101, 219, 2000005). Cents are
            // written as two digits over 100, so 0.05 gives "05/100". An empty currency drops both
            // the unit word and its "de". False drops the cents.
            Assert.Equal(asteptat, NumberToStringRO.Convert((decimal)suma, cuZecimale, moneda));
        }

        [Fact]
        public void TextTemplateControl_Value()
        {
            // The control has one box per character, 24 in all. Trailing spaces in the value are
            // trimmed, and the space at index 4 reads back as an empty box.
            var iban = new IbanTemplateControl();
            int schimbari = 0;
            iban.ValueChanged += delegate { schimbari++; };

            iban.Value = "RO49 AAAA   ";

            Assert.Equal(24, iban.Controls.Count);
            Assert.Equal("RO49 AAAA", iban.Value);
            Assert.Equal("", iban.Controls[4].Text);
            Assert.Equal(1, schimbari);
            iban.Controls[23].Text = "Z";
            // The value is padded to full length: 9 characters, 14 spaces and "Z" make 24. Typing
            // into one box raises ValueChanged once more.
            Assert.Equal("RO49 AAAA" + new string(' ', 14) + "Z", iban.Value);
            Assert.Equal(2, schimbari);

            // With 13 digits the value is right-aligned with a decimal comma and two places:
            // "1234,50" is 7 characters, so 6 spaces lead. Negative amounts round-trip through
            // ValueDecimal.
            var suma = new NumericTemplateControl { ValueDecimal = 1234.5m };
            Assert.Equal(13, suma.NumDigits);
            Assert.Equal("      1234,50", suma.Value);
            Assert.Equal(1234.5m, suma.ValueDecimal);
            suma.ValueDecimal = -12.5m;
            Assert.Equal(-12.5m, suma.ValueDecimal);

            // Setting Text once must raise TextChanged exactly once.
            var linie = new UserControlTextBox();
            int schimbariText = 0;
            linie.TextChanged += delegate { schimbariText++; };
            linie.Text = "Popescu";
            Assert.Equal(1, schimbariText);
        }
    }
}
