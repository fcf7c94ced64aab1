namespace ZalveLia.Acf.Globalization
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Authoring
    {
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Authoring()
        {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("ZalveLia.Acf.Globalization.Authoring", typeof(Authoring).Assembly);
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
        
        public static string AccessDenied
        {
            get
            {
                return ResourceManager.GetString("AccessDenied", resourceCulture);
            }
        }
        
        public static string AddToSolution
        {
            get
            {
                return ResourceManager.GetString("AddToSolution", resourceCulture);
            }
        }
        
        public static string BindError
        {
            get
            {
                return ResourceManager.GetString("BindError", resourceCulture);
            }
        }
        
        public static string Break
        {
            get
            {
                return ResourceManager.GetString("Break", resourceCulture);
            }
        }
        
        public static string Browse
        {
            get
            {
                return ResourceManager.GetString("Browse", resourceCulture);
            }
        }
        
        public static string Cancel
        {
            get
            {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string Copy2Of
        {
            get
            {
                return ResourceManager.GetString("Copy2Of", resourceCulture);
            }
        }
        
        public static string CopyOf
        {
            get
            {
                return ResourceManager.GetString("CopyOf", resourceCulture);
            }
        }
        
        public static string CreateDirectoryForSolution
        {
            get
            {
                return ResourceManager.GetString("CreateDirectoryForSolution", resourceCulture);
            }
        }
        
        public static string CreateNewSolution
        {
            get
            {
                return ResourceManager.GetString("CreateNewSolution", resourceCulture);
            }
        }
        
        public static string Details
        {
            get
            {
                return ResourceManager.GetString("Details", resourceCulture);
            }
        }
        
        public static string ErrorLoadingProject
        {
            get
            {
                return ResourceManager.GetString("ErrorLoadingProject", resourceCulture);
            }
        }
        
        public static string GenerateReport
        {
            get
            {
                return ResourceManager.GetString("GenerateReport", resourceCulture);
            }
        }
        
        public static string GenerateReportAttachScreenshot
        {
            get
            {
                return ResourceManager.GetString("GenerateReportAttachScreenshot", resourceCulture);
            }
        }
        
        public static string GenerateReportConfidentiality
        {
            get
            {
                return ResourceManager.GetString("GenerateReportConfidentiality", resourceCulture);
            }
        }
        
        public static string GenerateReportInformationMightBeLost
        {
            get
            {
                return ResourceManager.GetString("GenerateReportInformationMightBeLost", resourceCulture);
            }
        }
        
        public static string GenerateReportNeedsToClose
        {
            get
            {
                return ResourceManager.GetString("GenerateReportNeedsToClose", resourceCulture);
            }
        }
        
        public static string GenerateReportPleaseTell
        {
            get
            {
                return ResourceManager.GetString("GenerateReportPleaseTell", resourceCulture);
            }
        }
        
        public static string GenerateReportTitle
        {
            get
            {
                return ResourceManager.GetString("GenerateReportTitle", resourceCulture);
            }
        }
        
        public static string Information
        {
            get
            {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        public static string KeyNotFound
        {
            get
            {
                return ResourceManager.GetString("KeyNotFound", resourceCulture);
            }
        }
        
        public static string Location
        {
            get
            {
                return ResourceManager.GetString("Location", resourceCulture);
            }
        }
        
        public static string Name
        {
            get
            {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NameField
        {
            get
            {
                return ResourceManager.GetString("NameField", resourceCulture);
            }
        }
        
        public static string NameLengthError
        {
            get
            {
                return ResourceManager.GetString("NameLengthError", resourceCulture);
            }
        }
        
        public static string Ok
        {
            get
            {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        public static string ProductSupportMessage
        {
            get
            {
                return ResourceManager.GetString("ProductSupportMessage", resourceCulture);
            }
        }
        
        public static string ProductSupportMessageWithoutEmail
        {
            get
            {
                return ResourceManager.GetString("ProductSupportMessageWithoutEmail", resourceCulture);
            }
        }
        
        public static string ReportDirectory
        {
            get
            {
                return ResourceManager.GetString("ReportDirectory", resourceCulture);
            }
        }
        
        public static string ReportName
        {
            get
            {
                return ResourceManager.GetString("ReportName", resourceCulture);
            }
        }
        
        public static string ReportSummaryText
        {
            get
            {
                return ResourceManager.GetString("ReportSummaryText", resourceCulture);
            }
        }
        
        public static string SaveProjectAs
        {
            get
            {
                return ResourceManager.GetString("SaveProjectAs", resourceCulture);
            }
        }
        
        public static string SaveProjectAsTitle
        {
            get
            {
                return ResourceManager.GetString("SaveProjectAsTitle", resourceCulture);
            }
        }
        
        public static string SaveSolutionAs
        {
            get
            {
                return ResourceManager.GetString("SaveSolutionAs", resourceCulture);
            }
        }
        
        public static string SaveSolutionAsTitle
        {
            get
            {
                return ResourceManager.GetString("SaveSolutionAsTitle", resourceCulture);
            }
        }
        
        public static string Solution
        {
            get
            {
                return ResourceManager.GetString("Solution", resourceCulture);
            }
        }
        
        public static string SolutionName
        {
            get
            {
                return ResourceManager.GetString("SolutionName", resourceCulture);
            }
        }
        
        public static string SymbolicElementTypeNotSupported
        {
            get
            {
                return ResourceManager.GetString("SymbolicElementTypeNotSupported", resourceCulture);
            }
        }
        
        public static string UnhandledExceptionWhileSavingFile
        {
            get
            {
                return ResourceManager.GetString("UnhandledExceptionWhileSavingFile", resourceCulture);
            }
        }
        
        public static string VscInfoExpected
        {
            get
            {
                return ResourceManager.GetString("VscInfoExpected", resourceCulture);
            }
        }
    }
}
