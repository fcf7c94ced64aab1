/*
 * Exposes the alarms part of the status and event module as its own module-data object, keyed by
 * the alarms GUID defined on DpiStatusEventClass. DefinitionData holds nothing locally but reads
 * and writes AlarmsDefinitionData on the status event object in the owner's data, so both views
 * share one definition. It publishes no changing data, and every TryGetChangingData call fails.
 */
namespace LORLEVEX.Model.DPI.StatusEvent
{
    using System;
    using SD = LORLEVEX.Model.StdDrive;
    using Properties = LORLEVEX.Model.DPI.Properties;
    using LORLEVEX.Utilities;

    internal class DpiAlarmsClass : DpiModuleData,
            IDpiAlarmsClass
    {
        /// <summary>
        /// Alarms object INSTANCE (e.g. "F613A62F-FFB9-4c45-9539-399A23B1224C")
        /// </summary>
        public DpiAlarmsClass()
            : base(new Guid(DpiStatusEventClass.IDpiAlarmsGuid))
        {
        }

        public override bool IsSupported
        {
            get
            {
                // Bootloader objects do not exist, so do not consider AlarmsClass as supported.
                //
                if (this.DeviceInfo.SupportBits.Data.Value.HasFlag(DpiProductSupportOptions.DeviceInBootMode))
                {
                    return false;
                }

                // Outside boot mode, support depends on the AlarmObj constant option, the same
                // flag DpiStatusEventClass checks before building an alarm item.
                return this.DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.AlarmObj);
            }
        }

        public AlarmsDefinitionData DefinitionData
        {
            get
            {
                return Owner.Data.GetValue_NoInitialize<IDpiStatusEventClass>().AlarmsDefinitionData;
            }
            set
            {
                Owner.Data.GetValue_NoInitialize<IDpiStatusEventClass>().AlarmsDefinitionData = value;
            }
        }

        public override bool TryGetChangingData(String pathId, out LORLEVEX.Model.Core.IChangingData changingData)
        {
            changingData = null;
            return false;
        }

        public override String Description
        {
            get
            {
                return Properties.Resources.Alarms_Description;
            }
        }

        #region CacheableObject methods

        protected override LORLEVEX.Model.Core.CacheableObject CloneWithoutData()
        {
            // A bare instance is enough here, since the definition data lives on the status event
            // object and is not held by this class.
            return new DpiAlarmsClass();
        }

        #endregion
    }
}
