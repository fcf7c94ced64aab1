/*
 * Base records for deferred sync work: one holds the data row to update, and the derived one adds
 * the annex whose body is applied to that row.
 */
using System.Data;
using ZalveLia.Acf.DataImport;

namespace ZalveLia.ObviFen.DataImport
{
    public class Isa5SyncStackData
    {
        public readonly DataRow Row;

        public Isa5SyncStackData(DataRow row)
        {
            Row = row;
        }
    }

    public class Isa5SyncAnnexStackData :
        Isa5SyncStackData
    {
        public readonly AcfDataAnnex Annex;

        public Isa5SyncAnnexStackData(DataRow row, AcfDataAnnex annex) :
            base(row)
        {
            Annex = annex;
        }
    }
}
