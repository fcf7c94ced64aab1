/*
 * Declares the host shell contract. It is an ISite and an IServiceProvider that also resolves
 * services by a pair of GUIDs or by a generic type, and registers nested services. It also exposes
 * settings paths, the installed modules and the log manager.
 */
namespace ZalveLia.Acf.Core.Shell
{
    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using System.Collections.Generic;

    [Guid("016C4A5F-EA10-4399-9228-F0A2CAC4BD13")]
    public interface IAcfShell : IDisposable, ISite, IServiceProvider
    {
        void AddNestedService(System.Type serviceInterfaceType, System.Type serviceType, bool promote);

        /// <summary>
        /// Obsolete with error set to true, so any use fails to compile; IAcfShell2 offers
        /// MainFrameWindow instead.
        /// </summary>
        [Obsolete("Use IAcfShell2::MainFrameWindow. Cast the erroneous object to IAcfShell2", true)]
        IntPtr MainHwnd { get;}

        /// <summary>
        /// C:\Users\<YourUserName>\AppData\Local\Microsoft\VisualStudio\<VisualStudioVersion>
        /// </summary>
        string LocalRegistryRoot { get; }

        /// <summary>
        /// Return the root directory where the user’s settings are stored.
        /// </summary>
        string SettingsLocation { get; }

        /// <summary>
        /// Takes an interface id and a class id, beside the Type-based GetService inherited from
        /// IServiceProvider.
        /// </summary>
        object GetService(Guid iid, Guid clsid);

        /// <summary>
        /// The generic overloads return the service already typed as TServiceInterface, which the
        /// constraint limits to reference types.
        /// </summary>
        TServiceInterface GetService<TServiceInterface>(Type serviceType) where TServiceInterface : class;

        TServiceInterface GetService<TServiceInterface>(Guid serviceGuid) where TServiceInterface : class;

        /// <summary>
        /// Use this method to enumerate installed modules
        /// </summary>
        /// <returns></returns>
        IEnumerable<IAcfModuleInfo> GetInstalledModules();

        IAcfLogManager LogManager { get; }
    }
}
