/*
 * Visitor for offline value changes that keeps all base behaviour except one: an OnlineFull change
 * is spread over the whole item through PropagateOnlineFullToWholeItem.
 */
namespace LORLEVEX.Model.DPI.Parameters
{
    internal partial class DpiParametersClass
    {
        #region Internal Class OfflineValuePropagationVisitor
        private partial class OfflineValuePropagationVisitor : BasePropagateVisitor
        {
            public OfflineValuePropagationVisitor(PropagateData propagateData, DpiParametersClass manager) :
                base(propagateData, manager)
            {
            }

#region Overriden functions            
            public override void PropagateOnlineFull(IDpiParameterItem parameterItem)
            {
                PropagateOnlineFullToWholeItem(parameterItem);
            }
#endregion
        }
        #endregion
    }
}
