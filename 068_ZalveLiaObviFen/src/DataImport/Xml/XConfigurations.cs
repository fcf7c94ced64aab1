/*
 * Maps configuration references to and from a "Configurations" XML element. The generic parameter
 * supplies the reference type for each entry. Export writes one reference per configuration.
 * Import walks the non-excluded references and does one of two things: it updates a configuration
 * that already exists by name, or it creates a new one from that reference's own file under the
 * import directory. If creating it throws, the new configuration is taken out again and the user
 * is told. Clean then runs after every import and removes library configurations that no
 * non-excluded reference names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.ObviFen.Control.Iec61131;
using System.Xml.Linq;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.ObviFen.DataImport.IXml;
using System.IO;
using Microsoft.VisualStudio.Shell;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell.Interop;
using System.Windows;
using Microsoft.VisualStudio;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    /// <summary>
    /// The new() constraint lets Export create one empty reference of type T per configuration
    /// before filling it.
    /// </summary>
    public class XConfigurations<T>: XmlBase, IXConfigurations where T: XConfigRef, new()
    {
        private XmlCollection<T> _configurations;

        public override string ElementName
        {
            get { return "Configurations"; }
        }

        public IEnumerable<IXConfigRef> Configurations
        {
            get
            {
                if (_configurations == null)
                {
                    // The collection is built over this element on first access and reused
                    // afterwards, so entries added by Export and entries read by Import share one
                    // list.
                    _configurations = new XmlCollection<T>(Element);
                }
                // The object returned is the XmlCollection<T> itself, which is why Export can cast
                // it back to add entries.
                return (IEnumerable<IXConfigRef>)_configurations;
            }
        }



        public void Export(Isa5Library library, ExportOptions options)
        {
            // This set is only consulted when IsPartialProject is true.
            IIsa5Configuration[] configs = options.GetUsedElements<IIsa5Configuration>().ToArray();
            foreach(var config in library.Configurations.Cast<Isa5Configuration>())
            {
                // A full export writes every configuration, and a partial export writes only those
                // in the used-element set.
                if(!options.IsPartialProject || configs.Contains(config))
                {
                    var xConfigRef = new T();
                    xConfigRef.Export(config, options);
                    ((XmlCollection<T>)this.Configurations).Add(xConfigRef);
                }
            }
        }

        public virtual void Import(Isa5Library library, ImportOptions options)
        {
            // Excluded references are neither imported here nor counted as present by Clean, so a
            // configuration whose reference is excluded is removed afterwards.
            foreach (IXConfigRef xConfigRef in this.Configurations.Where(c=>!c.IsExcluded))
            {
                string configName = xConfigRef.Name;
                // Name matching is case-insensitive here and in Clean, but Validate compares
                // names with ordinal equality.
                var config = (Isa5Configuration)library.Configurations.FirstOrDefault(c=>c.Name.Equals(configName, StringComparison.OrdinalIgnoreCase));
                if (config != null)
                {
                    xConfigRef.Import(config, options);
                }
                else
                {
                    // The created configuration gets its password checks suspended until the flag
                    // is reset below, whichever branch runs.
                    config = (Isa5Configuration)library.CreateConfiguration();
                    config.IsPasswordSuspended = true;
                    string filePath = this.GetFilePath(xConfigRef, config, options);
                    // An empty file is treated the same as a missing one: the path is recorded and
                    // reported. The new configuration is never added to the library.
                    if (!File.Exists(filePath) || new FileInfo(filePath).Length == 0)
                    {
                        options.MissingFiles.Add(filePath);
                        options.Messages.Add(string.Format("Missing File : {0}", filePath));
                    }
                    else
                    {
                        config.Name = xConfigRef.Name;
                        // With an empty GUID in the XML, the configuration keeps the GUID it got
                        // when created.
                        if (xConfigRef.ElementGuid != Guid.Empty)
                        {
                            config.ElementGuid = xConfigRef.ElementGuid;
                        }
                        // The configuration is added to the library before its content is
                        // imported, so a failure must remove it again in the catch block.
                        library.Configurations.BindingList.Add(config);
                        try
                        {
                            xConfigRef.Import(config, options);
                        }
                        catch (ArgumentException e)
                        {
                            // Only ArgumentException is caught. The half-imported configuration is
                            // removed, and the error is shown in the Output window and a warning
                            // box. The loop then goes on with the next reference.
                            library.Configurations.Remove(config);
                            DTE2 dte = Package.GetGlobalService(typeof(DTE)) as DTE2;
                            dte.ToolWindows.OutputWindow.Parent.Activate();
                            IVsOutputWindow outputWindow = Package.GetGlobalService(typeof(SVsOutputWindow)) as IVsOutputWindow;

                            if( outputWindow != null)
                            {
                                Guid guidPane = VSConstants.GUID_OutWindowGeneralPane;
                                IVsOutputWindowPane pane = null;
                                // The General pane may not exist yet, so it is looked up first and
                                // created only when absent.
                                outputWindow.GetPane(ref guidPane, out pane);
                                if (pane == null)
                                {
                                    // The two flags create the pane visible and cleared with the
                                    // solution. CreatePane hands back no pane, so it is fetched
                                    // again on the next line.
                                    outputWindow.CreatePane(ref guidPane, "General", 1, 1);
                                }
                                outputWindow.GetPane(ref guidPane, out pane);
                                if (pane != null)
                                {
                                    pane.Activate();
                                    pane.OutputString(string.Format("Importing of Config '{0}' failed because of the exception: {1}", xConfigRef.Name, e.Message));
                                }
                                IVsUIShell uiShell = Package.GetGlobalService(typeof(SVsUIShell)) as IVsUIShell;
                                if (uiShell != null)
                                {
                                    Guid clsid = Guid.Empty;
                                    int result;
                                    uiShell.ShowMessageBox(0, ref clsid, string.Empty, string.Format("Importing of Config '{0}' failed \nbecause of the exception: \n{1}", xConfigRef.Name, e.Message), string.Empty, 0, OLEMSGBUTTON.OLEMSGBUTTON_OK, OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST, OLEMSGICON.OLEMSGICON_WARNING, 0, out result);
                                }
                            }
                        }
                    }
                    // This resets the suspension set for the new configuration on the
                    // missing-file, success and failure paths alike.
                    config.IsPasswordSuspended = false;
                }
            }
            // Cleaning runs after all references are handled, so newly created configurations are
            // already in the library when it compares names.
            Clean(library);
        }

        #region protected methods
        protected virtual string GetFilePath(IXConfigRef xConfigRef, Isa5Configuration config, ImportOptions options)
        {
            // Each configuration has its own folder named after it: directory "out", name "Main"
            // and extension ".x" give out\Main\Main.x.
            return Path.Combine(options.FileDirectory, xConfigRef.Name, xConfigRef.Name + config.FileDefaultExtension);
        }
        protected virtual void Clean(Isa5Library library)
        {
            // A configuration survives only if some non-excluded reference has the same name,
            // ignoring case. For example, with references "A" (excluded) and "b" and library
            // configurations A, B and C, only B is kept. The result is copied into an array first
            // so that removing items does not change the sequence being enumerated.
            IAcfConfiguration[] configsToRemove = library.Configurations.Where(c=>!this.Configurations.Where(c2 => !c2.IsExcluded).Any(c1=>string.Equals(c1.Name, c.Name, StringComparison.OrdinalIgnoreCase))).ToArray();
            foreach(var config in configsToRemove)
            {
                library.Configurations.Remove(config);
            }
        }
        #endregion
    }
}
