/*
 * Exposes a collection of input calibration elements for property-grid browsing, where each
 * element appears as its own property.
 */
using System;
using System.ComponentModel;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using SELDALOR.Micro800.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    public class InputCalibrationCollection : InputConfigElemCollectionBase<InputCalibrationConfigurationElement>
    {

        /// <summary>
        /// Builds one descriptor per element, in index order, from the collection and that
        /// element's index; an empty collection gives an empty set.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
            for (int i = 0; i < this.Count; i++)
            {
                InputCalibrationPropertyDescriptor pd = new InputCalibrationPropertyDescriptor(this, i);
                pdc.Add(pd);
            }
            return pdc;
        }

        public override string ConvertName
        {
            get
            {
                return "InputCalibrationGroups";
            }
        }
    }


    /// <summary>
    /// Adds nothing to its base beyond fixing the collection and element types.
    /// </summary>
    public class InputCalibrationPropertyDescriptor : InputConfigElemPropDescriptorBase<InputCalibrationCollection, InputCalibrationConfigurationElement>
    {
        public InputCalibrationPropertyDescriptor(InputCalibrationCollection coll, int idx) : base(coll, idx)
        {
        }

    }



}
