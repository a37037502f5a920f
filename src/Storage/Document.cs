/*
 * Wraps a stored Document element and reads its header values once, in the constructor, into
 * read-only properties. Create builds a new element tree in its own XmlDocument and passes it
 * through the same constructor, so new and loaded documents are read the same way.
 * GetDocumentTemplate uses the TemplateID kept from the header to find the matching template.
 */
using System;
using System.Xml;

namespace Pelnero.Dematerializare.Storage
{
    /// <summary>
    /// A stored &lt;Document&gt; element whose inner XML is DocumentData.WriteXml
    /// (&lt;DocumentData&gt;&lt;Header&gt;...).
    /// </summary>
    public class Document
    {
        private readonly string templateID;

        public Document(XmlNode documentNode)
        {
            DocumentNode = documentNode;
            // The path matches a Header under any child element of the node, such as DocumentData;
            // when none is found, every header value stays null.
            XmlNode header = documentNode.SelectSingleNode("*/Header");
            IDDocument = ReadHeader(header, "IDDocument");
            TipDoc = ReadHeader(header, "TipDoc");
            StareDocument = ReadHeader(header, "StareDocument");
            templateID = ReadHeader(header, "TemplateID");
        }

        private static string ReadHeader(XmlNode header, string name)
        {
            // A missing header or field gives null rather than an exception, so a document lacking
            // a field still loads.
            XmlNode node = header == null ? null : header.SelectSingleNode(name);
            return node == null ? null : node.InnerText;
        }

        /// <summary>
        /// A new document for the template: new IDDocument, the template's TemplateID and TipDoc,
        /// StareDocument "Nefinalizat".
        /// </summary>
        public static Document Create(Template template)
        {
            XmlDocument xmldoc = new XmlDocument();
            XmlElement document = xmldoc.CreateElement("Document");
            XmlElement header = xmldoc.CreateElement("Header");
            document.AppendChild(xmldoc.CreateElement("DocumentData")).AppendChild(header);
            header.AppendChild(xmldoc.CreateElement("IDDocument")).InnerText = Guid.NewGuid().ToString();
            header.AppendChild(xmldoc.CreateElement("TemplateID")).InnerText = template.TemplateID;
            header.AppendChild(xmldoc.CreateElement("TipDoc")).InnerText = template.TipDoc;
            header.AppendChild(xmldoc.CreateElement("StareDocument")).InnerText = "Nefinalizat";
            xmldoc.AppendChild(document);

            return new Document(document);
        }

        /// <summary>
        /// The template with this document's TemplateID, or null when none is stored or shipped.
        /// </summary>
        public Template GetDocumentTemplate()
        {
            // Ordinal string equality, so a null TemplateID matches only a template whose ID is
            // also null; the first match wins.
            return Isolated.ListTemplates().Find(t => t.TemplateID == templateID);
        }

        public XmlNode DocumentNode { get; private set; }

        public string IDDocument { get; private set; }

        public string TipDoc { get; private set; }

        public string StareDocument { get; private set; }
    }
}
