/*
 * Wraps one <Template> XML element and reads its TemplateID, TipDoc, DisplayName and Versiune
 * children once, in the constructor, into read-only properties; the node itself is kept as well.
 */
using System;
using System.Xml;

namespace Pelnero.Dematerializare.Storage
{
    /// <summary>
    /// A &lt;Template&gt; element; a missing child element reads as null.
    /// </summary>
    public class Template
    {
        public Template(XmlNode templateNode)
        {
            // TemplateNode must be assigned before the ReadChild calls below, because ReadChild
            // queries it; a null node throws at the first of them.
            TemplateNode = templateNode;
            TemplateID = ReadChild("TemplateID");
            TipDoc = ReadChild("TipDoc");
            DisplayName = ReadChild("DisplayName");
            TemplateVersion = ReadChild("Versiune");
        }

        private string ReadChild(string name)
        {
            // A bare name as XPath matches direct children only, and the first match wins if there
            // are several.
            XmlNode node = TemplateNode.SelectSingleNode(name);
            return node == null ? null : node.InnerText;
        }

        public XmlNode TemplateNode { get; private set; }

        public string TemplateID { get; private set; }

        public string TipDoc { get; private set; }

        public string DisplayName { get; private set; }

        public string TemplateVersion { get; private set; }
    }
}
