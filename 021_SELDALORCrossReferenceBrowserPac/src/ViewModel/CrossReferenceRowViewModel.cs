using System;
using System.Windows.Media.Imaging;
using ZalveLia.Acf;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.ObviFen;
using ZalveLia.Workbench.Internal.CrossReference;
using SELDALOR.CrossReferenceBrowserPackage.DIB;
using SELDALOR.CrossReferenceBrowserPackage.Model;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using SELDALOR.Framework.Types;
using SELDALOR.NavigationService;
using Microsoft.VisualStudio.Shell;

namespace SELDALOR.CrossReferenceBrowserPackage.ViewModel
{
    //========================================================================
    // CrossReferenceRowViewModel
    //========================================================================
    public class CrossReferenceRowViewModel
    {
        private string _containerToolTip;
        private CrossReferenceEntryModel _entryModel;
        private const string LocalScope = "Local";
        private static CCWLogger _logger =
            CCWLogger.GetLogger(
                System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        // Cross reference grid Row View Model contructor.  
        public CrossReferenceRowViewModel(CrossReferenceEntryModel entryModel)
        {
            // The tool tip is computed once here, so a later change to the container kind or name
            // is not reflected in ContainerToolTip.
            _entryModel = entryModel;
            _containerToolTip = GetContainerToolTipValue();
        }

        // get the cross reference entry type.
        public CrossReferenceType Type
        {
            get { return _entryModel.Type; }
        }

        // get the cross reference entry name.
        public string Name
        {
            get
            {
                // A non-empty name on the referring element always wins; the type checks below
                // only run when it is null or empty.
                if (!String.IsNullOrEmpty(_entryModel.ReferringElement.Name))
                {
                    return _entryModel.ReferringElement.Name;
                }
                else if (_entryModel.ReferringElement.Element as IAcfPouCall != null)
                {
                    // If ReferringElement is an IAcfPouCall, the name is the pou name.
                    return _entryModel.ReferredElement.Name;
                }
                else if (_entryModel.ReferringElement.Element as IAcfPowerFlowStatement != null)
                {
                    // If ReferringElement is an IAcfPowerFlowStatement node, 
                    // the name is the function name that defines the IAcfPowerFlowStatement Function property
                    // which is the ENO of the expression.  Because there is no properties in the LD model 
                    // that points to the variable that represents the output of the box, this method casts 
                    // the ENO expression into IAcfElementAccess interface and gets the variable name from
                    // it.
                    IAcfElementAccess lDOutputElements = (_entryModel.ReferringElement.Element as IAcfPowerFlowStatement).ENO as IAcfElementAccess;

                    // When ENO is not an element access, this branch falls through to the
                    // element-access check and then to the referred element name.
                    if (lDOutputElements != null)
                    {
                        return lDOutputElements.Reference;
                    }
                }

                // Reached both for elements with no name and for power flow statements whose ENO
                // gives no reference.
                if (_entryModel.ReferringElement.Element as IAcfElementAccess != null)
                {
                    // If ReferringElement is an IAcfElementAccess, the name is the reference name.
                    return(_entryModel.ReferringElement.Element as IAcfElementAccess).Reference;
                }

                // If it's a scl variable reference.
                return _entryModel.ReferredElement.Name;
            }
        }

        // get the Scope of the defined element.
        public string Scope
        {
            get { return _entryModel.ReferredElement.Scope; }
        }

        // Gets the Type of the defined element as human readable string.
        public string TypeString
        {
            get 
            {
                // Types other than the four listed yield an empty caption rather than a fallback
                // text.
                if (_entryModel.ReferredElement.ElementType == CrossReferenceType.Variables)
                {
                    return Core.Globalization.CrossReferenceBrowser.VariableCaption;
                }
                else if (_entryModel.ReferredElement.ElementType == CrossReferenceType.Programs)
                {
                    return Core.Globalization.CrossReferenceBrowser.ProgramCaption;
                }
                else if (_entryModel.ReferredElement.ElementType == CrossReferenceType.Instructions)
                {
                    return Core.Globalization.CrossReferenceBrowser.InstructionCaption;
                }
                else if (_entryModel.ReferredElement.ElementType == CrossReferenceType.DefinedWords)
                {
                    return Core.Globalization.CrossReferenceBrowser.DefineWordCaption;
                }
                else
                {
                    return string.Empty;
                }
             }
        }

        // get native's value of a variable that is valid, has no error and was
        // not an used before variable.
        public string Native
        {
            get { return _entryModel.ReferredElement.Native; }          
        }

        // get data type information of a variable.
        public string Datatype
        {
            get { return _entryModel.ReferredElement.Datatype; }
            
        }

        // get device's value of the host device of a features.
        public string Device
        {
            get { return _entryModel.ReferringElement.Device; }         
        }

        // get container's value of the host object of a features.
        public string Container
        {          
           get { return _entryModel.ReferringElement.Container; }           
        }

        // get location's value of the host object of a code element.
        public string Location
        {
            get { return _entryModel.ReferringElement.Location; }
           
        }

        // get access's value of a variable that is either 'Write', 'Read',
        // 'Declaration' or 'Forbidden'.
        public string Access
        {
            get
            {
                // Only variable rows show an access kind; programs, instructions and defined words
                // always get an empty string, whatever their access value.
                if (_entryModel.Type == CrossReferenceType.Variables)
                {
                    switch (_entryModel.Access)
                    {
                        case WbCrossReferenceKind.Write:
                            {
                                return Core.Globalization.CrossReferenceBrowser.AccessKindWrite;
                            }
                        case WbCrossReferenceKind.Read:
                            {
                                return Core.Globalization.CrossReferenceBrowser.AccessKindRead;
                            }
                        case WbCrossReferenceKind.Declaration:
                            {
                                return Core.Globalization.CrossReferenceBrowser.AccessKindDeclaration;
                            }
                        case WbCrossReferenceKind.WBCC_REFKIND_CALL:
			                {
				                return Core.Globalization.CrossReferenceBrowser.AccessKindInvocation;
			                }
                        case WbCrossReferenceKind.Forbidden:
                            {
                                return Core.Globalization.CrossReferenceBrowser.AccessKindForbidden;
                            }
                        // An access kind not listed above shows as an empty cell instead of
                        // raising.
                        default:
                            {
                                return string.Empty;
                            }
                    }
                       
                }

                return string.Empty;
            }            
        }

        // get comment's value given by a user.
        public string Comment 
        {
            get { return _entryModel.ReferredElement.Comment; }            
        }

        // Gets the symbolic element of the cross reference.
        public IAcfSymbolicElement ReferredSymbolicElement
        {
            get
            {
                return _entryModel.ReferredElement.SymbolicElement;
            }
        }

        // Gets the referring element of the cross reference.
        public IAcfElement ReferringElement
        {
            get
            {
                return _entryModel.ReferringElement.Element;
            }
        }

        // Gets the bitmap image corresponding to the type of the container
        // of the reference.
        public BitmapImage ContainerIcon 
        {
            // Not cached per row: each read looks up the kind, though the image itself is shared
            // through the static fields.
            get { return GetContainerBitmapImage(); }
        }

        // Gets the tool tip corresponding to the image of the container
        // of the reference.
        public string ContainerToolTip
        {
            get { return _containerToolTip; }
        }

        // Goes to the line in the code editor where the cross reference is 
        // defined.
        public void GoToCrossReference()
        {
            // Rows that can navigate through the navigation service use it first; the entry
            // model's own jump is only the fallback.
            if (_entryModel != null)
            {
                if (_entryModel.NavigationInterface != null)
                {
                    INavigationContext context = _entryModel.NavigationInterface.GetNavigateContext();
                    INavigationService navService = Package.GetGlobalService(typeof(SNavigationService)) as INavigationService;
                    // The service is looked up on every call; if it is not registered the cast
                    // yields null and this call throws.
                    navService.NavigateTo(context);
                }
                else
                {
                    // A failed jump is only logged, so the user gets no visible error.
                    if (!_entryModel.GoToCrossReference(ReferringElement))
                    {
                        _logger.ErrorFormat("GoToCrossReference Api returns false");
                    }
                }
            }            
        }

        // Evaluates if the row passes the specified name filter.
        public bool PassesNameFilter(string nameFilter)
        {
            // An empty or null filter passes every row; otherwise the match is a case-insensitive
            // substring, so "mot" matches "Motor1".
            if (!string.IsNullOrEmpty(nameFilter) && Name.IndexOf(nameFilter, StringComparison.OrdinalIgnoreCase) < 0)
            {
                return false;
            }

            return true;
        }

        // Evaluates if the row passes the specified DIB selection context filter.
        // There are 2 cases that need to be handled: (1) If the context is element only, e.g. No context data 
        // member access specified;  (2) If the context is element and its member, such as 
        // element.subelement1.subelement2.
        public bool PassesDIBSelectionContextFilter(DIBItemSelectionContext context, IAcfSymbolicElement symbolicElement)
        {
            // An empty ObjectContext is treated like a null one: the row is matched on names only.
            if (context.ObjectContext == null || context.ObjectContext.Equals(string.Empty))
            {
                // This is the case where the context is element only.  It needs to be checked against
                // the element name and its subelements including arrays.
                if (!Name.Equals(context.SelectedItemName) &&
                    !Name.StartsWith(context.SelectedItemName + ".", StringComparison.OrdinalIgnoreCase) &&
                    !Name.StartsWith(context.SelectedItemName + "[", StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }

                // There need to be another check for variables if the SelectingItemName perfectly matches 
                // with the name.  There could be a case where the there is another variable in a compound 
                // whose type matches with the variable name.  In such case, the context variable needs to
                // be compared against the symbolic element.
                if ((Type == CrossReferenceType.AllTypes || Type == CrossReferenceType.Variables) &&
                    context.ObjectContext != null &&
                    !context.ObjectContext.Equals(symbolicElement))
                {
                    return false;
                }                
            }
            else
            {
                // This is the case where the context is both element and the subelement.
                // It needs to be checked against the element's root.
                var symbol = AcfUtil.GetComplexRootSymbol(ReferredSymbolicElement);
                if (!context.ObjectContext.Equals(symbol))
                {
                    return false;
                }
            }
            return true;
        }

        // Evaluates if the row passes the specified navigation context filter.
        public bool PassesNavigationContextFilter(NavigationContextFilter navigationContextFilter)
        {
            // Compared by reference, so the filter element must be the same instance the root
            // symbol lookup returns.
            if (AcfUtil.GetComplexRootSymbol(ReferredSymbolicElement) != navigationContextFilter.Element)
            {
                return false;
            }

            return true;
        }

        // Gets the tool tip of the container based on the type of the container.
        private string GetContainerToolTipValue()
        {
            string toolTip = string.Empty;
            // Any kind other than LD, FBD or ST is shown as a controller feature page captioned
            // with the container name.
            if (_entryModel.ReferringElement.ContainerKind == ContainerKind.LD)
            {
                toolTip = Core.Globalization.CrossReferenceBrowser.LDIconCaption;
            }
            else if (_entryModel.ReferringElement.ContainerKind == ContainerKind.FBD)
            {
                toolTip = Core.Globalization.CrossReferenceBrowser.FBDIconCaption;
            }
            else if (_entryModel.ReferringElement.ContainerKind == ContainerKind.ST)
            {
                toolTip = Core.Globalization.CrossReferenceBrowser.STIconCaption;
            }
            else
            {
                toolTip = string.Format(Core.Globalization.CrossReferenceBrowser.ControllerFeaturePageToolTipCaption, _entryModel.ReferringElement.Container);
            }
                
            return toolTip;
        }
       
        // Gets the bitmap image of the container based on the type of the container.
        private static BitmapImage _ldImage;
        private static BitmapImage _fbdImage;
        private static BitmapImage _stImage;
        private static BitmapImage _featureImage;
        /// <summary>
        /// Images load lazily once per kind and are shared by all rows through the static fields;
        /// kinds not listed return null, so no icon shows.
        /// </summary>
        private BitmapImage GetContainerBitmapImage()
        {
            switch(_entryModel.ReferringElement.ContainerKind)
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
                case ContainerKind.Others:
                {
                    if (_featureImage == null)
                    {
                        _featureImage = ImageUtility.GetImageFromUri(new Uri(@"pack://application:,,,/SELDALOR.CrossReferenceBrowserPackage;component/Resources/window.png", UriKind.Absolute), 16, 16);
                    }
                    return _featureImage;
                }
                default:
                {
                    return null;
                }
            }

        }
    }
}
