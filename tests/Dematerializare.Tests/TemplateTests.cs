/*
 * Checks that the shipped templates compile and that finalizing a document validates the payer's
 * CUI/CNP. Each test first calls TestStore.Fresh() for an empty isolated store, then picks a
 * shipped template by its TipDoc. It either passes the template XML to
 * Compile.Instance.CompileTemplate, which reports through a ref list, or builds a DocumentHandler
 * on it.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Pelnero.Dematerializare.DocumentHandling;
using Pelnero.Dematerializare.Forms;
using Pelnero.Dematerializare.Storage;
using Xunit;

namespace Pelnero.Dematerializare.Tests
{
    public class TemplateTests
    {
        private static Template Sablon(string tipDoc)
        {
            // First throws if no listed template has this type, so a missing template fails the
            // test here.
            return Isolated.ListTemplates().First(t => t.TipDoc == tipDoc);
        }

        [Theory]
        [InlineData("OP")]
        [InlineData("OPT")]
        [InlineData("DPE")]
        public void CompileTemplate_ShippedTemplate_True(string tipDoc)
        {
            TestStore.Fresh();
            // Seeded with "old" so that the null check below proves the list was replaced on
            // success.
            var errors = new List<string> { "old" };

            Assert.True(Compile.Instance.CompileTemplate(Sablon(tipDoc).TemplateNode.OuterXml, ref errors));
            Assert.Null(errors);
        }

        [Fact]
        public void CompileTemplate_BrokenCode_FalseWithCompilerMessages()
        {
            TestStore.Fresh();
            // Swapping the base type for an undefined name should produce compiler error CS0246
            // naming that type.
            string xml = Sablon("OP").TemplateNode.OuterXml.Replace("DocumentData : DataSet", "DocumentData : DataSetLipsa");
            var errors = new List<string>();

            Assert.False(Compile.Instance.CompileTemplate(xml, ref errors));
            Assert.Contains(errors, e => e.Contains("CS0246") && e.Contains("DataSetLipsa"));
        }

        /// <summary>
        /// A resident payer needs a valid CUI or CNP to finalize; the message names the fault.
        /// </summary>
        [Theory]
        [InlineData("OP")]
        [InlineData("OPT")]
        [InlineData("DPE")]
        public void FinalizeResidentPayer_NeedsValidCuiCnp(string tipDoc)
        {
            TestStore.Fresh();
            var handler = new DocumentHandler(new FormDocumentHost());
            handler.CreateDocument(Sablon(tipDoc));
            DataRow row = handler.DocumentData.Tables["Header"].Rows[0];
            foreach (DataColumn col in row.Table.Columns)
            {
                // Fills every empty string column, so the values set below are the ones the save
                // is judged on.
                if (col.DataType == typeof(string) && row[col].ToString().Length == 0)
                    row[col] = "X";
            }
            row["IBANPlatitor"] = row["IBANBeneficiar"] = "RO49AAAA1B31007593840000";
            row["Suma"] = 10m;
            row["PlatitorRezident"] = 1;
            row["CUICNPPlatitor"] = "12345675";

            // Passing true finalizes; the first ID must be rejected before any state change.
            var ex = Assert.Throws<DocumentHandlerValidareException>(() => handler.SaveDocument(c => { }, c => { }, true));
            Assert.Equal("CUI/CNP-ul platitorului nu este valid!", ex.Message);

            row["CUICNPPlatitor"] = "1800101221144";
            handler.SaveDocument(c => { }, c => { }, true);
            // With the second ID the save succeeds and the handler leaves edit for View.
            Assert.Equal(DocumentState.View, handler.CurrentState);
        }
    }
}
