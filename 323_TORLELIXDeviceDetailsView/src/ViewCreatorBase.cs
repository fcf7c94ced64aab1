/*
 * Shared base for view creators. Subclasses fill vm_ lazily in GetControl. GetViewModel exposes
 * it, and Clear disposes it so that the next GetControl starts fresh.
 */
using TORLELIX.DeviceDetailsViewModel;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.View;
using TORLELIX.ServicesProvider;
using System.Windows.Controls;

namespace TORLELIX.DeviceDetailsView
{
    public abstract class ViewCreatorBase : IViewCreator
    {

        protected ViewModelBase vm_;

        protected IDeviceDataManager DataMgr
        {
            // The service is looked up again on every access; the as cast gives null if no
            // matching service is registered.
            get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager; }
        }
        public abstract UserControl GetControl();

        public IViewModel GetViewModel()
        {
            // Returns null before the first GetControl call and after Clear.
            return vm_;
        }

        public virtual void Clear()
        {
            if (vm_!=null)
            {
                vm_.Dispose();
                // Resetting the field makes the next GetControl build a new view model instead of
                // reusing the disposed one.
                vm_ = null;
            }
        }       
     }
}
