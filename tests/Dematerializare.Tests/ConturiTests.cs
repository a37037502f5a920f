/*
 * Tests the list and edit forms for payer and beneficiary accounts, and the validation rules
 * behind them. Each test starts from a fresh store and seeds rows with Seed or through the forms.
 * It reaches controls by field name through reflection, answers modal windows through Modal, and
 * checks what Isolated.LoadConturi returns afterwards. The theories at the end call Validations
 * directly for CNP, CIF and IBAN checks and for the character classes of CheckText.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Pelnero.Dematerializare.Code;
using Pelnero.Dematerializare.Forms;
using Pelnero.Dematerializare.Storage;
using Xunit;
using static Pelnero.Dematerializare.Storage.DataSetCont;

namespace Pelnero.Dematerializare.Tests
{
    public class ConturiTests
    {
        /// <summary>
        /// Both values pass every check the edit form applies; the rejection cases change one part
        /// of them at a time.
        /// </summary>
        const string CNP = "1800101123450", IBAN = "RO38BRDE445SV12345678901";

        static T Get<T>(object o, string field)
        {
            // GetField returns null for an unknown name, and the call then throws a
            // NullReferenceException instead of failing on an assertion.
            return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        static void Set(Form f, string textBox, string text) { Get<TextBox>(f, textBox).Text = text; }

        static void Click(Form f, string button) { Get<Button>(f, button).PerformClick(); }

        /// <summary>Fills the edit form with a valid resident payer.</summary>
        static void Platitor(Form f)
        {
            // All four fields get valid values, so a test can break a single one and see one
            // rejection.
            Get<CheckBox>(f, "checkBoxPlatitor").Checked = true;
            Set(f, "textBoxEditorDenumire", "Popescu Ion");
            Set(f, "textBoxEditorCUI", CNP);
            Set(f, "textBoxEditorIBAN", IBAN);
            Set(f, "textBoxEditorPersonalizare", "Popescu-RON");
        }

        static void Seed(params string[] personalizari)
        {
            var ds = new DataSetCont();
            for (int i = 0; i < personalizari.Length; i++)
            {
                // Each seeded row is a beneficiary whose IBAN ends in its index; index 0 gives
                // DE89370400440532013000, the value EditareRefuza uses for its IBAN clash.
                // Rezident is DBNull, as on a stored beneficiary.
                ds.Cont.AddContRow(personalizari[i], "Firma " + i, "Beneficiar", "", "DE8937040044053201300" + i,
                    0, "", "", "", "", "", "", "", "", "", "", "", "", 0)["Rezident"] = DBNull.Value;
            }
            Isolated.SaveConturi(ds);
        }

        static ContRow[] Stored()
        {
            // Reads the store again on each call, so assertions see what was saved rather than
            // what a form holds.
            return Isolated.LoadConturi().Cont.Rows.Cast<ContRow>().ToArray();
        }

        /// <summary>Shows the list and runs one of its buttons, the edit form being answered.</summary>
        static void ListButton(int selected, string button, params Func<Form, bool>[] answers)
        {
            using (var list = new FormBeneficiariPlatitoriList())
            {
                list.Show();
                var grid = Get<DataGridView>(list, "dataGridViewConturi");
                // A negative index leaves the grid's own current cell, for buttons such as Adauga
                // that need no selection.
                if (selected >= 0)
                {
                    grid.CurrentCell = grid.Rows[selected].Cells[0];
                }
                Modal.Run(() => Click(list, button), answers);
                // After add, edit or delete, the grid must show exactly as many rows as the store
                // holds.
                Assert.Equal(Stored().Length, grid.Rows.Count);
            }
        }

        [Fact]
        public void AdaugaPlatitorRezident()
        {
            TestStore.Fresh();
            ListButton(-1, "buttonAdauga", f => { Platitor(f); Click(f, "buttonSave"); return true; });
            ContRow row = Stored().Single();
            // A resident payer is stored with Tip Platitor and Rezident 1, along with the typed
            // CNP, IBAN and personalizare.
            Assert.Equal(new object[] { "Popescu-RON", "Platitor", CNP, IBAN, 1 }, new object[] { row.PersonalizareCont, row.Tip, row.CUICNP, row.IBAN, row["Rezident"] });
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AdaugaBeneficiar(bool dpe)
        {
            TestStore.Fresh();
            ListButton(-1, "buttonAdauga", f =>
            {
                Get<CheckBox>(f, "checkBoxBeneficiar").Checked = true;
                Get<CheckBox>(f, "checkBoxDPE").Checked = dpe;
                Set(f, "textBoxEditorDenumire", "Muller GmbH");
                Set(f, "textBoxEditorIBAN", "DE89370400440532013000");
                Set(f, "textBoxEditorPersonalizare", "Muller");
                foreach (string t in new[] { "BeneficiarAdresa", "BeneficiarTara", "BeneficiarBancaDenumire", "BeneficiarBancaAdresa", "BeneficiarBancaTara" })
                {
                    Set(f, "textBox" + t, "Berlin");
                }
                // The address is overwritten with slash, comma and brackets, characters the
                // address rule must accept.
                Set(f, "textBoxBeneficiarAdresa", "Str. Haupt 1/A, (Mitte)");
                Click(f, "buttonSave");
                return true;
            });
            ContRow row = Stored().Single();
            Assert.Equal("Beneficiar", row.Tip);
            Assert.Equal(DBNull.Value, row["Rezident"]);
            // Address and bank fields are kept only for a DPE beneficiary; without DPE they are
            // stored empty although they were filled.
            Assert.Equal(dpe ? "Str. Haupt 1/A, (Mitte)" : "", row.BeneficiarAdresa);
            Assert.Equal(dpe ? "Berlin" : "", row.BeneficiarBancaTara);
        }

        [Fact]
        public void ModificaCont()
        {
            TestStore.Fresh();
            Seed("B", "A", "C");
            // The grid is ordered: row 1 is "B", stored first. Its own IBAN and personalizare do
            // not count as clashes.
            ListButton(1, "buttonModifica", f =>
            {
                // Confirms the edit form opened on the selected row.
                Assert.Equal("B", Get<TextBox>(f, "textBoxEditorPersonalizare").Text);
                Set(f, "textBoxEditorDenumire", "Nou");
                Click(f, "buttonSave");
                return true;
            });
            // The stored order is now A, B, C rather than the seeded B, A, C, so Stored()[1] is
            // the edited B.
            Assert.Equal(new[] { "A", "B", "C" }, Stored().Select(r => r.PersonalizareCont));
            Assert.Equal("Nou", Stored()[1].Denumire);
        }

        [Fact]
        public void StergeCont()
        {
            TestStore.Fresh();
            Seed("A", "B");
            // No leaves both rows. The second run answers Yes and checks that the question names
            // 'B', the selected row.
            ListButton(1, "buttonSterge", Modal.Answer(DialogResult.No));
            Assert.Equal(2, Stored().Length);
            ListButton(1, "buttonSterge", Modal.Answer(DialogResult.Yes, q => Assert.Contains("'B'", ((QuestionMessageBox)q).Question)));
            Assert.Equal("A", Stored().Single().PersonalizareCont);
        }

        [Theory]
        [InlineData("textBoxEditorDenumire", " ", "Completati denumirea!")]
        [InlineData("textBoxEditorCUI", "1800101123451", "CUI/CNP incorect!")]
        [InlineData("textBoxEditorIBAN", "RO38BRDE445SV1234567890", "Codul IBAN trebuie sa aiba 24 caractere!")]
        [InlineData("textBoxEditorIBAN", "DE38BRDE445SV12345678901", "Codul IBAN trebuie sa inceapa cu prefixul RO!")]
        [InlineData("textBoxEditorIBAN", "RO19RNCB0082044617480001", "Contul trebuie sa fie deschis la BRD!")]
        [InlineData("textBoxEditorIBAN", "RO39BRDE445SV12345678901", "Codul IBAN este incorect!")]
        [InlineData("textBoxEditorIBAN", "DE89370400440532013000", "Codul IBAN apartine unui beneficiar sau platitor existent!")]
        [InlineData("textBoxEditorPersonalizare", "a", "Exista deja un beneficiar sau platitor cu aceasta personalizare de cont!")]
        public void EditareRefuza(string field, string value, string message)
        {
            TestStore.Fresh();
            Seed("A");
            // The form is built directly on a new detached row, with no list behind it.
            using (var f = new FormBeneficiariPlatitoriEdit(null, new DataSetCont().Cont.NewContRow()))
            {
                f.Show();
                Platitor(f);
                // The stored IBAN is foreign, so only a beneficiary may hold it.
                Get<CheckBox>(f, "checkBoxBeneficiar").Checked = value.StartsWith("DE89");
                // Set after Platitor, the field under test replaces one valid value. Personalizare
                // "a" clashes with the seeded "A", so that comparison ignores case.
                Set(f, field, value);
                Click(f, "buttonSave");
                // A refused save keeps the form visible and puts the message on the field through
                // the ErrorProvider held by its ValidateFormUtils.
                Assert.True(f.Visible);
                var errors = Get<ErrorProvider>(Get<ValidateFormUtils>(f, "validateFormUtils"), "errorProvider");
                Assert.Equal(message, errors.GetError(Get<Control>(f, field)));
                // Only the seeded row exists, so nothing was saved.
                Assert.Single(Stored());
            }
        }

        [Fact]
        public void InchidereCuModificariIntreaba()
        {
            TestStore.Fresh();
            using (var f = new FormBeneficiariPlatitoriEdit(null, new DataSetCont().Cont.NewContRow()))
            {
                // Builds an answer that checks the close question's text and replies with r.
                Func<Form, bool> intrebare(DialogResult r) => Modal.Answer(r, q => Assert.Equal("Doriti sa inchideti fara a salva modificarile?", ((QuestionMessageBox)q).Question));
                // Answers are used in order: fill and close the edit form, answer No, then Yes.
                // Each close is posted with BeginInvoke, so it runs from the message loop after
                // the answer returns.
                Modal.Run(() => f.ShowDialog(),
                    e => { Platitor(e); e.BeginInvoke(new Action(e.Close)); return true; },
                    // No keeps the form open; closing it again (once the question is gone) asks again.
                    q => { q.Disposed += delegate { f.BeginInvoke(new Action(f.Close)); }; return intrebare(DialogResult.No)(q); },
                    intrebare(DialogResult.Yes));
                // Yes closes without saving, so the store stays empty.
                Assert.Empty(Stored());
            }
        }

        [Fact]
        public void PlatitorNouDinDocumentSeSalveaza()
        {
            TestStore.Fresh();
            Seed("A");
            // As DocumentHandler builds it from a finalized document, then FormDocumentHost shows it.
            ContRow nou = FormBeneficiariPlatitoriEdit.NewContRow;
            nou.Denumire = "Popescu Ion";
            nou.Tip = "Platitor";
            nou.IBAN = IBAN;
            nou["Rezident"] = 1;
            nou.CUICNP = CNP;
            using (var f = new FormBeneficiariPlatitoriEdit(FormBeneficiariPlatitoriEdit.EDIT_FROM_OUTSIDE_INDEX, nou))
            {
                f.IsModified = true;
                // ShowDialog must return OK once Save succeeds; only the personalizare is still
                // missing from the prepared row.
                Modal.Run(() => Assert.Equal(DialogResult.OK, f.ShowDialog()), e =>
                {
                    Set(e, "textBoxEditorPersonalizare", "Popescu");
                    Click(e, "buttonSave");
                    return true;
                });
            }
            // The new payer is stored after the seeded A and keeps the IBAN from the document.
            Assert.Equal(new[] { "A", "Popescu" }, Stored().Select(r => r.PersonalizareCont));
            Assert.Equal(IBAN, Stored()[1].IBAN);
        }

        [Theory]
        [InlineData("1800101123450", true)]
        [InlineData("2961229400125", true)]
        [InlineData("1291417776311", true)]   // control 10 counts as 1
        [InlineData("1291417776310", false)]
        [InlineData("1800101123451", false)]
        [InlineData("180010112345", false)]
        [InlineData("18001011234500", false)]
        [InlineData("180010112345A", false)]
        public void RegulaCNP(string cnp, bool valid)
        {
            // A CNP needs exactly 13 digits: 12, 14, or a letter fail. The last digit must match
            // the check; changing only 0 to 1 fails.
            Assert.Equal(valid, Validations.ValidateCNP(cnp));
        }

        [Theory]
        [InlineData("18547290", true)]
        [InlineData("19", true)]
        [InlineData("1234567897", true)]
        [InlineData("83449780", true)]        // control 10 counts as 0
        [InlineData("18547291", false)]
        [InlineData("1", false)]
        [InlineData("12345678975", false)]
        [InlineData("1854729A", false)]
        public void RegulaCIF(string cif, bool valid)
        {
            // From the cases, two to ten digits pass, while one or eleven digits, a letter, or a
            // changed last digit fail.
            Assert.Equal(valid, Validations.ValidateCIF(cif));
        }

        [Theory]
        [InlineData("RO38BRDE445SV12345678901", true)]
        [InlineData("DE89370400440532013000", true)]
        [InlineData("GB29NWBK60161331926819", true)]
        [InlineData("GB28NWBK60161331926819", false)]
        [InlineData("ro38brde445sv12345678901", false)]
        [InlineData("RO38 BRDE445SV1234567890", false)]
        [InlineData("NO9386011117", false)]     // shorter than 15
        [InlineData("RO38BRDE445SV12345678901234567890A", false)]
        public void RegulaIBAN(string iban, bool valid)
        {
            // An IBAN must be upper case, unspaced and checksum-valid: GB29 passes where GB28
            // fails, and the 12-character and over-long cases fail.
            Assert.Equal(valid, Validations.ValidateIBAN(iban));
        }

        [Theory]
        [InlineData("0123456789", ValidateType.Numeric, true)]
        [InlineData("12 3", ValidateType.Numeric, false)]
        [InlineData("Ana are mere", ValidateType.EnglishLettersSpace, true)]
        [InlineData("Ana1", ValidateType.EnglishLettersSpace, false)]
        [InlineData("Strada 1 Mai", ValidateType.EnglishLettersDigitsSpace, true)]
        [InlineData("Str. 1 Mai", ValidateType.EnglishLettersDigitsSpace, false)]
        [InlineData("Şoseaua", ValidateType.EnglishLettersDigitsSpace, false)]
        [InlineData("Str. 1/A-B? (c): d, 'e' +", ValidateType.EnglishLettersDigitsSpacePlus, true)]
        [InlineData("a@b", ValidateType.EnglishLettersDigitsSpacePlus, false)]
        [InlineData("", ValidateType.Numeric, true)]
        public void RegulaCheckText(string text, ValidateType type, bool valid)
        {
            // Numeric takes digits only. EnglishLettersSpace adds letters and space. The Digits
            // variant rejects dot and Ş. Plus also allows . / - ? ( ) : , ' + but not @. Empty
            // Numeric text passes.
            Assert.Equal(valid, Validations.CheckText(text, type));
        }
    }
}
