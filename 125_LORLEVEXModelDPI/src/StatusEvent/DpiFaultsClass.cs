/*
 * Exposes the faults part of the status and event module as a module-data object keyed by the
 * faults GUID. Its definition is not stored here: DefinitionData reads and writes
 * FaultsDefinitionData on the status event object in the owner's data. Unlike the alarms object it
 * needs no support flag, and only boot mode disables it.
 */
namespace LORLEVEX.Model.DPI.StatusEvent
{
    using System;
    using SD = LORLEVEX.Model.StdDrive;
    using Properties = LORLEVEX.Model.DPI.Properties;
    using LORLEVEX.Utilities;

    internal class DpiFaultsClass : DpiModuleData,
            IDpiFaultsClass
    {
        public DpiFaultsClass()
            : base(new Guid(DpiStatusEventClass.IDpiFaultsGuid))
        {
        }

        public override bool IsSupported
        {
            get
            {
                if (this.DeviceInfo.SupportBits.Data.Value.HasFlag(DpiProductSupportOptions.DeviceInBootMode))
                {
                    return false;
                }

                return true;
            }
        }

        public FaultsDefinitionData DefinitionData
        {
            get
            {
                return Owner.Data.GetValue_NoInitialize<IDpiStatusEventClass>().FaultsDefinitionData;
            }
            set
            {
                Owner.Data.GetValue_NoInitialize<IDpiStatusEventClass>().FaultsDefinitionData = value;
            }
        }

        public override bool TryGetChangingData(String pathId, out LORLEVEX.Model.Core.IChangingData changingData)
        {
            // No changing data is published at this level, so every path lookup fails with a null
            // result.
            changingData = null;
            return false;
        }

        public override String Description
        {
            get
            {
                return Properties.Resources.Faults_Description;
            }
        }

        #region CacheableObject methods

        protected override LORLEVEX.Model.Core.CacheableObject CloneWithoutData()
        {
            // A bare instance is enough, because the definition lives on the status event object.
            return new DpiFaultsClass();
        }

        #endregion
    }
}
