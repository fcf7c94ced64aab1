using System;
using System.Collections.Generic;
using ZalveLia.Acf.Core.Shell;
using System.Diagnostics.CodeAnalysis;

namespace ZalveLia.Acf
{
    /// <summary>
    /// define the general routines for a named services container
    /// </summary>
    public class AcfClsidServiceCollection : AcfServiceCollection
    {         
        public const string TypeNameSubkeyName = @"Name";
        public const string PrioritySubkeyName = @"Priority";
        
        protected AcfClsidServiceCollection(IServiceProvider parentProvider) : base(parentProvider) { }

        /// <summary>
        /// GUID is mentioned in the passed settings. We retrieve the services
        /// that correspond to those GUIDs of type TNestedServiceInterface. The name in the setting
        /// must match the name property if the service provides one
        /// </summary>
        /// <typeparam name="TNestedServiceInterface">the type of the nested services to be retrieve</typeparam>
        /// <param name="collectionSettings">the GUID and names of the sevices to retrieve</param>
        /// <returns>The nested services retrieved</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public IEnumerable<TNestedServiceInterface> GetServices<TNestedServiceInterface>(
            List<KeyValuePair<string, string>> collectionSettings) where TNestedServiceInterface : class
        {
            // A linked list keeps the services in the same order as the settings. Entries that
            // fail are left out without leaving a gap.
            LinkedList<TNestedServiceInterface> orderedCollectedServices = new LinkedList<TNestedServiceInterface>();
            // A null settings list throws here, before any entry is handled.
            foreach (KeyValuePair<string, string> setting in collectionSettings)
            {
                try
                {
                    // The value must be a GUID string. A malformed value throws, is caught below,
                    // and only that entry is skipped.
                    Guid pluginGUID = new Guid(setting.Value);
                    TNestedServiceInterface nestedService =
                        ((IAcfShell)AcfShell.Shell).GetService<TNestedServiceInterface>(pluginGUID);
                    // An entry whose GUID resolves to nothing is skipped silently and is not
                    // logged.
                    if (nestedService != null)
                    {
                        IAcfNamedPart namedService = (nestedService as IAcfNamedPart);
                        // Names are compared case-insensitively. A mismatch is treated as a
                        // failure, so the service is left out. Services that are not IAcfNamedPart
                        // are accepted without any name check.
                        if (namedService != null && String.Compare(setting.Key, namedService.Name, true) != 0)
                        {
                            throw new KeyNotFoundException(namedService.Name);
                        }

                        orderedCollectedServices.AddLast(nestedService);
                    }
                }
                catch (Exception ex)
                {
                    // Each failure is logged against the entry's key, and the loop goes on with
                    // the next setting.
                    AcfLog.Logger.Error(setting.Key, ex);
                    try
                    {
                        IAcfUIShell shell =
                            GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                        if (shell != null)
                            shell.ReportError("GetServices", ex, GetType(), string.Empty);
                    }
                    catch (System.Exception) { }
                }
            }

            return orderedCollectedServices;
        }
    }
}
