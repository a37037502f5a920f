/*
 * Covers the store and the forms built on it. The areas are the master PID record, the password
 * forms, signed template import, document and account storage, backup and restore, the autosave
 * slot, the logs, and the installer's setting. The form tests chain steps through Modal.Run. On
 * remembers the dialog and queues an action on it. Each Box answers the message box that action
 * raised, checks its text, then queues the next action on the same dialog. If a message does not
 * match, Box cancels the dialog so the form loop ends before the assertion fails. Sign and TestKey
 * build enveloped XML signatures for the template import tests.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Windows.Forms;
using System.Xml;
using Pelnero.Dematerializare.Code;
using Pelnero.Dematerializare.Forms;
using Pelnero.Dematerializare.Storage;
using Xunit;

namespace Pelnero.Dematerializare.Tests
{
    public class StorageTests
    {
        /// <summary>
        /// The key LoadPassword reports when no password is set, as the removal and backup tests
        /// show.
        /// </summary>
        private const string NoPassword = "!@#?SADA@!@#!?SS";

        /// <summary>
        /// Set by On and used by Box, so that after a message box closes the next step acts on the
        /// dialog that raised it.
        /// </summary>
        private Form dialog;

        /// <summary>
        /// Only non-public instance fields are searched; an unknown name yields a
        /// NullReferenceException.
        /// </summary>
        private static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>Fills "textBox=value" fields, then clicks the button.</summary>
        private static Action<Form> Type(string button, params string[] fields)
        {
            return f =>
            {
                foreach (string field in fields)
                {
                    Get<Control>(f, field.Substring(0, field.IndexOf('='))).Text = field.Substring(field.IndexOf('=') + 1);
                }
                Get<Button>(f, button).PerformClick();
            };
        }

        /// <summary>Acts on a dialog once the modal loop has control again.</summary>
        private Func<Form, bool> On(Action<Form> act)
        {
            // BeginInvoke runs the action after this callback returns, so a click that opens
            // another window does not nest inside it.
            return f =>
            {
                dialog = f;
                f.BeginInvoke(act, f);
                return true;
            };
        }

        /// <summary>Answers a MessageBox (or Yes to a question) showing message, then acts on the dialog.</summary>
        private Func<Form, bool> Box(string message, Action<Form> then = null)
        {
            return box =>
            {
                var question = box as QuestionMessageBox;
                // The answer is set before checking the text, so the box closes either way.
                box.DialogResult = question != null ? DialogResult.Yes : DialogResult.OK;
                if (!(question != null ? question.Question : Modal.Message(box)).Contains(message))
                {
                    // Cancelling the dialog ends its modal loop, so the failing assertion below
                    // reports the text instead of leaving the form open.
                    dialog.DialogResult = DialogResult.Cancel;
                    Assert.Contains(message, question != null ? question.Question : Modal.Message(box));
                }
                if (then != null)
                {
                    dialog.BeginInvoke(then, dialog);
                }
                return true;
            };
        }

        /// <summary>
        /// The empty reference URI signs the whole document, and the enveloped transform leaves out
        /// the signature appended to the root. PreserveWhitespace keeps the signed text identical
        /// to what is written out.
        /// </summary>
        internal static string Sign(string xml, string keyXml)
        {
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(xml);
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(keyXml);
                var signed = new SignedXml(doc) { SigningKey = rsa };
                var reference = new Reference(string.Empty);
                reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
                signed.AddReference(reference);
                signed.ComputeSignature();
                doc.DocumentElement.AppendChild(doc.ImportNode(signed.GetXml(), true));
            }
            return doc.OuterXml;
        }

        /// <summary>
        /// CallerFilePath supplies this source file's path at compile time, so the key is read from
        /// the Data folder beside it; text before the RSAKeyValue element is cut off.
        /// </summary>
        internal static string TestKey([CallerFilePath] string source = null)
        {
            string text = File.ReadAllText(Path.Combine(Path.GetDirectoryName(source), "Data", "PrivateKey0.xml"));
            return text.Substring(text.IndexOf("<RSAKeyValue>"));
        }

        /// <summary>
        /// Builds a document holding only the header fields the store reads: ID, template, type and
        /// state.
        /// </summary>
        private static XmlDocument Doc(string id, string stare)
        {
            var doc = new XmlDocument();
            doc.LoadXml(string.Format("<Document><DocumentData><Header><IDDocument>{0}</IDDocument><TemplateID>T</TemplateID><TipDoc>OP</TipDoc><StareDocument>{1}</StareDocument></Header></DocumentData></Document>", id, stare));
            return doc;
        }

        [Fact]
        public void StartLiveMasterPidMakesAClientAndAStaleOneCountsAsNone()
        {
            TestStore.Fresh();
            // The first call records this process's ID, and the second returns false because that
            // recorded process is still alive.
            Assert.True(SingleInstance.IsFirstInstance());
            Assert.Equal(Process.GetCurrentProcess().Id, Isolated.ReadMasterPID());
            Assert.False(SingleInstance.IsFirstInstance());

            // "true" exits at once, so its recorded ID belongs to no live process and the next
            // call counts as first again.
            using (Process gone = Process.Start(new ProcessStartInfo("true") { UseShellExecute = false }))
            {
                gone.WaitForExit();
                Isolated.WriteMasterPID(gone.Id);
            }
            Assert.True(SingleInstance.IsFirstInstance());
            Assert.Equal(Process.GetCurrentProcess().Id, Isolated.ReadMasterPID());
        }

        [Fact]
        public void PasswordSetInSetareParolaIsAskedByLogin()
        {
            TestStore.Fresh();
            using (var form = new FormSchimbareParola())
            {
                // The steps are mismatched passwords, then an empty question, then an answer equal
                // to the password, and finally a valid set; each error message leads to the next
                // attempt.
                Modal.Run(() => form.ShowDialog(),
                    On(Type("buttonOK", "textBoxEditorParola1=abc", "textBoxEditorParola2=abd", "textBoxEditorRaspuns=verde")),
                    Box("nu sunt identice", Type("buttonOK", "textBoxEditorParola1=abc", "textBoxEditorParola2=abc", "textBoxEditorIntrebare=")),
                    Box("Completati intrebarea", Type("buttonOK", "textBoxEditorIntrebare=Culoarea?", "textBoxEditorRaspuns=abc")),
                    Box("nu poate fi identic", Type("buttonOK", "textBoxEditorRaspuns=verde")),
                    Box("setata cu succes"));
            }
            using (var login = new FormLogin())
            {
                // Login rejects an empty password and then a wrong one, and returns OK only for
                // "abc", the password just set.
                Modal.Run(() => Assert.Equal(DialogResult.OK, login.ShowDialog()),
                    On(Type("buttonOK")),
                    Box("Introduceti parola!", Type("buttonOK", "textBoxEditorPassword=xyz")),
                    Box("gresita", Type("buttonOK", "textBoxEditorPassword=abc")));
            }
        }

        [Fact]
        public void ForgottenPasswordIsResetByTheAnswerAndRenuntareDropsIt()
        {
            TestStore.Fresh();
            Isolated.ChangePassword(new Password { Key = "abc", SecretQuestion = "Culoarea?", SecretAnswer = "verde" });
            string question = null;
            using (var login = new FormLogin())
            {
                // A wrong answer is refused first; the right answer lets the user set "xyz" as the
                // new password.
                Modal.Run(() => Assert.Equal(DialogResult.OK, login.ShowDialog()),
                    On(f => f.GetType().GetMethod("linkLabelParolaUitata_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, null })),
                    On(f =>
                    {
                        question = Get<Label>(f, "labelIntrebare").Text;
                        Type("buttonOK", "textBoxEditorRaspuns=rosu")(f);
                    }),
                    Box("gresit", Type("buttonOK", "textBoxEditorRaspuns=verde", "textBoxEditorParola1=xyz", "textBoxEditorParola2=xyz")),
                    Box("schimbata cu succes"));
            }
            Assert.Equal("Culoarea?", question);
            Assert.Equal("xyz", Isolated.LoadPassword().Key);

            using (var form = new FormSchimbareParola())
            {
                // Removal asks a question, answered Yes, then confirms. The stored key falls back
                // to the no-password value.
                Modal.Run(() => form.ShowDialog(), On(Type("buttonDeleteParola")), Box("renuntati la parola"), Box("S-a renuntat"));
            }
            Assert.Equal(NoPassword, Isolated.LoadPassword().Key);
        }

        [Theory]
        [InlineData("valid", "importat cu succes")]
        [InlineData("altered", "nu a putut fi validat")]
        [InlineData("unsigned", "nu a putut fi validat")]
        [InlineData("unknownKey", "nu a putut fi validat")]
        [InlineData("incomplete", "nu a putut fi validat")]
        [InlineData("notXml", "nu a putut fi validat")]
        [InlineData("missing", "nu exista")]
        public void TemplateImportAcceptsOnlyASignatureOfAShippedKey(string kind, string message)
        {
            string dir = TestStore.Fresh();
            Template shipped = Isolated.ListTemplates().Find(t => t.TipDoc == "OP");
            // The ID is the one the store already lists for OP, so a valid import replaces that
            // template. "incomplete" leaves out the Cod element.
            string template = string.Format("<Template><TemplateID>{0}</TemplateID><TipDoc>OP</TipDoc><DisplayName>Importat</DisplayName><Versiune>test</Versiune>{1}</Template>",
                shipped.TemplateID, kind == "incomplete" ? string.Empty : "<Cod><![CDATA[class X {}]]></Cod>");
            string content;
            using (var foreign = new RSACryptoServiceProvider(1024))
            {
                // "altered" edits the text after signing, so the signed digest no longer matches.
                // "unknownKey" signs with a freshly generated 1024-bit key.
                content = kind == "unsigned" ? template
                    : kind == "notXml" ? "nu este un template"
                    : kind == "altered" ? Sign(template, TestKey()).Replace("Importat", "Modificat")
                    : Sign(template, kind == "unknownKey" ? foreign.ToXmlString(true) : TestKey());
            }
            string path = Path.Combine(dir, "test.demat");
            if (kind != "missing")
            {
                File.WriteAllText(path, content);
            }

            SingleInstance.MainForm = null;
            Modal.Run(() => SingleInstance.HandleOpenFile(path), Modal.Answer(DialogResult.OK, box => Assert.Contains(message, Modal.Message(box))));

            var ops = Isolated.ListTemplates().FindAll(t => t.TemplateID == shipped.TemplateID);
            // Exactly one template with that ID remains either way; its version becomes "test"
            // only for a valid import.
            Assert.Equal(kind == "valid" ? "test" : shipped.TemplateVersion, ops.Single().TemplateVersion);
        }

        [Fact]
        public void DocumentWithTheSameIDDocumentIsReplaced()
        {
            TestStore.Fresh();
            // Adding "a" again replaces it in its first place, so the list stays a, b rather than
            // b, a.
            Isolated.AddDocument(Doc("a", "Nefinalizat"));
            Isolated.AddDocument(Doc("b", "Nefinalizat"));
            Isolated.AddDocument(Doc("a", "Finalizat"));

            Assert.Equal(new[] { "a", "b" }, Isolated.ListDocuments().Select(d => d.IDDocument));
            Assert.Equal("Finalizat", Isolated.FindDocument("a").StareDocument);
            Assert.Null(Isolated.FindDocument("c"));
        }

        [Fact]
        public void ConturiOrderedByPersonalizareKeepTheStoredRuntimeIndex()
        {
            // Each row is added with runtime index 99, yet loading gives 0, 1, 2 in insertion
            // order.
            TestStore.Fresh();
            var conturi = new DataSetCont();
            foreach (string name in new[] { "Zeta", "Alfa", "Mu" })
            {
                conturi.Cont.AddContRow(name, name, "Platitor", "1", "RO" + name, 1, "", "", "", "", "", "", "", "", "", "", "", "", 99);
            }
            Isolated.SaveConturi(conturi);

            Assert.Equal(new[] { 0, 1, 2 }, Isolated.LoadConturi().Cont.Rows.Cast<DataSetCont.ContRow>().Select(r => r.RuntimeIndex));
            var ordered = Isolated.LoadConturiOrdered().Cont.Rows.Cast<DataSetCont.ContRow>().ToList();
            Assert.Equal(new[] { "Alfa", "Mu", "Zeta" }, ordered.Select(r => r.PersonalizareCont));
            // Sorting by PersonalizareCont gives Alfa, Mu, Zeta, and each row keeps its stored
            // index: 1, 2, 0.
            Assert.Equal(new[] { 1, 2, 0 }, ordered.Select(r => r.RuntimeIndex));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void BackupRestoresAccountsAndDocumentsAndThePasswordOnlyWhenIncluded(bool includePassword)
        {
            string dir = TestStore.Fresh();
            var conturi = new DataSetCont();
            conturi.Cont.AddContRow("P", "P", "Platitor", "1", "RO1", 1, "", "", "", "", "", "", "", "", "", "", "", "", 0);
            Isolated.SaveConturi(conturi);
            Isolated.AddDocument(Doc("a", "Finalizat"));
            Isolated.ChangePassword(new Password { Key = "abc" });
            string file = Path.Combine(dir, "export.bakdemat");
            // The restore goes into a new fresh store, so accounts, the document and the password
            // can only come from the file.
            Isolated.BackupToFile(file, includePassword);

            TestStore.Fresh();
            Assert.True(Isolated.RestoreFromFile(file));
            Assert.Equal("P", ((DataSetCont.ContRow)Isolated.LoadConturi().Cont.Rows[0]).PersonalizareCont);
            Assert.Equal("Finalizat", Isolated.FindDocument("a").StareDocument);
            Assert.Equal(includePassword ? "abc" : NoPassword, Isolated.LoadPassword().Key);
        }

        [Fact]
        public void RestoreRefusesAnUnknownVersionAndAFileThatIsNoBackup()
        {
            string dir = TestStore.Fresh();
            string file = Path.Combine(dir, "export.bakdemat");
            Isolated.BackupToFile(file, false);
            // A backup whose Versiune attribute is changed to "2" must raise
            // NotImplementedException, and a file with a different root must fail with some
            // exception.
            File.WriteAllText(file, File.ReadAllText(file).Replace("Versiune=\"1\"", "Versiune=\"2\""));
            Assert.Throws<NotImplementedException>(() => Isolated.RestoreFromFile(file));

            File.WriteAllText(file, "<Templates />");
            Assert.ThrowsAny<Exception>(() => Isolated.RestoreFromFile(file));
        }

        [Fact]
        public void CurrentDocumentRoundTripsAndNullDeletesIt()
        {
            TestStore.Fresh();
            // An empty slot loads as null, and saving null removes whatever was there.
            Assert.Null(Isolated.LoadCurrentDocument());
            Isolated.SaveCurrentDocument(Doc("a", "Nefinalizat"));
            Assert.Equal("a", new Document(Isolated.LoadCurrentDocument().SelectSingleNode("Document")).IDDocument);
            Isolated.SaveCurrentDocument(null);
            Assert.Null(Isolated.LoadCurrentDocument());
        }

        [Fact]
        public void LogsAppendAndNeverThrowEvenWhenTheStoreCannotBeWritten()
        {
            string dir = TestStore.Fresh();
            Isolated.SaveException(new InvalidOperationException("prima"));
            Isolated.SaveException(new InvalidOperationException("a doua"));
            Isolated.SaveInfo("am deschis manualul");
            string log = File.ReadAllText(Directory.GetFiles(dir, "Exceptii.log", SearchOption.AllDirectories).Single());
            Assert.True(log.IndexOf("prima") < log.IndexOf("a doua"));
            Assert.Contains("am deschis manualul", File.ReadAllText(Directory.GetFiles(dir, "Info.log", SearchOption.AllDirectories).Single()));

            // A plain file used as a parent folder makes the store path impossible to create; both
            // log calls must still return without throwing.
            string blocker = Path.Combine(dir, "fisier");
            File.WriteAllText(blocker, string.Empty);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(blocker, "store"));
            Isolated.SaveException(new InvalidOperationException("fara store"));
            Isolated.SaveInfo("fara store");
        }

        /// <summary>
        /// With "UseLocalStore=" passed, the setting is written as "0" and the compiled-template
        /// cache stays. With no parameter it is "1" and the cache is cleared.
        /// </summary>
        [Theory]
        [InlineData("UseLocalStore=", "0", false)]
        [InlineData(null, "1", true)]
        public void SetupWritesUseLocalStoreAndClearsTheCacheOfTheStoreItPicks(string parameter, string value, bool cacheCleared)
        {
            TestStore.Fresh();
            Isolated.SaveCompiledTemplate("T_1.dll", new byte[] { 1 });
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dematerializare.exe");
            string config = File.ReadAllText(exe + ".config");
            try
            {
                using (var installer = new Installer())
                {
                    // assemblypath tells the installer which executable's config file to rewrite.
                    installer.Context = new InstallContext(null, parameter == null ? new string[0] : new[] { parameter });
                    installer.Context.Parameters["assemblypath"] = exe;
                    IDictionary state = new Hashtable();
                    installer.Install(state);
                    installer.Commit(state);
                }
                var written = new XmlDocument();
                written.Load(exe + ".config");
                Assert.Equal(value, written.SelectSingleNode("//setting[@name='UseLocalStore']/value").InnerText);
                Assert.Equal(cacheCleared, Isolated.LoadCompiledTemplate("T_1.dll") == null);
            }
            finally
            {
                // The config is restored afterwards because the installer rewrote the file the
                // test run itself uses.
                File.WriteAllText(exe + ".config", config);
            }
        }
    }
}
