/*
 * Hides a lazily created FTAApp behind IFTALoader, so Init and SetOwnerHwnd go to one shared app
 * object per loader. The constructor hooks AppDomain.AssemblyResolve, which lets assemblies
 * embedded in this assembly's manifest resources be loaded on demand. Dispose unhooks that handler
 * and disposes the app object. A loader should be built before any FTAApp use so the resolver is
 * in place.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Globalization;
using System.Collections.Generic;

using TorvaZa.FactoryTalk.FTAManagedApp;

namespace SELDALOR.ActivationPkg
{
    public class FTALoader : IDisposable, IFTALoader
    {
        #region IFTALoader

        private object ftaAppObject;

        /// <summary>
        /// Creates the FTAApp on first access and keeps it in ftaAppObject, so each later call
        /// reuses the same instance.
        /// </summary>
        private object FTAAppObject
        {
            get
            {
                if (ftaAppObject == null)
                {
                    ftaAppObject = new FTAApp();
                }
                return ftaAppObject as FTAApp;
            }
        }

        public eFTAAppInit Init(string uniqueID, string productID, string stubPath, bool hasUI, IWin32Window owner, CultureInfo culture)
        {
            FTAApp fta = FTAAppObject as FTAApp;
            // A null cast gives InitFail instead of throwing; otherwise FTAApp.Init's return value
            // is cast straight to eFTAAppInit.
            if (fta == null)
            {
                return eFTAAppInit.InitFail;
            }
            return ((eFTAAppInit) fta.Init(uniqueID, productID, stubPath, hasUI, owner, culture));
        }
        

        public void SetOwnerHwnd(IWin32Window owner)
        {
            FTAApp fta = FTAAppObject as FTAApp;
            // With no app object, setting the owner window silently does nothing.
            if (fta == null)
            {
                return;
            }
            fta.SetHwndOwner(owner);
        }

        #endregion


        public FTALoader()
        {
            // The handler is a static method, so removing it before adding keeps it registered at
            // most once, however many loaders are created.
            AppDomain.CurrentDomain.AssemblyResolve -= OnAssemblyResolve;
            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
        }

        public void Dispose()
        {
            AppDomain.CurrentDomain.AssemblyResolve -= OnAssemblyResolve;

            // The field is cleared after disposal, so a second Dispose skips this block.
            if (ftaAppObject != null)
            {
              IDisposable disp = ftaAppObject as IDisposable;
              if (disp != null)
              {
                disp.Dispose();
              }

              ftaAppObject = null;
            }

        }

        /// <summary>
        /// Shared by every loader, keyed by full resource name, and locked on itself.
        /// </summary>
        private static readonly Dictionary<string, Assembly> loadedResourceAssemblies = new Dictionary<string, Assembly>();

        static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            AssemblyName n = new AssemblyName(args.Name);
            String resourceName = n.Name + ".dll";
            string foundExecutingAssemblyResourceName = null;

            // Look for an entry in the current executing assembly's resource manifest that equals the requested assembly name
            // This will succeed for assemblies loaded as resources that do not have an assembly redirect...
            //
            foreach (string executingAssemblyResourceName in Assembly.GetExecutingAssembly().GetManifestResourceNames())
            {
                if (executingAssemblyResourceName.ToUpperInvariant().EndsWith(resourceName.ToUpperInvariant()))
                {
                    foundExecutingAssemblyResourceName = executingAssemblyResourceName;
                    // The first matching resource in manifest order wins.
                    break;
                }
            }

            // resourceName is not found in the plugin manifest
            if (foundExecutingAssemblyResourceName == null)
                return null;

            // Each resource is loaded once; repeated requests for the same name return that copy.
            lock (loadedResourceAssemblies)
            {
                Assembly cached;
                if (loadedResourceAssemblies.TryGetValue(foundExecutingAssemblyResourceName, out cached))
                    return cached;
                using (Stream byteStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(foundExecutingAssemblyResourceName))
                {
                    // The whole resource is read into a buffer of the stream's length and loaded
                    // from bytes.
                    byte[] block = new byte[byteStream.Length];
                    byteStream.Read(block, 0, block.Length);
                    cached = Assembly.Load(block);
                    loadedResourceAssemblies[foundExecutingAssemblyResourceName] = cached;
                    return cached;
                }
            }
        }
    }
}
