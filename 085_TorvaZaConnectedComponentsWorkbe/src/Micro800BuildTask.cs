/*
 * Finds which programs of the current Micro800 project use an explicit user-defined function
 * block, either directly or through other function blocks that embed one. IsExplicitUDFBConfig
 * reads all POUs of the current resource and separates programs from function blocks. It grows the
 * set of explicit blocks from the names in ExplicitUDFBName by following variable data types, then
 * collects each program that declares a variable of one of those blocks. Derived tasks implement
 * Execute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using System.ComponentModel.Composition;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Acf.Control;
using SELDALOR.CCWShellUtilities;


namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    public abstract class Micro800BuildTask : ICCWBuildTask
    {
        /// <summary>
        /// Set by derived classes, as MotionBuildTask does in its constructor; this class never
        /// reads it.
        /// </summary>
        protected CIPObject cipObject;
        /// <summary>
        /// Seed names of explicit blocks. They are matched with case-sensitive List.Contains
        /// against ToUpper() results, so only upper-case entries can match. This class reads the
        /// list but never assigns it.
        /// </summary>
        protected List<string> ExplicitUDFBName;
        public abstract List<Micro800BuildError> Execute();

        /// <summary>
        /// Does nothing when the sender is not a Micro800BuildError.
        /// </summary>
        protected void NavigateError(object sender, EventArgs e)
        {
            Micro800BuildError buildError = sender as Micro800BuildError;
            if (buildError != null)
            {
                buildError.OnNavigate();
            }
        }

        /// <summary>
        /// Appends to the caller's progName. A program is added once per matching variable and once
        /// per explicit block it uses, so duplicates are possible. Returns true whenever progName
        /// is non-empty afterwards, even if the only entries were there before the call.
        /// </summary>
        public bool IsExplicitUDFBConfig(List<string> progName)
        {
            List<IAcfPou> pouList = GetCurrentPouList();
            List<IAcfPou> programList = GetProgramList(pouList);

            if (programList == null || !programList.Any())
                return false;

            // Null means the project has no function blocks at all; an empty list means none of
            // them is explicit.
            List<IAcfPou> explicitUDFBList = GetExplicitUDFBList(pouList);
            if (explicitUDFBList == null || !explicitUDFBList.Any())
            {
                return false;
            }

            foreach (var explicitUDFB in explicitUDFBList)
            {
                // Example: ExplicitUDFBName is {"A"}, block B holds a variable of type A, and
                // block C holds one of type B. The explicit list is then A, B, C, so a program
                // declaring a variable of type C is collected on the pass for C.
                List<IAcfPou> explicitRelatedProgramList = GetExplicitRelatedProgram(programList, explicitUDFB.Name.ToUpper());
                if (explicitRelatedProgramList != null && explicitRelatedProgramList.Any())
                {
                    List<string> explicitProgramName = GetProgramName(explicitRelatedProgramList);
                    if (explicitProgramName != null && explicitProgramName.Any())
                    {
                        progName.AddRange(explicitProgramName);
                    }
                }
            }

            return progName.Any();
        }

        /// <summary>
        /// Get Current POU.
        /// </summary>
        public virtual List<IAcfPou> GetCurrentPouList()
        {
            // Returns null when the resource is missing or is not an ZalveLia 5 resource.
            Isa5Resource resource = Micro800Utility.GetMicro800Resource() as Isa5Resource;
            // The as-cast gives null both for a missing resource and for one of another type. A
            // null POU list makes IsExplicitUDFBConfig return false.
            if (resource != null)
            {
                return resource.Pous.ToList();
            }

            return null;
        }

        protected List<string> GetProgramName(List<IAcfPou> programList)
        {
            if (programList == null || !programList.Any())
            {
                return null;
            }
            return programList.Select((program) => { return program.Name; }).ToList();
        }

        private List<IAcfPou> GetProgramList(List<IAcfPou> pouList)
        {
            if (pouList != null)
                return pouList.Where(item => item.Kind == AcfPouKind.Program).ToList();
            else
                return null;
        }

        private List<IAcfPou> GetExplicitUDFBList(List<IAcfPou> pouList)
        {
            List<IAcfPou> explicitUDFBList = new List<IAcfPou>();
            List<IAcfPou> totalUDFBList = pouList.Where((acfPou) => { return acfPou.Kind == AcfPouKind.FunctionBlock; }).ToList();
            List<IAcfPou> directExplicitUDFBList = GetExplicitUDFB(totalUDFBList);
            if(directExplicitUDFBList == null)
            {
                return null;
            }

            explicitUDFBList.AddRange(directExplicitUDFBList);

            // Direct matches leave the pool before the related search, so they are never counted
            // again as related.
            foreach (var item in directExplicitUDFBList)
            {
                totalUDFBList.Remove(item);
            }

            List<IAcfPou> relatedExplicitUDFB = GetExplicitRelatedUDFB(totalUDFBList, ExplicitUDFBName);
            if (relatedExplicitUDFB != null && relatedExplicitUDFB.Any())
            {
                explicitUDFBList.AddRange(relatedExplicitUDFB);
            }

            return explicitUDFBList;
        }

        /// <summary>
        /// Finds the blocks in UDFBList that declare a variable of any type in UDFBName, removes
        /// them from the caller's list, and recurses with each found block's name. Found blocks
        /// leave the pool before recursing, so each is matched once and blocks that refer to each
        /// other still terminate. Returns null, not an empty list, when nothing matches.
        /// </summary>
        private List<IAcfPou> GetExplicitRelatedUDFB(List<IAcfPou> UDFBList, List<string> UDFBName)
        {
            List<IAcfPou> relatedExplicitUDFBList = new List<IAcfPou>();
            relatedExplicitUDFBList.AddRange(GetPouPerSpecificName(UDFBList, UDFBName));
            if (!relatedExplicitUDFBList.Any())
            {
                return null;
            }

            foreach (var item in relatedExplicitUDFBList)
            {
                UDFBList.Remove(item);
            }
            // Iterates a copy because the loop appends to relatedExplicitUDFBList, and adding to a
            // List while enumerating it throws.
            var UDFBArray = relatedExplicitUDFBList.ToList<IAcfPou>();
            foreach (var explicitUDFB in UDFBArray)
            {
                string UDFBNameString = explicitUDFB.Name.ToUpper();
                var relatedEUDFB = GetExplicitRelatedUDFB(UDFBList, new List<string>() { UDFBNameString });
                if (relatedEUDFB != null)
                {
                    relatedExplicitUDFBList.AddRange(relatedEUDFB); 
                }
            }
            return relatedExplicitUDFBList;
        }

        private List<IAcfPou> GetExplicitUDFB(List<IAcfPou> UDFBList)
        {
            if (UDFBList == null || !UDFBList.Any())
            {
                return null;
            }
            return UDFBList.Where(item => ExplicitUDFBName.Contains(item.Name.ToUpper())).ToList();
        }

        /// <summary>
        /// Get all pou with variable defined as the specific name
        /// </summary>
        /// <param name="PouList"></param>
        /// <param name="specificUDFBName"></param>
        private List<IAcfPou> GetPouPerSpecificName(List<IAcfPou> PouList, List<string> specificUDFBName)
        {
            List<IAcfPou> result = new List<IAcfPou>();
            foreach(var acfPou in PouList)
            {
                var collections = acfPou.GetCollections();
                if(collections != null)
                {
                    foreach(var collection in collections)
                    {
                        Isa5VariableCollection vars = collection as Isa5VariableCollection;
                        if( vars != null)
                        {
                            // The POU is added once per matching variable. Collections other than
                            // Isa5VariableCollection are skipped.
                            result.AddRange(vars.Where(item => specificUDFBName.Contains(item.DataType.Name.ToUpper())).Select(item => acfPou));
                        }
                    }
                }
            }
            return result;
        }


        private List<IAcfPou> GetExplicitRelatedProgram(List<IAcfPou> ProgramList, string UDFBName)
        {
            List<IAcfPou> relatedExplicitProgramList = new List<IAcfPou>();
            relatedExplicitProgramList.AddRange(GetPouPerSpecificName(ProgramList, new List<string>() { UDFBName}));
            if (!relatedExplicitProgramList.Any())
            {
                return null;
            }
            return relatedExplicitProgramList;
        }

       
    }
}
