/*
 * Holds account records in a DataSet with one table, Cont. Cont has nineteen columns: seventeen
 * text columns, an int Rezident and an int RuntimeIndex. ContDataTable overrides the row-factory
 * hooks of DataTable, so the rows it creates, reads from XML or imports are all ContRow. ContRow
 * properties read and write the columns by name. Isolated.LoadConturi loads the table with ReadXml
 * and numbers RuntimeIndex; Isolated.SaveConturi writes it back with WriteXml.
 */
using System;
using System.Data;

namespace Pelnero.Dematerializare.Storage
{
    /// <summary>
    /// Payer and beneficiary accounts (written by hand in the shape of a designer typed DataSet).
    /// RuntimeIndex is hidden, so WriteXml never stores it; LoadConturi numbers it.
    /// </summary>
    public class DataSetCont : DataSet
    {
        /// <summary>
        /// The table is added here, so Cont is never null on a new instance. DataSetName becomes
        /// the root element WriteXml writes, and ReadXml maps child elements named Cont to the
        /// table.
        /// </summary>
        public DataSetCont()
        {
            DataSetName = "DataSetCont";
            Tables.Add(new ContDataTable());
        }

        /// <summary>
        /// The cast relies on the table added by the constructor; a plain DataTable put under the
        /// name Cont would make it throw.
        /// </summary>
        public ContDataTable Cont
        {
            get { return (ContDataTable)Tables["Cont"]; }
        }

        public class ContDataTable : DataTable
        {
            /// <summary>
            /// The column order is positional: AddContRow fills ItemArray in this order, with five
            /// text columns, then Rezident at index 5, twelve more text columns, and RuntimeIndex
            /// last at index 18.
            /// </summary>
            public ContDataTable()
                : base("Cont")
            {
                foreach (string name in new[] { "PersonalizareCont", "Denumire", "Tip", "CUICNP", "IBAN" })
                {
                    Columns.Add(name, typeof(string));
                }
                // ContRow has no property for Rezident, so it is read and written as
                // this["Rezident"].
                Columns.Add("Rezident", typeof(int));
                foreach (string name in new[] { "CodCAEN", "Localitate", "Strada", "Numar", "Telefon", "Fax", "Email",
                    "BeneficiarAdresa", "BeneficiarTara", "BeneficiarBancaDenumire", "BeneficiarBancaAdresa", "BeneficiarBancaTara" })
                {
                    Columns.Add(name, typeof(string));
                }
                // MappingType.Hidden is a column mapping the XML writer skips.
                Columns.Add("RuntimeIndex", typeof(int)).ColumnMapping = MappingType.Hidden;
            }

            /// <summary>
            /// The cast holds because NewRowFromBuilder builds a ContRow; the row is detached until
            /// AddContRow adds it.
            /// </summary>
            public ContRow NewContRow()
            {
                return (ContRow)NewRow();
            }

            public void AddContRow(ContRow row)
            {
                Rows.Add(row);
            }

            /// <summary>
            /// Builds the row from a 19-value array in constructor column order; swapping two
            /// parameters or columns silently stores values in the wrong fields, or throws when a
            /// string lands in Rezident or RuntimeIndex.
            /// </summary>
            public ContRow AddContRow(string PersonalizareCont, string Denumire, string Tip, string CUICNP, string IBAN, int Rezident,
                string CodCAEN, string Localitate, string Strada, string Numar, string Telefon, string Fax, string Email,
                string BeneficiarAdresa, string BeneficiarTara, string BeneficiarBancaDenumire, string BeneficiarBancaAdresa,
                string BeneficiarBancaTara, int RuntimeIndex)
            {
                ContRow row = NewContRow();
                row.ItemArray = new object[] { PersonalizareCont, Denumire, Tip, CUICNP, IBAN, Rezident, CodCAEN, Localitate, Strada,
                    Numar, Telefon, Fax, Email, BeneficiarAdresa, BeneficiarTara, BeneficiarBancaDenumire, BeneficiarBancaAdresa,
                    BeneficiarBancaTara, RuntimeIndex };
                Rows.Add(row);
                return row;
            }

            /// <summary>
            /// DataTable calls this when it copies itself, e.g. in Clone or Copy, so copies stay
            /// ContDataTable and keep making ContRow rows.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new ContDataTable();
            }

            /// <summary>
            /// Lets the row arrays the table builds, such as the result of Select, be typed as
            /// ContRow.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(ContRow);
            }

            /// <summary>
            /// Every row creation path (NewRow, ReadXml, ImportRow) ends here, which is what makes
            /// the ContRow casts elsewhere valid.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ContRow(builder);
            }
        }

        /// <summary>
        /// Text columns read DBNull as null.
        /// </summary>
        public class ContRow : DataRow
        {
            /// <summary>
            /// Only the table's row builder can create a ContRow.
            /// </summary>
            internal ContRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            /// <summary>
            /// The text getters use as string, so a column holding DBNull reads as null instead of
            /// throwing.
            /// </summary>
            public string PersonalizareCont { get { return this["PersonalizareCont"] as string; } set { this["PersonalizareCont"] = value; } }
            public string Denumire { get { return this["Denumire"] as string; } set { this["Denumire"] = value; } }
            public string Tip { get { return this["Tip"] as string; } set { this["Tip"] = value; } }
            public string CUICNP { get { return this["CUICNP"] as string; } set { this["CUICNP"] = value; } }
            public string IBAN { get { return this["IBAN"] as string; } set { this["IBAN"] = value; } }
            public string CodCAEN { get { return this["CodCAEN"] as string; } set { this["CodCAEN"] = value; } }
            public string Localitate { get { return this["Localitate"] as string; } set { this["Localitate"] = value; } }
            public string Strada { get { return this["Strada"] as string; } set { this["Strada"] = value; } }
            public string Numar { get { return this["Numar"] as string; } set { this["Numar"] = value; } }
            public string Telefon { get { return this["Telefon"] as string; } set { this["Telefon"] = value; } }
            public string Fax { get { return this["Fax"] as string; } set { this["Fax"] = value; } }
            public string Email { get { return this["Email"] as string; } set { this["Email"] = value; } }
            public string BeneficiarAdresa { get { return this["BeneficiarAdresa"] as string; } set { this["BeneficiarAdresa"] = value; } }
            public string BeneficiarTara { get { return this["BeneficiarTara"] as string; } set { this["BeneficiarTara"] = value; } }
            public string BeneficiarBancaDenumire { get { return this["BeneficiarBancaDenumire"] as string; } set { this["BeneficiarBancaDenumire"] = value; } }
            public string BeneficiarBancaAdresa { get { return this["BeneficiarBancaAdresa"] as string; } set { this["BeneficiarBancaAdresa"] = value; } }
            public string BeneficiarBancaTara { get { return this["BeneficiarBancaTara"] as string; } set { this["BeneficiarBancaTara"] = value; } }
            /// <summary>
            /// RuntimeIndex is unboxed directly, so reading it throws InvalidCastException while
            /// the column holds DBNull. It must be assigned first; LoadConturi does so for every
            /// loaded row.
            /// </summary>
            public int RuntimeIndex { get { return (int)this["RuntimeIndex"]; } set { this["RuntimeIndex"] = value; } }
        }
    }
}
