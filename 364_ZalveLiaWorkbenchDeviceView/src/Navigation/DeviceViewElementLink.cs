/*
 * A device-view link that also carries one named part, and raises a property-change notification
 * only when a different part is assigned.
 */
using System.Linq.Expressions;

using ZalveLia.Acf;

namespace ZalveLia.Workbench.DeviceView.Navigation
{
    public class DeviceViewElementLink : DeviceViewLink
    {
        #region Fields
        IAcfNamedPart _element;

        #endregion

        #region Properties

        public IAcfNamedPart Element
        {
            get
            {
                return _element;
            }
            set
            {
                // Reference comparison, so reassigning the same instance raises nothing.
                if (_element != value)
                {
                    _element = value;
                    NotifyPropertyChanged(() => Element);
                }
            }
        }

        #endregion

    }
}
