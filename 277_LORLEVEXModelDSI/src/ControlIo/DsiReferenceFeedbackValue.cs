/*
 * Holds a port's reference and feedback definition as a changing value that carries the
 * DsiReferenceFeedback object itself, with no display text or numeric form.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.Model.DSI.ControlIo
{
    internal class DsiReferenceFeedbackValue : BasicChangingData<DsiReferenceFeedback, IDsiControlIoClass>,
        IDsiRefFdbkDefinitionValue
    {
        public const string PathName = "ReferenceFeedback";
        public DsiReferenceFeedbackValue(IDsiControlIoClass manager) : base(manager, PathName)
        {
        }

        public override Datum<DsiReferenceFeedback> GetData(DsiReferenceFeedback value, DateTime utcTimeStamp)
        {
            // The text is empty and no numeric value is passed to the Datum constructor.
            return new Datum<DsiReferenceFeedback>(value, String.Empty, utcTimeStamp);
        }

        public override string Description
        {
            get { return Properties.Resources.Desc_RefFdbkDef; }
        }

        public override Datum<DsiReferenceFeedback> Default
        {
            get
            {
                // The default pairs two new parameter descriptors with empty strings and zero
                // values, stamped with DateTime.MinValue.
                var defValue = new DsiReferenceFeedback(new DsiParameterDescriptor(), String.Empty, 0, 0,
                    new DsiParameterDescriptor(), String.Empty, 0, 0, 0);

                return GetData(defValue, DateTime.MinValue);
            }
        }
    }

}
