/*
 * Manages the resource's symbol table and the user address flags of its global variables. The
 * symbol file path is built from the project path, the first configuration name and the resource
 * name, and it is checked before a native virtual address resolver is opened. The resolver is held
 * in a field and used in the order VAResolverBegin, any number of VAResolverGetVA calls, then
 * VAResolverEnd or Dispose. The flag methods walk global variables, clear LCD or CIPTag flags, and
 * log each variable's failure separately so the walk continues.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using HabProImport;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.ObviFen.Control;

namespace SELDALOR.CCWShellUtilities
{
    /// <summary>
    /// Shell Utilities for Symbol File.
    /// </summary>
    public class SymbolTableUtils :
        TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.ISymbolTableUtils
        , IDisposable
    {
        /// <summary>
        /// Static and lazily created by the Logger property, so it is shared by all instances.
        /// </summary>
        private static SELDALOR.Logger.CCWLogger logger;

        /// <summary>
        /// Appended to the resource name to form the symbol file name.
        /// </summary>
        const string SYMBOL_TABLE_SUFFIX = "_SymbolsDebug.xtc";

        /// <summary>
        /// Null until VAResolverBegin succeeds in building it, and set back to null by
        /// VAResolverEnd.
        /// </summary>
        VAResolver vaResolver;

        /// <summary>
        /// Logger
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        static SELDALOR.Logger.CCWLogger Logger
        {
            get
            {
                if (logger == null)
                {
                    logger = SELDALOR.Logger.CCWLogger.GetLogger(
                        System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger;
            }
        }

        /// <summary>
        /// Returns an empty string when there is no resource or mapFilePath is empty. For example,
        /// "proj" with configuration "Cfg" and resource "Res" gives
        /// proj\Cfg\Res\Res_SymbolsDebug.xtc.
        /// </summary>
        private string GetSymbolTableFullPath(string mapFilePath)
        {
            string fullPath = string.Empty;
            IAcfResource resource = Micro800Utility.GetMicro800Resource();

            if (resource == null)
            {
                Logger.Error("Unable to get resource!");
                return fullPath;
            }

            if (!string.IsNullOrEmpty(mapFilePath))
            {
                // Get the configuration
                string configName = null;
                // First() throws InvalidOperationException when the resource has no configuration
                // element.
                configName = resource.GetThreadElements<IAcfConfiguration>().First().Name;
                fullPath = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(
                    mapFilePath, configName), resource.Name), resource.Name + SYMBOL_TABLE_SUFFIX);
            }

            return fullPath;
        }

        private bool IsLCDVariable(IIsa5Variable var)
        {

            return var.GetUserAddressFlag(Isa5VariableUserAddress.LCD);
        }

        private bool IsCIPVariable(IIsa5Variable var)
        {
            return var.GetUserAddressFlag(Isa5VariableUserAddress.CIPTag);
        }

        private void SetAsNonLCDVariable(IIsa5Variable var)
        {
            var.SetUserAddressFlag(Isa5VariableUserAddress.LCD, false);
        }

        private void SetAsNonCIPVariable(IIsa5Variable var)
        {
            var.SetUserAddressFlag(Isa5VariableUserAddress.CIPTag, false);
        }
        
        /// <summary>
        /// Returns false when the path cannot be built, so a missing resource is reported the same
        /// way as a missing file.
        /// </summary>
        public bool SymbolTableExist(string projectPath)
        {
            string symbolTablePath = GetSymbolTableFullPath(projectPath);

            if (string.IsNullOrEmpty(symbolTablePath))
            {
                return false;
            }

            return File.Exists(symbolTablePath);
        }

        /// <summary>
        /// When the project path is empty, the symbol file check is skipped and the resolver is
        /// built with that empty path. An existing resolver is kept, so repeated calls return
        /// NO_ERROR without reopening it.
        /// </summary>
        public TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.VAResolverErrorFlag VAResolverBegin()
        {
            TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.VAResolverErrorFlag errorFlag =
                TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.VAResolverErrorFlag.NO_ERROR;

            string prjPath = Micro800Utility.Micro800ProjectPath;
            if (!string.IsNullOrEmpty(prjPath))
            {
                if (!SymbolTableExist(prjPath))
                {
                    return TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.VAResolverErrorFlag.SYMBOL_TABLE_NOT_FOUND;
                }
            }

            if (vaResolver == null)
            {
                IAcfResource resource = Micro800Utility.GetMicro800Resource();

                if (resource != null)
                {
                    // The error flag comes from the constructor. The field is set even when that
                    // flag reports an error.
                    vaResolver = new VAResolver(prjPath, resource, out errorFlag);
                }
                else
                {
                    return TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.VAResolverErrorFlag.RESOURCE_NOT_FOUND;
                }
            }

            return errorFlag;
        }
           
        /// <summary>
        /// Returns RESOURCE_NOT_FOUND before VAResolverBegin has built a resolver or after
        /// VAResolverEnd.
        /// </summary>
        public TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.VAResolverErrorFlag VAResolverGetVA(string variableName, ref uint returnVa)
        {
            if (vaResolver == null)
            {
                return TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.VAResolverErrorFlag.RESOURCE_NOT_FOUND;
            }

            return vaResolver.GetVA(variableName, ref returnVa);
        }

        /// <summary>
        /// Releases the native handles and clears the field, so a later VAResolverBegin creates a
        /// new resolver.
        /// </summary>
        public void VAResolverEnd()
        {
            if (vaResolver != null)
            {
                vaResolver.Dispose();
                vaResolver = null;            
            }
        }

        /// <summary>
        /// Clears the LCD flag on every global ZalveLia5 variable. A failure on one variable is
        /// logged and the rest are still processed.
        /// </summary>
        public void RemoveAllLCDVariables()
        {
            IEnumerable<IAcfVariable> vars = Micro800Utility.GetGlobalVariables();
            if (vars == null)
                return;

            // Each variable has its own try block, so one failure is logged and the rest are still
            // processed.
            foreach (IAcfVariable var in vars)
            {
                IIsa5Variable isa5Var = var as IIsa5Variable;
                if (isa5Var != null)
                {
                    try
                    {
                        if (this.IsLCDVariable(isa5Var))
                        {
                            this.SetAsNonLCDVariable(isa5Var);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Every non-LCD variable's name is added to removedVariables, whether or not its CIP flag
        /// was set. hasChanges becomes true only if at least one CIPTag flag was actually cleared.
        /// </summary>
        public void RemoveCIPForNonLCDVariables(out List<string> removedVariables, out bool hasChanges)
        {
            hasChanges = false;
            removedVariables = new List<string>();
            IEnumerable<IAcfVariable> vars = Micro800Utility.GetGlobalVariables();
            if (vars == null)
                return;

            foreach (IAcfVariable var in vars)
            {
                IIsa5Variable isa5Var = var as IIsa5Variable;
                if (isa5Var != null)
                {
                    try
                    {                        
                        if (!this.IsLCDVariable(isa5Var))
                        {
                            if (this.IsCIPVariable(isa5Var))
                            {
                                this.SetAsNonCIPVariable(isa5Var);
                                hasChanges = true;
                            }
                            removedVariables.Add(isa5Var.Name);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// LCD variables of complex data type lose the flag and are listed in removedVariables. The
        /// return value counts only the LCD variables that keep the flag. For example, two simple
        /// and one complex LCD variable return 2 and list one name.
        /// </summary>
        public int ValidateLCDVariables(out List<string> removedVariables)
        {
            removedVariables = new List<string>();
            int numOfLCDVariables = 0;
            IEnumerable<IAcfVariable> vars = Micro800Utility.GetGlobalVariables();
            if (vars == null)
                return numOfLCDVariables;

            foreach (IAcfVariable var in vars)
            {
                IIsa5Variable isa5Var = var as IIsa5Variable;
                if (isa5Var != null)
                {
                    try
                    {
                        if (this.IsLCDVariable(isa5Var))
                        {
                            if (isa5Var.DataType.IsComplexType)
                            {
                                this.SetAsNonLCDVariable(isa5Var);
                                removedVariables.Add(isa5Var.Name);
                            }
                            else
                            {
                                numOfLCDVariables++;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex.Message);
                    }
                }
            }

            return numOfLCDVariables;
        }

        /// <summary>
        /// Gets the symboltable variables.
        /// Variables with no user defined addresses are not included.
        /// </summary>
        /// <param name="classes">The classes types.</param>
        /// <returns>The symbol table variables.</returns>
        public IEnumerable<IAcfVariable> GetSymbolTableVariable(TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.SymbolTableClasses classes)
        {
            // An iterator: GetGlobalVariables runs only when enumeration starts. Only
            // Isa5VariableProxy objects with a non-blank UserAddress are yielded.
            IEnumerable<IAcfVariable> vars = Micro800Utility.GetGlobalVariables();
            if (vars == null)
                yield break;

            foreach (IAcfVariable var in vars)
            {
                Isa5VariableProxy isa5Variable = var as Isa5VariableProxy;
                if (isa5Variable != null && !string.IsNullOrWhiteSpace(isa5Variable.UserAddress))
                {
                    yield return var;
                }
            }
        }

        /// <summary>
        /// SuppressFinalize is called because the class has no finalizer work left after an
        /// explicit dispose.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing:true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The resolver is disposed but the field is not cleared, unlike in VAResolverEnd.
            if (disposing && vaResolver != null)
            {
                vaResolver.Dispose();
            }
        }
    }
}
