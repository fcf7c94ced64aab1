/*
 * Moves rating-table catalog data between catalog XML and a target implementing
 * IDpiRatingTableClass. GetCatalogData(XmlNode) builds a RatingTableCatalogData from the node's
 * children, SetCatalogData stores it on the target, and GetCatalogData(object) hands it back.
 */
using LORLEVEX.Model.Core;
using System.Globalization;
using System.Xml;

namespace LORLEVEX.Model.DPI.RatingTable
{
    internal class RatingTableCatalogAdapter : ICatalogAdapter
    {
        public void SetCatalogData(object auxData, object target)
        {
            ((IDpiRatingTableClass)target).CatalogData = (RatingTableCatalogData)auxData;
        }

        public object GetCatalogData(XmlNode sourceData)
        {
            RatingTableCatalogData auxData = new RatingTableCatalogData();
            // Each child element is matched by name; unknown names are skipped, and a repeated
            // name overwrites the earlier value. Values must parse as invariant-culture integers
            // from 0 to 65535, or ushort.Parse throws.
            foreach (XmlNode cell in sourceData.ChildNodes)
            {
                switch (cell.Name)
                {
                    case "VoltageClassParameter":
                        auxData.VoltageClassParameter = ushort.Parse(cell.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case "DutyModeParameter":
                        auxData.DutyModeParameter = ushort.Parse(cell.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case "ActualVoltageClassParameter":
                        auxData.ActualVoltageClassParameter = ushort.Parse(cell.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case "ActualDutyModeParameter":
                        auxData.ActualDutyModeParameter = ushort.Parse(cell.InnerText, CultureInfo.InvariantCulture);
                        break;
                }
            }
            return auxData;
        }

        public object GetCatalogData(object target)
        {
            return ((IDpiRatingTableClass)target).CatalogData;
        }
    }
}
