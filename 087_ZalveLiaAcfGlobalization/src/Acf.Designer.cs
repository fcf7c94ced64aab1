namespace ZalveLia.Acf.Globalization
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Acf
    {
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Acf()
        {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("ZalveLia.Acf.Globalization.Acf", typeof(Acf).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        
        public static string AccesPathDenied
        {
            get
            {
                return ResourceManager.GetString("AccesPathDenied", resourceCulture);
            }
        }
        
        public static string AcfAliasNameEqualsOriginal
        {
            get
            {
                return ResourceManager.GetString("AcfAliasNameEqualsOriginal", resourceCulture);
            }
        }
        
        public static string AcfAliasOriginalAlreadyAlias
        {
            get
            {
                return ResourceManager.GetString("AcfAliasOriginalAlreadyAlias", resourceCulture);
            }
        }
        
        public static string AcfCollectionMissingFactory
        {
            get
            {
                return ResourceManager.GetString("AcfCollectionMissingFactory", resourceCulture);
            }
        }
        
        public static string AcfCompositionSettingsLoadFailed
        {
            get
            {
                return ResourceManager.GetString("AcfCompositionSettingsLoadFailed", resourceCulture);
            }
        }
        
        public static string CannotPerformQueryEditOnNonQueryEditPart
        {
            get
            {
                return ResourceManager.GetString("CannotPerformQueryEditOnNonQueryEditPart", resourceCulture);
            }
        }
        
        public static string CannotSuspendNonSuspendablePart
        {
            get
            {
                return ResourceManager.GetString("CannotSuspendNonSuspendablePart", resourceCulture);
            }
        }
        
        public static string CreatePartDisabled
        {
            get
            {
                return ResourceManager.GetString("CreatePartDisabled", resourceCulture);
            }
        }
        
        public static string DeleteLibrary
        {
            get
            {
                return ResourceManager.GetString("DeleteLibrary", resourceCulture);
            }
        }
        
        public static string DeleteWarning
        {
            get
            {
                return ResourceManager.GetString("DeleteWarning", resourceCulture);
            }
        }
        
        public static string DelimiterUnexpected
        {
            get
            {
                return ResourceManager.GetString("DelimiterUnexpected", resourceCulture);
            }
        }
        
        public static string Direction
        {
            get
            {
                return ResourceManager.GetString("Direction", resourceCulture);
            }
        }
        
        public static string DocumentClosed
        {
            get
            {
                return ResourceManager.GetString("DocumentClosed", resourceCulture);
            }
        }
        
        public static string EolUnexpected
        {
            get
            {
                return ResourceManager.GetString("EolUnexpected", resourceCulture);
            }
        }
        
        public static string ErrorSeeLogForDetails
        {
            get
            {
                return ResourceManager.GetString("ErrorSeeLogForDetails", resourceCulture);
            }
        }
        
        public static string InvalidAddNewItemOperation
        {
            get
            {
                return ResourceManager.GetString("InvalidAddNewItemOperation", resourceCulture);
            }
        }
        
        public static string InvalidClearItemOperation
        {
            get
            {
                return ResourceManager.GetString("InvalidClearItemOperation", resourceCulture);
            }
        }
        
        public static string InvalidDocumentMoniker
        {
            get
            {
                return ResourceManager.GetString("InvalidDocumentMoniker", resourceCulture);
            }
        }
        
        public static string InvalidInsertItemOperation
        {
            get
            {
                return ResourceManager.GetString("InvalidInsertItemOperation", resourceCulture);
            }
        }
        
        public static string InvalidMoveItemOperation
        {
            get
            {
                return ResourceManager.GetString("InvalidMoveItemOperation", resourceCulture);
            }
        }
        
        public static string InvalidRemoveItemOperation
        {
            get
            {
                return ResourceManager.GetString("InvalidRemoveItemOperation", resourceCulture);
            }
        }
        
        public static string InvalidReplaceItemOperation
        {
            get
            {
                return ResourceManager.GetString("InvalidReplaceItemOperation", resourceCulture);
            }
        }
        
        public static string InvalidVariableKind
        {
            get
            {
                return ResourceManager.GetString("InvalidVariableKind", resourceCulture);
            }
        }
        
        public static string NonModifiable
        {
            get
            {
                return ResourceManager.GetString("NonModifiable", resourceCulture);
            }
        }
        
        public static string NonModifiableName
        {
            get
            {
                return ResourceManager.GetString("NonModifiableName", resourceCulture);
            }
        }
        
        public static string ProjectNotSave
        {
            get
            {
                return ResourceManager.GetString("ProjectNotSave", resourceCulture);
            }
        }
        
        public static string SolutionNotSave
        {
            get
            {
                return ResourceManager.GetString("SolutionNotSave", resourceCulture);
            }
        }
        
        public static string UnableBindDocument
        {
            get
            {
                return ResourceManager.GetString("UnableBindDocument", resourceCulture);
            }
        }
        
        public static string UnableLoadDocument
        {
            get
            {
                return ResourceManager.GetString("UnableLoadDocument", resourceCulture);
            }
        }
        
        public static string UnexpectedListItemType
        {
            get
            {
                return ResourceManager.GetString("UnexpectedListItemType", resourceCulture);
            }
        }
        
        public static string UnrecheableMainDocumentManager
        {
            get
            {
                return ResourceManager.GetString("UnrecheableMainDocumentManager", resourceCulture);
            }
        }
        
        public static string WarningDirectoryNotEmpty
        {
            get
            {
                return ResourceManager.GetString("WarningDirectoryNotEmpty", resourceCulture);
            }
        }
    }
}
