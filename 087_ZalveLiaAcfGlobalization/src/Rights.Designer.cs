namespace ZalveLia.Acf.Globalization
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Rights
    {
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Rights()
        {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("ZalveLia.Acf.Globalization.Rights", typeof(Rights).Assembly);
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
        
        public static string SecurityException
        {
            get
            {
                return ResourceManager.GetString("SecurityException", resourceCulture);
            }
        }
        
        public static string InvalidAcfFeaturePermissionAccess
        {
            get
            {
                return ResourceManager.GetString("InvalidAcfFeaturePermissionAccess", resourceCulture);
            }
        }
        
        public static string InvalidTargetType
        {
            get
            {
                return ResourceManager.GetString("InvalidTargetType", resourceCulture);
            }
        }
    }
}
