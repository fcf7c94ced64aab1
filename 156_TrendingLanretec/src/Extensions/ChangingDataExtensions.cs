/*
 * Converts a changing data item's trend value to a double. Integer value types are returned
 * directly. Any other type takes its double value, rounded to as many decimals as its display
 * string shows.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace Trending.Lanretec.Extensions
{
    public static class ChangingDataExtensions
    {
        public static double GetTrendValue(this IChangingData changingData)
        {
            DatumVariant datumVariant = changingData.Data.TrendValue;
            // The switch reads DataUsage through the ITrendData view of the same object, so the
            // argument must also implement that interface or the cast throws.
            switch (((ITrendData)changingData).DataUsage)
            {
                case DatumVariantType.Int_64:
                    return datumVariant.Int_64;
                case DatumVariantType.UInt_64:
                    return datumVariant.UInt_64;
                default:
                    ushort decimals = (ushort)0;
                    string numberDecimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                    // The decimal count is the number of characters after the current culture's
                    // separator, so "12.345" gives 6 - 2 - 1 = 3. A string with no separator keeps
                    // 0 and returns the unrounded double.
                    if (changingData.Data.String.IndexOf(numberDecimalSeparator) != -1)
                        decimals = (ushort)(changingData.Data.String.Length - changingData.Data.String.IndexOf(numberDecimalSeparator) - 1);
                    return decimals <= (ushort)0 ? datumVariant.Double : Math2.Round(datumVariant.Double, (ushort)0, decimals);
            }
        }
    }
}
