/*
 * Shows the user text of a DSI module's DPI extensions record as one row, with the project text
 * beside the configured text, and reports equality from that row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.DpiExtensions;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive.Presentation.ViewModels.DSI
{
    public class DsiUserTextViewModel : DsiBaseDifferenceSelection
    {
        public DsiUserTextViewModel()
            : base(typeof(Model.DSI.DpiExtensions.IDsiDpiExtensionsClass).GUID, DeviceSources.Device)
        {
        }
        
        public override bool GuiDisplayShowsEqual
        {
            get
            {
                // The comparison is ordinal, so case matters: "Pump" against "pump" shows as
                // unequal.
                var dataGridDisplayObjects = this.DataGridObjects;
                return
                    String.Equals(dataGridDisplayObjects?.First().ProjectText,
                        dataGridDisplayObjects?.First().ConfiguredText,
                        StringComparison.Ordinal);
            }
        }

        public override IEnumerable<DataGridDisplayObject> DataGridObjects
        {
            get { return GetUserText(); }

        }

        public override string PropertyHeader
        {
            get { return Properties.Resources.Compare_Property; }
        }

        private IEnumerable<DataGridDisplayObject> GetUserText()
        {
            // Null text becomes empty, so a null side and an empty side compare equal. Both
            // records must be DpiExtensionsLiveData or the cast throws.
            var baseData = ((DpiExtensionsLiveData)ProjectRecord).UserText ?? string.Empty;
            var configuredData = ((DpiExtensionsLiveData)ConfiguredRecord).UserText ?? string.Empty;
            yield return new DataGridDisplayObject(Title, baseData, configuredData);
        }
    }
}
