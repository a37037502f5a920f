using System;
using System.Data;

namespace Pelnero.Dematerializare.Storage
{
    /// <summary>
    /// System data for the template forms: table Sistem, one row with DataCurenta.
    /// </summary>
    public class DataSetCommonInstances : DataSet
    {
        public DataSetCommonInstances()
        {
            DataSetName = "DataSetCommonInstances";
            Tables.Add("Sistem").Columns.Add("DataCurenta", typeof(DateTime));
        }

        public static DataSetCommonInstances Create()
        {
            DataSetCommonInstances result = new DataSetCommonInstances();
            result.Tables["Sistem"].Rows.Add(DateTime.Today);
            result.AcceptChanges();
            return result;
        }
    }
}
