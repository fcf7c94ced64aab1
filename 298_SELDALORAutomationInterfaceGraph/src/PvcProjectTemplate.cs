/*
 * Emits the text of an MSBuild project file whose only varying value is the project GUID.
 * Initialize must run first to fill that GUID: it comes from the Session dictionary when that
 * holds a ProjectGuid key, and otherwise from the logical call context. TransformText then writes
 * the fixed XML around the GUID and returns the accumulated output.
 */
namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    using System;
    using PvcProjectTemplateBase = SELDALOR.AutomationInterface.CcwSolutionUtilities.T4Templates.CcwSolutionTemplateBase;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "12.0.0.0")]
    public class PvcProjectTemplate : PvcProjectTemplateBase
    {
        private string _ProjectGuidField;

        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            this.Write("<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<Project DefaultTargets=\"Build\" xmlns=");
            this.Write("\"http://schemas.microsoft.com/developer/msbuild/2003\">\r\n  <PropertyGroup>\r\n    <Con" +
                    "figuration Condition=\" \'$(Configuration)\' == \'\' \">Debug</Configuration>\r\n    <Schema" +
                    "Version>2.0</SchemaVersion>\r\n    <ProjectGuid>{");
            // The GUID is written between literal braces, so the supplied value must be the bare
            // GUID text without braces of its own.
            this.Write(this.ToStringHelper.ToStringWithCulture(ProjectGuid));
            // The CAM project file is set to Library.pvc and a targets file is imported from the
            // IDE's packages folder; everything except the GUID is constant.
            this.Write("}</ProjectGuid>\r\n    <OutputType>Exe</OutputType>\r\n    <RootNamespace>MyRootNamespac" +
                    "e</RootNamespace>\r\n    <AssemblyName>MyAssemblyName</AssemblyName>\r\n    <EnableUnman" +
                    "agedDebugging>false</EnableUnmanagedDebugging>\r\n    <CAMProjectFile>Library.pvc</C" +
                    "AMProjectFile>\r\n  </PropertyGroup>\r\n  <PropertyGroup Condition=\" \'$(Configuration)\'" +
                    " == \'Debug\' \">\r\n    <DebugSymbols>true</DebugSymbols>\r\n    <OutputPath>bin\\Debug\\</Ou" +
                    "tputPath>\r\n  </PropertyGroup>\r\n  <PropertyGroup Condition=\" \'$(Configuration)\' == \'Re" +
                    "lease\' \">\r\n    <DebugSymbols>false</DebugSymbols>\r\n    <OutputPath>bin\\Release\\</Outpu" +
                    "tPath>\r\n  </PropertyGroup>\r\n  <Import Project=\"$(DevEnvDir)\\PackagesToLoad\\Targets\\I" +
                    "SaGRAF.ZalveLia5.targets\" />\r\n</Project>");
            return this.GenerationEnvironment.ToString();
        }
        private string ProjectGuid
        {
            get
            {
                return this._ProjectGuidField;
            }
        }
        
        public virtual void Initialize()
        {
            // When errors are already recorded, nothing is read and the GUID field keeps its prior
            // value.
            if ((this.Errors.HasErrors == false))
            {
                bool projectGuidValueAcquired = false;
                if (this.Session.ContainsKey("ProjectGuid"))
                {
                    // A session value that is not a string makes this cast throw
                    // InvalidCastException.
                    this._ProjectGuidField = ((string)(this.Session["ProjectGuid"]));
                    projectGuidValueAcquired = true;
                }
                if ((projectGuidValueAcquired == false))
                {
                    // Fallback for callers that pass the GUID through CallContext instead of the
                    // session; if neither source has it, the field stays unset.
                    object data = System.Runtime.Remoting.Messaging.CallContext.LogicalGetData("ProjectGuid");
                    if ((data != null))
                    {
                        this._ProjectGuidField = ((string)(data));
                    }
                }
            }
        }
    }
}
