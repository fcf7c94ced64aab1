/*
 * Hands out the rating-table data adapters for a DPI owner: a writer bound to the owner's manager
 * connection, a plain reader, and a proxy reader that carries the given voltage-class and
 * duty-mode parameter numbers.
 */
using LORLEVEX.Model.Core;


namespace LORLEVEX.Model.DPI.RatingTable
{
    public class DpiReadSourceFactory : IReadSourceFactory
    {
        public IWritable<FullRatingData> GetRatingManagementWriter(IDpiRatingManagement owner)
        {
            return new FullRatingDataDpiWriteAdapter(owner, owner.Manager.Connection);
        }

        public IReadable GetRatingManagementReader(IDpiRatingManagement owner)
        {
            return new FullRatingDataDpiReadAdapter(owner);
        }


        public IReadable GetRatingManagementProxyReader(IDpiRatingManagement owner, ushort voltageClassParameter, ushort dutyModeParameter)
        {
            return new FullRatingDataDpiProxyReadAdapter(owner, voltageClassParameter, dutyModeParameter);
        }
    }
}
