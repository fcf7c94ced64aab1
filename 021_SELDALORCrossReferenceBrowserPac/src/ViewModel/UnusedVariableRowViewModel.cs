using System;
using System.Reflection;
using System.Windows.Media.Imaging;
using ZalveLia.Acf;
using SELDALOR.CrossReferenceBrowserPackage.Model;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.CrossReferenceBrowserPackage.ViewModel
{
    /// <summary>
    /// Row view model of an unused variable.
    /// </summary>
    public class UnusedVariableRowViewModel
    {
        private static CCWLogger _logger =
        CCWLogger.GetLogger(
            MethodBase.GetCurrentMethod().DeclaringType);

        private UnusedVariableElementModel _entryModel;

        /// <summary>
        /// Static and loaded lazily, so every row shares one image per kind for the life of the
        /// process.
        /// </summary>
        private static BitmapImage _ldImage;
        private static BitmapImage _fbdImage;
        private static BitmapImage _stImage;

        private string _containerToolTip;

        /// <summary>
        /// Unused Variable Row View Model contructor.  
        /// </summary>
        public UnusedVariableRowViewModel(UnusedVariableElementModel entryModel)
        {
            // The tool tip is fixed at construction; kinds other than LD, FBD or ST get an empty
            // tool tip.
            _entryModel = entryModel;
            _containerToolTip = GetContainerToolTipValue();
        }

        /// <summary>
        /// Gets the unused variable element  name.
        /// </summary>
        public string Name
        {
            get { return _entryModel.Name; }
        }

        /// <summary>
        /// Gets the unsused variable element's native value.
        /// </summary>
        public string Native
        {
            get { return _entryModel.Native; }
        }

        /// <summary>
        /// Gets the unused variable element's scope.
        /// </summary>
        public string Scope
        {
            get { return _entryModel.Scope; }
        }

        /// <summary>
        /// Gets the data type information of the unused variable element.
        /// </summary>
        public string Datatype
        {
            get { return _entryModel.Datatype; }

        }

        /// <summary>
        /// Gets the device's value of the host device of a features.
        /// </summary>
        public string Device
        {
            get { return _entryModel.Device; }
        }

        /// <summary>
        /// Gets container's value of the host object of a features.
        /// </summary>
        public string Container
        {
            get { return _entryModel.Container; }
        }

        /// <summary>
        /// Gets the symbolic element of the defined variable of an unused variable.
        /// </summary>
        public IAcfSymbolicElement ReferredSymbolicElement
        {
            get
            {
                return _entryModel.SymbolicElement;
            }
        }

        /// <summary>
        /// Gets the bitmap image corresponding to the type of the container
        /// of the reference.
        /// </summary>
        public BitmapImage ContainerIcon
        {
            get { return GetContainerBitmapImage(); }
        }

        /// <summary>
        /// Gets the tool tip corresponding to the image of the container
        /// of the reference.
        /// </summary>
        public string ContainerToolTip
        {
            get { return _containerToolTip; }
        }


        /// <summary>
        /// Gets the bitmap image of the container based on the type of the container.
        /// </summary>
        private BitmapImage GetContainerBitmapImage()
        {
            // Unlike the cross-reference row, there is no feature-page image here, so Others and
            // any other kind show no icon.
            switch (_entryModel.ContainerKind)
            {
                case ContainerKind.LD:
                    {
                        if (_ldImage == null)
                        {
                            _ldImage = ImageUtility.GetImageFromUri(new Uri(@"pack://application:,,,/SELDALOR.CrossReferenceBrowserPackage;component/Resources/ld.png", UriKind.Absolute), 16, 16);
                        }
                        return _ldImage;
                    }
                case ContainerKind.ST:
                    {
                        if (_stImage == null)
                        {
                            _stImage = ImageUtility.GetImageFromUri(new Uri(@"pack://application:,,,/SELDALOR.CrossReferenceBrowserPackage;component/Resources/st.png", UriKind.Absolute), 16, 16);
                        }
                        return _stImage;
                    }
                case ContainerKind.FBD:
                    {
                        if (_fbdImage == null)
                        {
                            _fbdImage = ImageUtility.GetImageFromUri(new Uri(@"pack://application:,,,/SELDALOR.CrossReferenceBrowserPackage;component/Resources/fbd.png", UriKind.Absolute), 16, 16);
                        }
                        return _fbdImage;
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Gets the tool tip of the container based on the type of the container.
        /// </summary>
        private string GetContainerToolTipValue()
        {
            string toolTip = string.Empty;
            if (_entryModel.ContainerKind == ContainerKind.LD)
            {
                toolTip = Core.Globalization.CrossReferenceBrowser.LDIconCaption;
            }
            else if (_entryModel.ContainerKind == ContainerKind.FBD)
            {
                toolTip = Core.Globalization.CrossReferenceBrowser.FBDIconCaption;
            }
            else if (_entryModel.ContainerKind == ContainerKind.ST)
            {
                toolTip = Core.Globalization.CrossReferenceBrowser.STIconCaption;
            }

            return toolTip;
        }

    }
}
