/*
 * Keeps the program's data as files in an isolated storage store. The files hold templates, saved
 * documents, accounts, the password, an autosaved document, a process id and two logs; compiled
 * template assemblies go in a subfolder. Every file operation opens the store anew through
 * GetStore and runs under one static lock, which serializes store access within the process. The
 * lock is re-entrant, so AddTemplate, AddDocument and SaveCompiledTemplate can hold it across a
 * whole read-modify-write while the helpers they call take it again. XML files are read whole,
 * changed in memory and rewritten with FileMode.Create; a missing file reads as null or as an
 * empty resource document.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.IsolatedStorage;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Xml.Serialization;

using Pelnero.Dematerializare.Resources;

namespace Pelnero.Dematerializare.Storage
{
    /// <summary>
    /// All program data, kept in the isolated store of the assembly: the user's store when
    /// Settings.UseLocalStore is true, the machine's store otherwise.
    /// </summary>
    public static class Isolated
    {
        /// <summary>
        /// File names are relative to the store's root; renaming one leaves existing data under the
        /// old name unread.
        /// </summary>
        private const string FileTemplates = "Templates.xml";
        private const string FileDocuments = "Documents.xml";
        private const string FileConturi = "Conturi.xml";
        private const string FilePassword = "Password.xml";
        private const string FileCurrentDocument = "CurrentDocument.xml";
        private const string FileMasterPID = "MasterPID.txt";
        private const string FileExceptii = "Exceptii.log";
        private const string FileInfo = "Info.log";
        /// <summary>
        /// Subfolder for compiled template bytes, addressed as "TemplatesStorage/name".
        /// </summary>
        private const string FolderTemplatesStorage = "TemplatesStorage";

        // The key the password forms write when the user has no password.
        public const string NoPasswordKey = "!@#?SADA@!@#!?SS";

        /// <summary>
        /// Root element name and Versiune attribute of a .bakdemat; RestoreFromFile refuses any
        /// file whose root or version differs from these.
        /// </summary>
        private const string BackupRoot = "BackupDematerializare";
        private const string BackupVersion = "1";

        /// <summary>
        /// Single process-wide lock for every store access; because C# lock is re-entrant, nested
        /// helper calls from inside a locked block do not deadlock.
        /// </summary>
        private static readonly object storeLock = new object();

        #region Store access

        /// <summary>
        /// The choice is made on every call: UseLocalStore true gives the current user's store,
        /// false the machine-wide store, both scoped to this assembly. Each caller disposes the
        /// store it gets.
        /// </summary>
        private static IsolatedStorageFile GetStore()
        {
            return Properties.Settings.Default.UseLocalStore
                ? IsolatedStorageFile.GetUserStoreForAssembly()
                : IsolatedStorageFile.GetMachineStoreForAssembly();
        }

        /// <summary>
        /// The file's bytes, or null when the store has no such file.
        /// </summary>
        private static byte[] ReadBytes(string fileName)
        {
            // The existence check and the read run under the same lock, so another in-process
            // writer cannot delete the file between them.
            lock (storeLock)
            {
                using (IsolatedStorageFile store = GetStore())
                {
                    if (!store.FileExists(fileName))
                    {
                        return null;
                    }
                    using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(fileName, FileMode.Open, FileAccess.Read, store))
                    using (MemoryStream ms = new MemoryStream())
                    {
                        // The whole file is copied into memory; callers get the complete content
                        // or null, never a stream.
                        stream.CopyTo(ms);
                        return ms.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// mode decides the effect: FileMode.Create replaces the file's content, FileMode.Append
        /// adds to its end and creates it if absent. content must not be null, since its Length is
        /// read.
        /// </summary>
        private static void WriteBytes(string fileName, byte[] content, FileMode mode)
        {
            lock (storeLock)
            {
                using (IsolatedStorageFile store = GetStore())
                using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(fileName, mode, FileAccess.Write, store))
                {
                    stream.Write(content, 0, content.Length);
                }
            }
        }

        private static string ReadText(string fileName)
        {
            byte[] content = ReadBytes(fileName);
            // StreamReader defaults to UTF-8 and detects a byte-order mark, which matches
            // WriteText's UTF8.GetBytes output, which carries no mark.
            return content == null ? null : new StreamReader(new MemoryStream(content)).ReadToEnd();
        }

        private static void WriteText(string fileName, string content, FileMode mode)
        {
            WriteBytes(fileName, System.Text.Encoding.UTF8.GetBytes(content), mode);
        }

        /// <summary>
        /// Deleting an absent file is a no-op, not an error.
        /// </summary>
        private static void DeleteFile(string fileName)
        {
            lock (storeLock)
            {
                using (IsolatedStorageFile store = GetStore())
                {
                    if (store.FileExists(fileName))
                    {
                        store.DeleteFile(fileName);
                    }
                }
            }
        }

        /// <summary>
        /// initialContent is used only when the file is absent; an existing but empty file yields
        /// "" rather than null, and XmlDocument.LoadXml then throws XmlException.
        /// </summary>
        private static XmlDocument LoadXml(string fileName, string initialContent)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.LoadXml(ReadText(fileName) ?? initialContent);
            return xmldoc;
        }

        /// <summary>
        /// Writes one line: local time as yyyy-MM-dd HH:mm:ss, a space, the text and a newline;
        /// text with line breaks, such as a stack trace, spans several lines. Any failure goes to
        /// Trace instead of propagating, so logging an error cannot raise another one.
        /// </summary>
        private static void AppendLog(string fileName, string text)
        {
            try
            {
                WriteText(fileName, String.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, text, Environment.NewLine), FileMode.Append);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString(), "Isolated");
            }
        }

        #endregion

        #region Master PID and logs

        /// <summary>
        /// 0 when no copy has recorded its process id.
        /// </summary>
        public static int ReadMasterPID()
        {
            // Surrounding whitespace is trimmed before parsing; an absent or empty file gives 0,
            // and non-numeric text makes Int32.Parse throw FormatException.
            string text = ReadText(FileMasterPID);
            return String.IsNullOrEmpty(text) ? 0 : Int32.Parse(text.Trim());
        }

        public static void WriteMasterPID(int pid)
        {
            // FileMode.Create overwrites, so only the last recorded process id is kept.
            WriteText(FileMasterPID, pid.ToString(), FileMode.Create);
        }

        /// <summary>
        /// Appends to Exceptii.log; never throws.
        /// </summary>
        public static void SaveException(Exception exception)
        {
            // Convert.ToString gives an empty string for null and otherwise the exception's
            // ToString, which includes type, message and stack trace.
            AppendLog(FileExceptii, Convert.ToString(exception));
        }

        /// <summary>
        /// Appends to Info.log; never throws.
        /// </summary>
        public static void SaveInfo(string info)
        {
            AppendLog(FileInfo, info);
        }

        #endregion

        #region Password

        /// <summary>
        /// With no Password.xml the key is the no-password key and there is no question.
        /// </summary>
        public static Password LoadPassword()
        {
            // A present file is deserialized as a whole Password; malformed XML surfaces as the
            // InvalidOperationException XmlSerializer throws.
            string text = ReadText(FilePassword);
            if (text == null)
            {
                return new Password { Key = NoPasswordKey, SecretQuestion = String.Empty, SecretAnswer = String.Empty };
            }
            using (StringReader reader = new StringReader(text))
            {
                return (Password)new XmlSerializer(typeof(Password)).Deserialize(reader);
            }
        }

        public static void ChangePassword(Password password)
        {
            using (StringWriter writer = new StringWriter())
            {
                // The serialized Password replaces the whole file.
                new XmlSerializer(typeof(Password)).Serialize(writer, password);
                WriteText(FilePassword, writer.ToString(), FileMode.Create);
            }
        }

        #endregion

        #region Templates

        /// <summary>
        /// Empties the compiled-template cache; the imported templates stay.
        /// </summary>
        public static void DeleteTemplatesStorage()
        {
            // Only the files inside the folder are removed; the folder itself stays, and an absent
            // folder is a no-op.
            lock (storeLock)
            {
                using (IsolatedStorageFile store = GetStore())
                {
                    if (!store.DirectoryExists(FolderTemplatesStorage))
                    {
                        return;
                    }
                    foreach (string fileName in store.GetFileNames(FolderTemplatesStorage + "/*"))
                    {
                        store.DeleteFile(FolderTemplatesStorage + "/" + fileName);
                    }
                }
            }
        }

        /// <summary>
        /// A compiled template assembly from TemplatesStorage/, or null when absent.
        /// </summary>
        public static byte[] LoadCompiledTemplate(string fileName)
        {
            return ReadBytes(FolderTemplatesStorage + "/" + fileName);
        }

        /// <summary>
        /// CreateDirectory does nothing when the folder already exists. That store instance is
        /// disposed before WriteBytes opens its own; the outer lock keeps the two steps together.
        /// </summary>
        public static void SaveCompiledTemplate(string fileName, byte[] assembly)
        {
            lock (storeLock)
            {
                using (IsolatedStorageFile store = GetStore())
                {
                    store.CreateDirectory(FolderTemplatesStorage);
                }
                WriteBytes(FolderTemplatesStorage + "/" + fileName, assembly, FileMode.Create);
            }
        }

        /// <summary>
        /// The imported templates, then each shipped template whose TemplateID none of them has.
        /// </summary>
        public static List<Template> ListTemplates()
        {
            // Imported templates are read first, so an imported template whose TemplateID matches
            // a shipped one hides the shipped one; the order of the result is imported (newest
            // import first) then shipped.
            List<Template> templates = new List<Template>();
            foreach (XmlNode node in LoadXml(FileTemplates, ResourceHandler.EmptyTemplates).DocumentElement.SelectNodes("Template"))
            {
                templates.Add(new Template(node));
            }

            // Each shipped stream is disposed by the using block after it is parsed.
            foreach (Stream shipped in new[] { ResourceHandler.TemplateOrdinPlata, ResourceHandler.TemplateOrdinPlataTrezorerie, ResourceHandler.TemplateDispozitiePlataExterna })
            {
                using (shipped)
                {
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.Load(shipped);
                    Template template = new Template(xmldoc.DocumentElement);
                    // Templates are matched by TemplateID alone; TipDoc and Versiune play no part
                    // in the choice.
                    if (!templates.Exists(t => t.TemplateID == template.TemplateID))
                    {
                        templates.Add(template);
                    }
                }
            }

            return templates;
        }

        /// <summary>
        /// Imports a signed .demat template. It is refused with TemplateException unless its
        /// enveloped signature verifies with one of the shipped public keys and it has every
        /// required element. It replaces an imported one with the same TemplateID, else it goes
        /// first, so a new import is the one the menu takes for its TipDoc.
        /// </summary>
        public static void AddTemplate(Stream stream)
        {
            XmlDocument xmldoc = new XmlDocument();
            // The signature digest covers whitespace, so loading without PreserveWhitespace would
            // change the text nodes and make a valid signature fail.
            xmldoc.PreserveWhitespace = true;
            try
            {
                // Input that is not XML becomes a TemplateException carrying the XmlException as
                // inner exception.
                xmldoc.Load(stream);
            }
            catch (XmlException ex)
            {
                throw new TemplateException("Fisierul nu este un template!", ex);
            }

            try
            {
                // The signature is checked before any structural check; a CryptographicException
                // raised while checking, e.g. from a malformed signature element, is reported the
                // same way as a signature that fails.
                if (!VerifySignature(xmldoc))
                {
                    throw new TemplateException("Semnatura template-ului nu este valida!");
                }
            }
            catch (CryptographicException ex)
            {
                throw new TemplateException("Semnatura template-ului nu este valida!", ex);
            }

            XmlElement templateElement = xmldoc.DocumentElement;
            if (templateElement.Name != "Template")
            {
                throw new TemplateException("Fisierul nu este un template!");
            }
            // Only the presence of each required child element is checked; their values are not.
            foreach (string name in new[] { "TemplateID", "TipDoc", "DisplayName", "Versiune", "Cod" })
            {
                if (templateElement.SelectSingleNode(name) == null)
                {
                    throw new TemplateException(String.Format("Template-ul nu contine elementul {0}!", name));
                }
            }
            Template template = new Template(templateElement);

            // The load, replace and write run under one lock, so two imports in the same process
            // cannot overwrite each other's result.
            lock (storeLock)
            {
                XmlDocument templates = LoadXml(FileTemplates, ResourceHandler.EmptyTemplates);
                // ImportNode deep-copies the element into the stored document, since a node owned
                // by another XmlDocument cannot be inserted directly.
                XmlNode imported = templates.ImportNode(templateElement, true);
                XmlNode existing = FindTemplateNode(templates, template.TemplateID);
                if (existing != null)
                {
                    templates.DocumentElement.ReplaceChild(imported, existing);
                }
                else
                {
                    // A new TemplateID goes before all others, matching the order ListTemplates
                    // returns.
                    templates.DocumentElement.PrependChild(imported);
                }
                WriteText(FileTemplates, templates.OuterXml, FileMode.Create);
            }
        }

        /// <summary>
        /// Returns the first stored Template element with this TemplateID, or null; each node is
        /// wrapped in a Template to read its ID.
        /// </summary>
        private static XmlNode FindTemplateNode(XmlDocument templates, string templateID)
        {
            foreach (XmlNode node in templates.DocumentElement.SelectNodes("Template"))
            {
                if (new Template(node).TemplateID == templateID)
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// True when the document holds one signature over the whole document (Reference URI "")
        /// that verifies with PublicKey0, PublicKey1 or PublicKey2.
        /// </summary>
        private static bool VerifySignature(XmlDocument xmldoc)
        {
            // Searches the whole document in the XML-DSig namespace; zero or several Signature
            // elements give false.
            XmlNodeList signatures = xmldoc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
            if (signatures.Count != 1)
            {
                return false;
            }

            foreach (string publicKey in new[] { ResourceHandler.PublicKey0, ResourceHandler.PublicKey1, ResourceHandler.PublicKey2 })
            {
                // A fresh SignedXml is built for each key from the same signature element.
                SignedXml signedXml = new SignedXml(xmldoc);
                signedXml.LoadXml((XmlElement)signatures[0]);
                // The signature must have exactly one Reference with URI "", so it covers the
                // whole enveloping document and not a fragment inside it. This check does not
                // depend on the key, so a failure returns false on the first pass.
                if (signedXml.SignedInfo.References.Count != 1 || ((Reference)signedXml.SignedInfo.References[0]).Uri != String.Empty)
                {
                    return false;
                }
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                {
                    // The key is RSA key XML. Text FromXmlString cannot read throws
                    // CryptographicException, which AddTemplate turns into a TemplateException.
                    rsa.FromXmlString(publicKey);
                    // The first key that verifies ends the search with true; if none of the three
                    // does, the loop falls through to false.
                    if (signedXml.CheckSignature(rsa))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        #region Documents

        /// <summary>
        /// Parses the whole Documents.xml on each call and returns the documents in stored order,
        /// which is insertion order for new IDs.
        /// </summary>
        public static List<Document> ListDocuments()
        {
            List<Document> documents = new List<Document>();
            foreach (XmlNode node in LoadXml(FileDocuments, ResourceHandler.EmptyDocuments).DocumentElement.SelectNodes("Document"))
            {
                documents.Add(new Document(node));
            }
            return documents;
        }

        /// <summary>
        /// The stored document with this IDDocument, or null.
        /// </summary>
        public static Document FindDocument(string idDocument)
        {
            // Loads every document to find one; with duplicate IDs the first stored match wins.
            return ListDocuments().Find(d => d.IDDocument == idDocument);
        }

        /// <summary>
        /// Adds the document, or replaces the stored one with the same IDDocument.
        /// </summary>
        public static void AddDocument(XmlDocument xmlDocument)
        {
            // The root element must be named Document, since SelectSingleNode on the XmlDocument
            // looks only at its top-level children.
            Document document = new Document(xmlDocument.SelectSingleNode("Document"));

            lock (storeLock)
            {
                XmlDocument documents = LoadXml(FileDocuments, ResourceHandler.EmptyDocuments);
                XmlNode imported = documents.ImportNode(document.DocumentNode, true);
                XmlNode existing = null;
                // Documents are matched by IDDocument with a linear scan; only the first match is
                // replaced.
                foreach (XmlNode node in documents.DocumentElement.SelectNodes("Document"))
                {
                    if (new Document(node).IDDocument == document.IDDocument)
                    {
                        existing = node;
                        break;
                    }
                }
                if (existing != null)
                {
                    documents.DocumentElement.ReplaceChild(imported, existing);
                }
                else
                {
                    // Unlike templates, new documents go at the end; FormCautare reorders them by
                    // DataSalvarii for display.
                    documents.DocumentElement.AppendChild(imported);
                }
                // The whole file is rewritten with the updated list while the lock is still held.
                WriteText(FileDocuments, documents.OuterXml, FileMode.Create);
            }
        }

        /// <summary>
        /// Keeps the autosaved document; null deletes it.
        /// </summary>
        public static void SaveCurrentDocument(XmlDocument xmlDocument)
        {
            // Passing null clears the autosave; an absent file is not an error.
            if (xmlDocument == null)
            {
                DeleteFile(FileCurrentDocument);
            }
            else
            {
                WriteText(FileCurrentDocument, xmlDocument.OuterXml, FileMode.Create);
            }
        }

        /// <summary>
        /// The autosaved document, or null when there is none.
        /// </summary>
        public static XmlDocument LoadCurrentDocument()
        {
            string text = ReadText(FileCurrentDocument);
            if (text == null)
            {
                return null;
            }
            XmlDocument xmldoc = new XmlDocument();
            // Stored text that is not well-formed XML makes LoadXml throw XmlException.
            xmldoc.LoadXml(text);
            return xmldoc;
        }

        #endregion

        #region Conturi

        /// <summary>
        /// The stored accounts, RuntimeIndex numbered by stored position.
        /// </summary>
        public static DataSetCont LoadConturi()
        {
            DataSetCont conturi = new DataSetCont();
            string text = ReadText(FileConturi);
            if (text != null)
            {
                using (StringReader reader = new StringReader(text))
                {
                    // IgnoreSchema reads only elements matching the existing Cont table and
                    // columns, and ignores any inline schema and any unknown data.
                    conturi.ReadXml(reader, XmlReadMode.IgnoreSchema);
                }
            }
            // RuntimeIndex is numbered 0, 1, 2… by stored position, since the file never holds it.
            for (int i = 0; i < conturi.Cont.Rows.Count; i++)
            {
                ((DataSetCont.ContRow)conturi.Cont.Rows[i]).RuntimeIndex = i;
            }
            // AcceptChanges marks every row Unchanged, so the loading and numbering do not count
            // as edits.
            conturi.AcceptChanges();
            return conturi;
        }

        /// <summary>
        /// The stored accounts ordered by PersonalizareCont, each keeping its RuntimeIndex.
        /// </summary>
        public static DataSetCont LoadConturiOrdered()
        {
            DataSetCont ordered = new DataSetCont();
            using (DataSetCont conturi = LoadConturi())
            {
                // Select with a null filter takes every row and sorts it ascending by
                // PersonalizareCont. ImportRow copies each row's values, RuntimeIndex included.
                // For example, stored rows [B, A] become [A (index 1), B (index 0)].
                foreach (DataRow row in conturi.Cont.Select(null, "PersonalizareCont"))
                {
                    ordered.Cont.ImportRow(row);
                }
            }
            return ordered;
        }

        public static void SaveConturi(DataSetCont conturi)
        {
            using (StringWriter writer = new StringWriter())
            {
                // WriteXml writes the current rows and replaces the whole file.
                conturi.WriteXml(writer);
                WriteText(FileConturi, writer.ToString(), FileMode.Create);
            }
        }

        #endregion

        #region Backup

        /// <summary>
        /// Copies every file of the store, TemplatesStorage/ included, into the folder.
        /// </summary>
        public static void BackupStorage(string folder)
        {
            // Makes two passes, first the store root and then TemplatesStorage/ when that folder
            // exists. Each pass creates the matching target folder and writes each file with
            // File.WriteAllBytes, overwriting files already there. The "*" pattern returns files
            // only, so the subfolder is reached only by the second pass; ReadBytes re-enters the
            // held lock.
            lock (storeLock)
            {
                using (IsolatedStorageFile store = GetStore())
                {
                    foreach (string directory in new[] { String.Empty, FolderTemplatesStorage + "/" })
                    {
                        if (directory.Length > 0 && !store.DirectoryExists(directory))
                        {
                            continue;
                        }
                        Directory.CreateDirectory(Path.Combine(folder, directory));
                        foreach (string fileName in store.GetFileNames(directory + "*"))
                        {
                            File.WriteAllBytes(Path.Combine(Path.Combine(folder, directory), fileName), ReadBytes(directory + fileName));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes a .bakdemat: &lt;BackupDematerializare Versiune="1"&gt; with the text of
        /// Conturi.xml and Documents.xml, and of Password.xml when includePassword is true (an empty
        /// element stands for an absent file).
        /// </summary>
        public static void BackupToFile(string path, bool includePassword)
        {
            // Stores each file's text inside its element, XML-escaped on save. Only Conturi,
            // Documents and optionally Password go in; templates, the autosaved document, the
            // process id, the logs and compiled templates do not. The target path is overwritten.
            XmlDocument backup = new XmlDocument();
            XmlElement root = backup.CreateElement(BackupRoot);
            root.SetAttribute("Versiune", BackupVersion);
            backup.AppendChild(root);

            List<string> files = new List<string> { FileConturi, FileDocuments };
            if (includePassword)
            {
                files.Add(FilePassword);
            }
            foreach (string fileName in files)
            {
                XmlElement element = backup.CreateElement("Fisier");
                element.SetAttribute("Nume", fileName);
                element.InnerText = ReadText(fileName) ?? String.Empty;
                root.AppendChild(element);
            }

            backup.Save(path);
        }

        /// <summary>
        /// Replaces the files a .bakdemat holds and returns true. A file that is not such a backup
        /// throws; a backup of an unknown format version throws NotImplementedException.
        /// </summary>
        public static bool RestoreFromFile(string path)
        {
            XmlDocument backup = new XmlDocument();
            backup.Load(path);

            // Both the root name and the Versiune attribute are checked before anything is
            // written.
            if (backup.DocumentElement.Name != BackupRoot)
            {
                throw new InvalidDataException(String.Format("Fisierul '{0}' nu este un export de date!", path));
            }
            if (backup.DocumentElement.GetAttribute("Versiune") != BackupVersion)
            {
                throw new NotImplementedException("Fisierul de export a fost creat cu o versiune a aplicatiei pe care aceasta versiune nu o cunoaste!");
            }

            XmlNodeList elements = backup.DocumentElement.SelectNodes("Fisier");
            // Every element name is validated in a first pass before any file is written. A backup
            // naming an unknown file therefore changes nothing in the store.
            foreach (XmlElement element in elements)
            {
                string fileName = element.GetAttribute("Nume");
                if (fileName != FileConturi && fileName != FileDocuments && fileName != FilePassword)
                {
                    throw new InvalidDataException(String.Format("Fisierul '{0}' nu este un export de date!", path));
                }
            }
            foreach (XmlElement element in elements)
            {
                string fileName = element.GetAttribute("Nume");
                // An empty element deletes the file. A backup made with includePassword true while
                // no password existed therefore removes Password.xml on restore. A backup made
                // without the password has no such element and leaves Password.xml as it is.
                if (element.InnerText.Length == 0)
                {
                    DeleteFile(fileName);
                }
                else
                {
                    WriteText(fileName, element.InnerText, FileMode.Create);
                }
            }
            // Every outcome other than success throws, so the result is always true.
            return true;
        }

        #endregion
    }
}
