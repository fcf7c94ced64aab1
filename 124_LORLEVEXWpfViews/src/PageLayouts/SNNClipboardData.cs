/*
 * Serializable clipboard payload for an SNN. It keeps the SNN and its date/network-type text and
 * builds the combined copy string from a resource format.
 */
using System;
using System.Globalization;
using LORLEVEX.WpfViews.Properties;

namespace LORLEVEX.WpfViews.PageLayouts
{
    [Serializable]
    public class SNNClipboardData
    {
        public string DateNetworkType { get; set; }
        public string FullSnnString { get; set; }
        public string Snn { get; set; }

        public SNNClipboardData(string snn, string dateNetworkType)
        {
            Snn = snn;
            DateNetworkType = dateNetworkType;
            // The full string is composed only here with the current culture, so later changes to
            // Snn or DateNetworkType do not update it.
            FullSnnString = string.Format(
                CultureInfo.CurrentCulture,
                Resources.SNN_FullCopyFormat,
                Snn,
                DateNetworkType);
        }       
    }
}
