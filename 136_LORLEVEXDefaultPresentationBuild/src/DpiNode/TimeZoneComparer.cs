using LORLEVEX.DrivePresentationModels.PresentationModels;
using System.Collections.Generic;

namespace LORLEVEX.DefaultPresentationBuilders.DpiNode
{
    /// <summary>
    /// Sorts zones from largest to smallest UTCOffset, with the custom zone last.
    /// </summary>
    public class TimeZoneComparer : IComparer<IDpiTimeZoneInfo>
    {
        private const ushort m_CustomTimeZoneID = 0xFFFF;
        public int Compare(IDpiTimeZoneInfo x, IDpiTimeZoneInfo y)
        {
            // Checks x first, so if both are custom the result is 1 rather than 0.
            if(x.ID == m_CustomTimeZoneID)
            {
                return 1;
            }
            if(y.ID == m_CustomTimeZoneID)
            {
                return -1;
            }
            if(x.UTCOffset < y.UTCOffset)
            {
                return 1;
            }
            else if(x.UTCOffset > y.UTCOffset)
            {
                return -1;
            }
            return 0;
        }
    }
}
