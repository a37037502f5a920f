/*
 * Compiles an XML template into a live form by parsing the XML, creating a document from its
 * Template node and loading a generated assembly for that template. It then instantiates the
 * assembly's data set and two user controls through reflection. Results are kept only in private
 * fields, and CompileTemplate reports success as a bool plus a list of error messages.
 */
using System.Windows.Forms;

namespace Pelnero.Dematerializare.Storage
{
    public class Compile
    {
        /// <summary>
        /// Type names looked up in the generated assembly; Assembly.GetType matches full names, so
        /// these types must be declared without a namespace.
        /// </summary>
        private const string ClassName_DocumentData = "DocumentData";
        private const string ClassName_FormView = "UserControlFormular";
        private const string ClassName_PrintView = "UserControlPrintFormular";

        private Document CurrentDocument;
        private Template CurrentTemplate;
        private DataSetCont Conturi;
        private DataSetCommonInstances CommonInstances;
        private System.Data.DataSet DocumentData;
        private System.Reflection.Assembly CurrentAssembly;
        private System.Type FormViewType;
        private System.Type PrintViewType;
        private UserControl FormView;
        private UserControl PrintView;
        public Compile()
        {
        }

        /// <summary>
        /// On success the ref list is set to null and true is returned; on any failure it becomes a
        /// new list of the exception message chain, outermost first.
        /// </summary>
        public bool CompileTemplate(string xmlContent, ref System.Collections.Generic.List<string> exceptions)
        {
            try
            {
                System.Xml.XmlDocument templDocument = new System.Xml.XmlDocument();

                templDocument.LoadXml(xmlContent);

                System.Xml.XmlNode templateXmlNode = templDocument.SelectSingleNode("Template");

                Template currDocTemplate = new Template(templateXmlNode);
                CurrentDocument = Document.Create(currDocTemplate);
                CurrentTemplate = currDocTemplate;

                if (CurrentTemplate == null)
                {
                    throw new System.Exception("Template-ul documentului nu a putut fi identificat!");
                }

                CurrentAssembly = TypeFactory.TypeEngine.GetFormsViewType(CurrentTemplate.TemplateNode);

                FormViewType = CurrentAssembly.GetType(ClassName_FormView);
                PrintViewType = CurrentAssembly.GetType(ClassName_PrintView);

                Conturi = new DataSetCont();
                CommonInstances = new DataSetCommonInstances();

                // A missing type makes GetType return null, so CreateInstance throws and the catch
                // below reports it.
                System.Type docDataType = CurrentAssembly.GetType(ClassName_DocumentData);
                DocumentData = (System.Data.DataSet)System.Activator.CreateInstance(docDataType);

                using (System.IO.StringReader sr = new System.IO.StringReader(CurrentDocument.DocumentNode.InnerXml))
                {
                    // IgnoreSchema fills the generated data set's own tables and drops XML that
                    // does not fit them.
                    DocumentData.ReadXml(sr, System.Data.XmlReadMode.IgnoreSchema);
                }

                // The argument order must match a constructor on the generated form control, or
                // CreateInstance throws.
                FormView = (UserControl)System.Activator.CreateInstance(FormViewType, new object[] 
                                { 
                                    CurrentTemplate.TemplateNode, 
                                    DocumentData, 
                                    Conturi, 
                                    CommonInstances, 
                                    System.Drawing.Icon.ExtractAssociatedIcon(System.Reflection.Assembly.GetExecutingAssembly().Location) 
                                });
                PrintView = (UserControl)System.Activator.CreateInstance(PrintViewType,
                                                                         new object[] { CurrentTemplate.TemplateNode, DocumentData });
            }
            catch (System.Exception ex)
            { 
                // The caller's list is replaced, not appended to.
                exceptions = new System.Collections.Generic.List<string>();
                exceptions.Add(ex.Message);

                ex = ex.InnerException;
                while (ex!= null)
                {
                    exceptions.Add(ex.Message);

                    ex = ex.InnerException;
                }

                return false;
            }

            exceptions = null;

            return true;
        }

        #region Properties

        /// <summary>
        /// Every read returns a fresh Compile, so no compiled state is shared between callers.
        /// </summary>
        public static Compile Instance
        {
            get
            {
                return new Compile();
            }
        }

        #endregion
    }
}
