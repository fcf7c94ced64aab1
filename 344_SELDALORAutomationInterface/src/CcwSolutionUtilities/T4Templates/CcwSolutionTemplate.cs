namespace SELDALOR.AutomationInterface.CcwSolutionUtilities.T4Templates
{
    using System.Collections.Generic;
    using System.Collections.Generic;
    
    using SELDALOR.AutomationInterface.Types;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "12.0.0.0")]
    internal class CcwSolutionTemplate : CcwSolutionTemplateBase
    {
#line hidden
        private readonly IEnumerable<CcwProjectBase> _projects;
        private readonly string _ccwSolutionVersion;

        internal CcwSolutionTemplate(IEnumerable<CcwProjectBase> projects, int version)
        {
            _projects = projects;
            _ccwSolutionVersion = string.Format("{0}.0", version);
        }

        public virtual string TransformText()
        {
            this.Write("Microsoft Visual Studio Solution File, Format Version 12.00\r\n# CCW Solution File, CC" +
                    "W Software ");
            
            #line 18 "CcwSolutionTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(_ccwSolutionVersion));
            
            #line default
            #line hidden
            this.Write("\r\nVisualStudioVersion = 12.0.21005.1\r\nMinimumVisualStudioVersion = 10.0.40219.1\r\n");
            
            #line 21 "CcwSolutionTemplate.tt"
            foreach(CcwProjectBase project in _projects) {
            
            #line default
            #line hidden
            this.Write("Project(\"{A6F45E2C-46AC-4E2B-9F75-4E058226B5AB}\") = \"");
            
            #line 22 "CcwSolutionTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(project.ProjectName));
            
            #line default
            #line hidden
            this.Write("\", \"");
            
            #line 22 "CcwSolutionTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(project.ProjectFolderName));
            
            #line default
            #line hidden
            this.Write("\\");
            
            #line 22 "CcwSolutionTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(project.ProjectFileName));
            
            #line default
            #line hidden
            this.Write("\", \"{");
            
            #line 22 "CcwSolutionTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(project.ProjectGuid));
            
            #line default
            #line hidden
            this.Write("}\"\r\nEndProject\r\n");
            
            #line 24 "CcwSolutionTemplate.tt"
            }
            
            #line default
            #line hidden
            this.Write("Global\r\n\tGlobalSection(SolutionConfigurationPlatforms) = preSolution\r\n\t\tOnline|Any " +
                    "CPU = Online|Any CPU\r\n\tEndGlobalSection\r\n\tGlobalSection(ProjectConfiguration" +
                    "Platforms) = postSolution\t\t\t\r\n");
            
            #line 29 "CcwSolutionTemplate.tt"
            foreach (CcwProjectBase project in _projects) { 
            
            #line default
            #line hidden
            this.Write("        {");
            
            #line 30 "CcwSolutionTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(project.ProjectGuid));
            
            #line default
            #line hidden
            this.Write("}.Online|Any CPU.ActiveCfg = Online|Any CPU\r\n");
            
            #line 31 "CcwSolutionTemplate.tt"
            if (project.IsBuildInCCW) {
            
            #line default
            #line hidden
            this.Write("        {");
            
            #line 32 "CcwSolutionTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(project.ProjectGuid));
            
            #line default
            #line hidden
            this.Write("}.Online|Any CPU.Build.0 = Online|Any CPU\r\n");
            
            #line 33 "CcwSolutionTemplate.tt"
            }; }
            
            #line default
            #line hidden
            this.Write("EndGlobalSection\r\n\tGlobalSection(SolutionProperties) = preSolution\r\n\t\tHideSolut" +
                    "ionNode = FALSE\r\n\tEndGlobalSection\r\nEndGlobal\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
}
