/*
 * Turns a template's C# source, the text of its Cod child, into a loaded assembly. A file name is
 * built from TemplateID and Versiune, and Isolated is asked for bytes stored under it. Only on a
 * null result does CompileCod compile the source; those bytes are then saved under that name.
 * Either way, the bytes are loaded with Assembly.Load.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using Microsoft.CSharp;
using Pelnero.Dematerializare.Storage;

namespace Pelnero.Dematerializare.TypeFactory
{
    /// <summary>
    /// Compileaza codul unui template; assembly-ul rezultat este pastrat in TemplatesStorage/,
    /// sub un nume format din TemplateID si Versiune.
    /// </summary>
    public static class TypeEngine
    {
        public static Assembly GetFormsViewType(XmlNode templateNode)
        {
            // A missing TemplateID or Versiune reads as empty, so TemplateID "X" with no Versiune
            // gives "X_.dll"; templates with equal ID and version share one stored assembly.
            string fileName = String.Format("{0}_{1}.dll", ReadNode(templateNode, "TemplateID"), ReadNode(templateNode, "Versiune"));
            // Invalid file-name characters become underscores, so an ID such as "a/b" gives "a_b"
            // rather than a path.
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                fileName = fileName.Replace(c, '_');
            }

            byte[] assembly = Isolated.LoadCompiledTemplate(fileName);
            if (assembly == null)
            {
                // A missing Cod compiles as empty source; a compile error throws before anything
                // is saved.
                assembly = CompileCod(ReadNode(templateNode, "Cod"));
                Isolated.SaveCompiledTemplate(fileName, assembly);
            }

            return Assembly.Load(assembly);
        }

        private static string ReadNode(XmlNode templateNode, string name)
        {
            XmlNode node = templateNode.SelectSingleNode(name);
            return node == null ? String.Empty : node.InnerText;
        }

        private static byte[] CompileCod(string cod)
        {
            // A fresh GUID name in the temp folder keeps simultaneous compilations from writing to
            // the same output file.
            string outputPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dll");
            // Template code can use only these framework assemblies and this assembly itself,
            // found through its Location.
            CompilerParameters parameters = new CompilerParameters(new string[] {
                "System.dll", "System.Data.dll", "System.Drawing.dll", "System.Windows.Forms.dll", "System.Xml.dll",
                typeof(TypeEngine).Assembly.Location });
            parameters.GenerateExecutable = false;
            // Compiling to a file yields bytes that can be read and stored; the finally block
            // removes the file.
            parameters.GenerateInMemory = false;
            parameters.OutputAssembly = outputPath;

            try
            {
                CompilerResults results;
                using (CSharpCodeProvider provider = new CSharpCodeProvider())
                {
                    results = provider.CompileAssemblyFromSource(parameters, cod);
                }

                // Warnings alone do not fail the build and are dropped; each error goes on its own
                // line after the heading.
                if (results.Errors.HasErrors)
                {
                    StringBuilder message = new StringBuilder("Template-ul nu a putut fi compilat:");
                    foreach (CompilerError error in results.Errors)
                    {
                        if (!error.IsWarning)
                        {
                            message.AppendLine().Append(error.ToString());
                        }
                    }
                    throw new NotSupportedException(message.ToString());
                }

                return File.ReadAllBytes(outputPath);
            }
            finally
            {
                // The output may not exist after a failed compile, hence the check; on success it
                // is deleted after its bytes were read.
                if (File.Exists(outputPath))
                {
                    File.Delete(outputPath);
                }
            }
        }
    }
}
