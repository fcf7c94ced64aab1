namespace SELDALOR.AutomationInterface.Safety
{
    
    using System.Runtime.Remoting.Messaging;
    using System.CodeDom.Compiler;
    using GsrProjectTemplateBase = SELDALOR.AutomationInterface.CcwSolutionUtilities.T4Templates.CcwSolutionTemplateBase;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 "GsrProjectTemplate.tt"
    [GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "12.0.0.0")]
    public class GsrProjectTemplate : GsrProjectTemplateBase
    {
        private string _ProjectGuidField;

        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            this.Write("<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<Project DefaultTargets=\"Build\" xmlns=\"http:" +
                    "//schemas.microsoft.com/developer/msbuild/2003\">\r\n  <PropertyGroup>\r\n    <Configur" +
                    "ation Condition=\" \'$(Configuration)\' == \'\' \">Debug</Configuration>\r\n    <SchemaV" +
                    "ersion>2.0</SchemaVersion>\r\n    <ProjectGuid>{");
            
            #line 11 "GsrProjectTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(ProjectGuid));
            
            #line default
            #line hidden
            this.Write("}</ProjectGuid>\r\n    <OutputType>Exe</OutputType>\r\n    <RootNamespace>MyRootNamespace</RootNamespace>\r\n" +
                    "    <AssemblyName>MyAssemblyName</AssemblyName>\r\n    <EnableUnmanagedDebugging>false</EnableUnmanagedDebugging>\r\n" +
                    "    <CAMProjectFile>Library.gsr</CAMProjectFile>\r\n  </PropertyGroup>\r\n" +
                    "  <PropertyGroup Condition=\" '$(Configuration)' == 'Debug' \">\r\n    <DebugSymbols>true</DebugSymbols>\r\n" +
                    "    <OutputPath>bin\\Debug\\</OutputPath>\r\n  </PropertyGroup>\r\n" +
                    "  <PropertyGroup Condition=\" '$(Configuration)' == 'Release' \">\r\n    <DebugSymbols>false</DebugSymbols>\r\n" +
                    "    <OutputPath>bin\\Release\\</OutputPath>\r\n  </PropertyGroup>\r\n" +
                    "  <Import Project=\"$(DevEnvDir)\\PackagesToLoad\\Targets\\ZalveLia.ZalveLia5.targets\" />\r\n</Project>\r\n");
            return this.GenerationEnvironment.ToString();
        }
        
        #line 1 "GsrProjectTemplate.tt"

        private string ProjectGuid {
            get {
                return this._ProjectGuidField;
            }
        }

        public virtual void Initialize() {
            if ((this.Errors.HasErrors == false)) {
                bool ProjectGuidValueAcquired = false;
                if (this.Session.ContainsKey("ProjectGuid")) {
                    this._ProjectGuidField = ((string)(this.Session["ProjectGuid"]));
                    ProjectGuidValueAcquired = true;
                }
                if ((ProjectGuidValueAcquired == false)) {
                    object data = CallContext.LogicalGetData("ProjectGuid");
                    if ((data != null)) {
                        this._ProjectGuidField = ((string)(data));
                    }
                }
            }
        }

        #line default
        #line hidden
    }
    
    #line default
    #line hidden
}
