// Signs a template for a try: an enveloped XML-DSig signature with the stand-in key 0
// (tests/Dematerializare.Tests/Data/PrivateKey0.xml), which the program accepts on import.
//   mcs SignTemplate.cs -r:System.Security -r:System.Xml
//   mono SignTemplate.exe ../tests/Dematerializare.Tests/Data/PrivateKey0.xml template.xml signed.demat
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;

class SignTemplate
{
    static void Main(string[] args)
    {
        string key = File.ReadAllText(args[0]);
        XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
        doc.Load(args[1]);
        using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
        {
            rsa.FromXmlString(key.Substring(key.IndexOf("<RSAKeyValue>")));
            SignedXml signed = new SignedXml(doc) { SigningKey = rsa };
            Reference reference = new Reference(string.Empty);
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            signed.AddReference(reference);
            signed.ComputeSignature();
            doc.DocumentElement.AppendChild(doc.ImportNode(signed.GetXml(), true));
        }
        doc.Save(args[2]);
    }
}
