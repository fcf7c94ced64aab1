/*
 * Checks a converted MicroLogix project against the CCW project template library from
 * CCWCamProvider, and supplies the fixed struct and array data types the conversion adds.
 * GetStructureDefinitions asks StructureDataProvider for eight struct definitions and three array
 * definitions read from its embedded XML. Each Report method fetches the template library and
 * takes only the first configuration and first resource of the converted project. It finds their
 * template counterparts by name and logs name clashes or missing function blocks through the
 * shared reporter as build errors or warnings, so the conversion is not stopped. All name matching
 * is case-insensitive under the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf.Control;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using Microsoft.Build.Framework;

namespace ZalveLia.MLConverter.CAMCCW
{
    public static class MappingNameProvider
    {
        /// <summary>
        /// In CCW, we dont have an array named IO, it only has a module called 'localIO module'
        /// In order to mapping IO(n) in MicroLogix to local io module in CCW (Module defined by user),
        /// we declare an array named IOI in CCW.
        /// In CCW, we declare the array IOI as a struct with name IOI.
        /// A ML1000 project imported in CCW will have an array declared with name RIACP and RIXACP
        /// So I name these array struct the same a ML1000 name to avoid interference of these array in CCW.
        /// </summary>
        public const string IoiArrayName = "IOI";
        /// <summary>
        /// These two names are passed to StructureDataProvider.GetArrayDefinition, which looks for
        /// a root/Array node whose name attribute equals this exact text, so the casing must match
        /// the XML resource.
        /// </summary>
        public const string RiAcpArrayName = "RiACP";
        public const string RixAcpArrayName = "RixACP";

        /// <summary>
        /// Gets the definitions of the structure and array data types. Reads them from xml file.
        /// </summary>
        /// <returns>The definitions of the types.</returns>
        public static IEnumerable<ProjectDataTypesDataType> GetStructureDefinitions()
        {
            /*
             * add all to result
             */
            List<ProjectDataTypesDataType> dataTypesList = new List<ProjectDataTypesDataType>
            {
                StructureDataProvider.GetStructureDefinition(StructureDataProvider.TimerNode),
                StructureDataProvider.GetStructureDefinition(StructureDataProvider.CounterNode),
                StructureDataProvider.GetStructureDefinition(StructureDataProvider.ControlNode),
                StructureDataProvider.GetStructureDefinition(StructureDataProvider.PidNode),
                StructureDataProvider.GetStructureDefinition(StructureDataProvider.MgNode),
                StructureDataProvider.GetStructureDefinition(StructureDataProvider.PlsNode),
                StructureDataProvider.GetStructureDefinition(StructureDataProvider.RiNode),
                StructureDataProvider.GetStructureDefinition(StructureDataProvider.RixNode),

                StructureDataProvider.GetArrayDefinition(IoiArrayName),
                StructureDataProvider.GetArrayDefinition(RiAcpArrayName),
                StructureDataProvider.GetArrayDefinition(RixAcpArrayName)
            };

            // The list holds the eight structs first and then IOI, RiACP and RixACP.
            // StructureDataProvider.GetProjectTypes appends it to the project's own data types in
            // this order. Each call builds new definition objects.
            return dataTypesList;
        }

        /// <summary>
        /// Report all errors relating to items defined in tool support file. The errors are throws as strings
        /// which can be collected by the ML1000 converter and shown afterwards.
        /// </summary>
        public static void ReportItemsAlreadyExistingInProjectTemplate(Project xmlProject)
        {
            // The template library is fetched again on every call. Without it nothing can be
            // compared, so the method throws instead of reporting.
            var projectTemplate = CCWCamProvider.GetIsa5Library();
            if (projectTemplate == null)
            {
                throw new InvalidOperationException("Cannot obtain IIsa5Library.");
            }

            // Both sides must be non-null, so a project without defined words skips this check
            // silently. Clashing defined words and data types are logged as errors, while clashing
            // variables and POUs further down are only warnings.
            if (xmlProject.DefineWords != null && projectTemplate.DefinedWords != null)
            {
                foreach (ProjectDefineWordsDefineWord word in xmlProject.DefineWords)
                {
                    bool alreadyExists = false;
                    foreach (ZalveLia.Acf.Control.IAcfDefinedWord iec in projectTemplate.DefinedWords)
                    {
                        // This is a linear, case-insensitive scan of the template for each project
                        // word, so a project word 'Run' clashes with a template word 'RUN'. The
                        // break stops at the first match, so one error is logged per project word
                        // even if several template words match.
                        if (String.Compare(iec.Name, word.Name, StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            alreadyExists = true;
                            break;
                        }
                    }

                    if (alreadyExists)
                    {
                        Report.GetReporter().LogErrorEvent(new BuildErrorEventArgs(null, null, null, 0, 0, 0, 0, string.Format(Globalization.ConversionReportResource.AlreadyExistDefinedWord, word.Name), null, Globalization.ConversionReportResource.AlreadyExistDefinedWord));
                    }
                }
            }

            // The same scan runs over the project's data types. Once
            // StructureDataProvider.XmlProject has been set on this project, these include the
            // structs and arrays it appends.
            if (xmlProject.DataTypes != null && projectTemplate.DataTypes != null)
            {
                foreach (ProjectDataTypesDataType dataType in xmlProject.DataTypes)
                {
                    bool alreadyExists = false;
                    foreach (ZalveLia.Acf.Control.IAcfDataType iec in projectTemplate.DataTypes)
                    {
                        if (String.Compare(iec.Name, dataType.Name, StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            alreadyExists = true;
                            break;
                        }
                    }
                    if (alreadyExists)
                    {
                        Report.GetReporter().LogErrorEvent(new BuildErrorEventArgs(null, null, null, 0, 0, 0, 0, string.Format(Globalization.ConversionReportResource.AlreadyExistDataType, dataType.Name), null, Globalization.ConversionReportResource.AlreadyExistDataType));
                    }
                }
            }
            // projectTemplateGlobalResource is filled from the converted project's first resource,
            // and projectTemplateIsa5Resource is the template resource found under that resource's
            // name. Both stay null unless the project has a configuration with at least one
            // resource.
            Resource projectTemplateGlobalResource = null;
            ZalveLia.ObviFen.Control.Iec61131.IIsa5Resource projectTemplateIsa5Resource = null;

            if (xmlProject.XConfigurations != null && xmlProject.XConfigurations.Any() && projectTemplate.Configurations != null)
            {
                // Only the first configuration is examined, so later configurations are never
                // compared. The template configuration is looked up by this configuration's name.
                Configuration projectConfiguration = xmlProject.XConfigurations.First();
                ZalveLia.ObviFen.Control.Iec61131.IIsa5Configuration configurationIsa5 = CCWCamProvider.GetIsa5Configuration(projectTemplate, projectConfiguration.Name);
                if (projectConfiguration.XResources != null && projectConfiguration.XResources.Any())
                {
                    projectTemplateGlobalResource = projectConfiguration.XResources.First();
                    projectTemplateIsa5Resource = CCWCamProvider.GetIsa5Resource(configurationIsa5, projectTemplateGlobalResource.Name);
                }
            }

            // The variable and POU checks need both the project resource and its template match.
            // If the template has no resource of that name, nothing below is reported.
            if (projectTemplateGlobalResource != null && projectTemplateIsa5Resource != null)
            {
                if (projectTemplateIsa5Resource.Variables != null)
                {
                    // Each global variable of the project resource is compared with the template
                    // resource's variables. A match becomes a warning with the variable name
                    // inserted into the AlreadyExistVariable message.
                    foreach (Variable variable in projectTemplateGlobalResource.GlobalVars)
                    {
                        bool alreadyExists = false;
                        foreach (ZalveLia.Acf.Control.IAcfVariable iec in projectTemplateIsa5Resource.Variables)
                        {
                            if (String.Compare(iec.Name, variable.Name, StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                alreadyExists = true;
                                break;
                            }
                        }

                        if (alreadyExists)
                        {
                            Report.GetReporter().LogWarningEvent(new BuildWarningEventArgs(null, null, null, 0, 0, 0, 0, string.Format(Globalization.ConversionReportResource.AlreadyExistVariable, variable.Name), null, Globalization.ConversionReportResource.AlreadyExistVariable));
                        }
                    }
                }
                if (projectTemplateIsa5Resource.Pous != null)
                {
                    // The project resource's POUs are checked against the template resource's POUs
                    // the same way, and a match is logged as an AlreadyExistProgram warning.
                    foreach (Pou pou in projectTemplateGlobalResource.XPous)
                    {
                        bool alreadyExists = false;
                        foreach (ZalveLia.Acf.Control.IAcfPou iec in projectTemplateIsa5Resource.Pous)
                        {
                            if (String.Compare(iec.Name, pou.Name, StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                alreadyExists = true;
                                break;
                            }
                        }

                        if (alreadyExists)
                        {
                            Report.GetReporter().LogWarningEvent(new BuildWarningEventArgs(null, null, null, 0, 0, 0, 0, string.Format(Globalization.ConversionReportResource.AlreadyExistProgram, pou.Name), null, Globalization.ConversionReportResource.AlreadyExistProgram));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Report all errors relating to items defined in tool support file. The errors are throws as strings
        /// which can be collected by the ML1000 converter and shown afterwards.
        /// </summary>
        public static void ReportItemsMissingInProjectTemplate(Project xmlProject)
        {
            // This uses the same library lookup and first-configuration, first-resource resolution
            // as ReportItemsAlreadyExistingInProjectTemplate. It also takes the target device info
            // from the template configuration.
            var projectTemplate = CCWCamProvider.GetIsa5Library();
            if (projectTemplate == null)
            {
                throw new InvalidOperationException("Cannot obtain IIsa5Library.");
            }
            ZalveLia.ObviFen.DeviceManagement.IIsa5Target projectTemplateTargetIsa5 = null;

            Resource projectTemplateGlobalResource = null;
            ZalveLia.ObviFen.Control.Iec61131.IIsa5Resource projectTemplateIsa5Resource = null;

            if (xmlProject.XConfigurations != null && xmlProject.XConfigurations.Any() && projectTemplate.Configurations != null)
            {
                Configuration projectConfiguration = xmlProject.XConfigurations.First();
                ZalveLia.ObviFen.Control.Iec61131.IIsa5Configuration configurationIsa5 = CCWCamProvider.GetIsa5Configuration(projectTemplate, projectConfiguration.Name);
                // Info is converted with as, so projectTemplateTargetIsa5 is null when Info is not
                // an IIsa5Target. IsAlreadyDefinedInPrjTpl skips null sources.
                projectTemplateTargetIsa5 = ((ZalveLia.Acf.Control.Network.IAcfDeviceNode)configurationIsa5).Info as ZalveLia.ObviFen.DeviceManagement.IIsa5Target;

                if (projectConfiguration.XResources != null && projectConfiguration.XResources.Any())
                {
                    projectTemplateGlobalResource = projectConfiguration.XResources.First();
                    projectTemplateIsa5Resource = CCWCamProvider.GetIsa5Resource(configurationIsa5, projectTemplateGlobalResource.Name);
                }
            }

            if (projectTemplateGlobalResource != null && projectTemplateIsa5Resource != null)
            {
                // POUs are searched in the library, the target and the resource, so a function
                // block defined at any of these three levels counts as present.
                List<IAcfPouCollectionProvider> sources = new List<IAcfPouCollectionProvider>() 
                    { projectTemplate, 
                        projectTemplateTargetIsa5 , 
                        projectTemplateIsa5Resource 
                    };
                //Report 'MicroLogix1000' instructions that are missing from our mapping file
                foreach (var instruction in Singleton<Mapping.Mapping>.Instance.MapConversionData)
                {
                    // JSR is a dummy instruction used when parsing sub-routines (because its created manually). It should not cause a mapping error.
                    if (instruction.Key == "JSR")
                        continue;

                    // Only instructions the parse actually used are checked. An entry with
                    // NumberOfUsage 0 produces no warning even when its function block is absent.
                    if (instruction.Value.NumberOfUsage > 0)
                    {
                        // Only the first rule of the mapping entry is examined. When there are no
                        // conditions, its Name is what must exist in the template.
                        Mapping.Rule ciww = instruction.Value.Rule.First();
                        // any parameter count of FBs greater than a regular instruction type implies that this is a FB and thus present in the CCW library
                        if (ciww.Parameter != null && ciww.Parameter.Length > 1)
                        {
                            // Without conditions, a warning names the rule's function block when
                            // none of the three sources has a POU of that name.
                            if (instruction.Value.Conditions == null)
                            {
                                if (!IsAlreadyDefinedInPrjTpl(sources, ciww.Name))
                                {
                                    Report.GetReporter().LogWarningEvent(new BuildWarningEventArgs(null, null, null, 0, 0, 0, 0, string.Format(Globalization.ConversionReportResource.MissingMappingFBInPrjTemplate, ciww.Name), null, Globalization.ConversionReportResource.MissingMappingFBInPrjTemplate));
                                }
                            }
                            else
                            {
                                foreach (var condition in instruction.Value.Conditions)
                                {
                                    // Each condition is judged on its own: one with an Exchange is
                                    // expected to be absent from the template, and one without is
                                    // expected to be present. For example, Exchange set and the
                                    // name found gives a warning, while Exchange null and the name
                                    // found gives none. The message uses condition.Rule, not
                                    // condition.Name.
                                    bool isMapped = IsAlreadyDefinedInPrjTpl(sources, condition.Name);
                                    bool isExchange = condition.Exchange != null;
                                    if ((isExchange && isMapped) || (!isExchange && !isMapped))
                                    {
                                        Report.GetReporter().LogWarningEvent(new BuildWarningEventArgs(null, null, null, 0, 0, 0, 0, string.Format(Globalization.ConversionReportResource.MissingMappingFBInPrjTemplate, condition.Rule), null, Globalization.ConversionReportResource.MissingMappingFBInPrjTemplate));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private static bool IsAlreadyDefinedInPrjTpl(IEnumerable<IAcfPouCollectionProvider> acfPouCollectionProvider, string ccwInstructionName)
        {
            // Returns true when any non-null provider with a non-null Pous collection has a POU
            // whose name equals ccwInstructionName, ignoring case. The break leaves only the inner
            // loop, so the remaining providers are still scanned, but isMapped never returns to
            // false. Empty or all-null sources give false.
            bool isMapped = false;
            foreach (var objectToParse in acfPouCollectionProvider)
            {
                if (objectToParse != null && objectToParse.Pous != null)
                {
                    foreach (IAcfPou pou in objectToParse.Pous)
                    {
                        if (String.Compare(pou.Name, ccwInstructionName, StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            isMapped = true;
                            break;
                        }
                    }
                }
            }
            return isMapped;
        }

        /// <summary>
        /// Gets the global variables in the project template.
        /// </summary>
        /// <returns>A collection of variables or null</returns>
        public static IEnumerable<ZalveLia.Acf.Control.IAcfVariable> GetGlobalVariables(string configurationName, string resourceName)
        {
            // Returns the template resource's Variables collection itself, or null when the
            // resource or its Variables is null. Callers get null rather than an empty sequence.
            IEnumerable<ZalveLia.Acf.Control.IAcfVariable> returnValue = null;

            ZalveLia.ObviFen.Control.Iec61131.IIsa5Library lib = CCWCamProvider.GetIsa5Library();
            // The configuration and resource are resolved by name through the same CCWCamProvider
            // lookups the Report methods use.
            ZalveLia.ObviFen.Control.Iec61131.IIsa5Configuration config = CCWCamProvider.GetIsa5Configuration(lib, configurationName);
            ZalveLia.ObviFen.Control.Iec61131.IIsa5Resource res = CCWCamProvider.GetIsa5Resource(config, resourceName);

            if (res != null && res.Variables != null)
            {
                returnValue = res.Variables;
            }

            return returnValue;
        }

    }
}
