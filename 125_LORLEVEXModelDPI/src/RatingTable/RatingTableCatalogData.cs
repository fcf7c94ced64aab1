/*
 * Holds four parameter numbers for voltage class and duty mode, each as a setting and its actual
 * value. Every setter throws through FailIfImmutable once frozen, and CloneUnfrozen returns an
 * editable copy.
 */
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.RatingTable
{
   public class RatingTableCatalogData : FreezableBase
   {
      /// <summary>
      /// Unset numbers stay at 0, the ushort default.
      /// </summary>
      private ushort m_voltageClassParameter;
      private ushort m_dutyModeParameter;
      private ushort m_actualVoltageClassParameter;
      private ushort m_actualDutyModeParameter;

      public ushort VoltageClassParameter
      {
         get { return m_voltageClassParameter; }
         set
         {
            FailIfImmutable();
            m_voltageClassParameter = value;
         }
      }

      public ushort DutyModeParameter
      {
         get { return m_dutyModeParameter; }
         set
         {
            FailIfImmutable();
            m_dutyModeParameter = value;
         }
      }

      public ushort ActualVoltageClassParameter
      {
         get { return m_actualVoltageClassParameter; }
         set
         {
            FailIfImmutable();
            m_actualVoltageClassParameter = value;
         }
      }

      public ushort ActualDutyModeParameter
      {
         get { return m_actualDutyModeParameter; }
         set
         {
            FailIfImmutable();
            m_actualDutyModeParameter = value;
         }
      }

      public override IFreezable CloneUnfrozen()
      {
         // The initializer writes through the setters, which accept the values because the new
         // object has not been frozen; the copy stays editable until its own Freeze.
         return new RatingTableCatalogData()
                {
                   VoltageClassParameter = VoltageClassParameter,
                   DutyModeParameter = DutyModeParameter,
                   ActualVoltageClassParameter = ActualVoltageClassParameter,
                   ActualDutyModeParameter = ActualDutyModeParameter
                };
      }
   }
}
