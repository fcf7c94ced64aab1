using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using log4net;

namespace ZalveLia.Acf.Core.Shell
{
    /// <summary>
    /// 	Specifies root object class to host a service provider, a container, 
    /// 	and a cross-module dependency injection root.
    /// </summary>
    /// <remarks>This is shell singleton implementation.</remarks>
    public class AcfShell : AcfClsidServiceCollection, IAcfShell2, ISite, IComponent
    {
	    /// <summary>
	    /// Created once in the constructor and never replaced; GetLogManagerCore returns this
	    /// instance.
	    /// </summary>
	    private readonly IAcfLogManager _logManager;
      /// <summary>
        /// 	Inner container
        /// </summary>
        private IContainer _container;

        /// <summary>
        /// 	Represents unmanged HWND of this shell
        /// </summary>
        /// <remarks> This member is lazy </remarks>
        private IntPtr _mainHwnd;

        /// <summary>
        /// 	Win32 window
        /// </summary>
        /// <remarks> This member is lazy </remarks>
        private IWin32Window _mainFrameWindow;

        /// <summary>
        /// 	Singleton instance
        /// </summary>
        private static IAcfShell2 _shell;

        /// <summary>
        /// 	Gets the singleton instance of the shell.
        /// </summary>
        public static IAcfShell2 Shell
        {
            // Holds the most recently constructed shell; a second construction replaces the first,
            // and the value stays null until any shell is built.
            get { return _shell; }
        }

        /// <summary>
        /// The shell's composition container (the IAcfComponentModel service), or null without a
        /// shell; 096's editor managers satisfy their imports from it.
        /// </summary>
        public static ZalveLia.Acf.ComponentModel.Composition.Hosting.IAcfComponentModel ComponentModel
        {
            get { return _shell == null ? null : ((IServiceProvider)_shell).GetService(typeof(ZalveLia.Acf.ComponentModel.Composition.Hosting.IAcfComponentModel)) as ZalveLia.Acf.ComponentModel.Composition.Hosting.IAcfComponentModel; }
        }

        /// <summary>
        /// 	Constructs a new instance of <see cref="Shell"/>
        /// </summary>
        /// <param name="provider"> Service provider </param>
        public AcfShell(IServiceProvider provider)
            : base(provider)
        {
            // nested container
            _container = new SynchronizedContainer(SyncRoot, this);

            // assignment
            _shell = this;
			
			// Virtual call from the constructor: an override runs before the derived class
			// constructor body, so it must not rely on derived fields.
			_logManager = CreateLogManager();
        }

	    protected virtual IAcfLogManager CreateLogManager()
	    {
		    return new AcfLogManager();
	    }

	    /// <summary>
        /// Determines whether [is module excluded] [the specified exclusion filter].
        /// </summary>
        /// <param name="exclusionFilter">
        /// The exclusion filter.
        /// </param>
        /// <param name="modulePath">
        /// The module path.
        /// </param>
        /// <returns>
        ///     <c>true</c> if [is module excluded] [the specified exclusion filter]; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsModuleExcluded(string[] exclusionFilter, string modulePath)
        {
            // A null filter array throws; an empty one excludes nothing.
            foreach (string fi in exclusionFilter)
            {
                // Substring match, case-insensitive, so a path containing the filter text anywhere
                // is excluded. For example "Microsoft" excludes any path with that word in any
                // folder name.
                if (modulePath.IndexOf(fi, 0, StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the module exclusion filter.
        /// </summary>
        /// <returns>
        /// An array of filter strings.
        /// </returns>
        private static string[] GetModuleExclusionFilter()
        {
            DirectoryInfo system = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.System));
            // The parent of the system folder, usually the Windows directory, so every module
            // below it is excluded.
            DirectoryInfo sRoot = system.Parent;
            string sFilter = sRoot.FullName;
            // When the system folder sits directly under a drive root, its parent is the root
            // itself, and filtering on the root would exclude every module on that drive; the
            // system folder is used instead.
            if (string.Compare(sRoot.FullName, sRoot.Root.FullName, true) == 0)
            {
                sFilter = system.FullName;
            }

            return new string[]
                       {
                           sFilter,
                           "Microsoft"
                       };
        }

        /// <summary>
        /// 	Resolves main window for this shell and pidl services
        /// </summary>
        /// <remarks>
        /// This default implementation uses <see cref="GetService"/> to get the
        /// service instance of the given type. If operation fails, this instance
        /// calls <see cref="Application.OpenForms"/> to resolve an active window.
        /// </remarks>
        /// <returns> The resolved instance </returns>
        protected virtual IWin32Window RetrieveMainFrameWindow()
        {
            IWin32Window mainWindow;

            // A registered IWin32Window service takes precedence over open forms.
            mainWindow = GetService(typeof(IWin32Window)) as IWin32Window;
            if (mainWindow == null && Application.OpenForms.Count > 0)
            {
                // Falls back to the first open form, which is not necessarily the active one; the
                // result is null when no form is open.
                mainWindow = Application.OpenForms[0];
            }

            return mainWindow;
        }

        /// <summary>
        /// 	Initializes <see cref="_mainFrameWindow"/>
        /// </summary>
        /// <returns> The main class frame for this instance </returns>
        private IWin32Window InitializeMainFrameWindow()
        {
            // A null result is cached as null, so MainFrameWindow keeps retrying until a window is
            // found.
            _mainFrameWindow = RetrieveMainFrameWindow();
            return _mainFrameWindow;
        }
        #region IAcfShell Members

        /// <summary>
        /// Loads all the modules that are installed and returns their
        /// information as a sequence.
        /// </summary>
        /// <param name="moduleFilePaths">
        /// Module file paths already resolved.
        /// </param>
        /// <param name="modules">
        /// Collection (or vector) as a <see cref="List{T}"/> (of <see cref="IAcfModuleInfo"/>) where
        /// installed module informations are to load.
        /// </param>
        /// <remarks>
        /// This method uses the current process to find all modules that have
        /// been loaded to make infomration as <see cref="IAcfModuleInfo"/> returns
        /// by <see cref="GetInstalledModules"/>.
        /// </remarks>
        protected virtual void LoadInstalledModulesCore(HashSet<string> moduleFilePaths, List<IAcfModuleInfo> modules)
        {
            // process synchronization
            lock (SyncRoot)
            {
                // The filter is computed once per call rather than once per process module.
                string[] exclusionFilter = GetModuleExclusionFilter();
                var modules2 = Process.GetCurrentProcess().Modules;
                foreach (ProcessModule m in modules2)
                {
                    try
                    {
                        // Paths are upper-cased so the duplicate check in moduleFilePaths ignores
                        // case; callers adding paths to the set must upper-case them as well.
                        string p = m.FileName.ToUpper();
                        if (!IsModuleExcluded(exclusionFilter, p)
                            && !moduleFilePaths.Contains(p))
                        {
                            // Native modules throw BadImageFormatException here and are skipped by
                            // the handlers below, so only managed assemblies produce entries.
                            Assembly a = Assembly.LoadFrom(p);
                            modules.Add(new AcfAssemblyModuleInfo(a));

                            // The path is recorded only after a successful load, so a module that
                            // fails is retried on the next call with the same set.
                            moduleFilePaths.Add(p);
                        }
                    }
                    catch (ArgumentNullException)
                    {
                        // we simply ignore this one
                    }
                    catch (FileNotFoundException)
                    {
                        // we simply ignore this one
                    }
                    catch (FileLoadException)
                    {
                        // we simply ignore this one
                    }
                    catch (BadImageFormatException)
                    {
                        // we simply ignore this one
                    }
                    catch (System.Security.SecurityException)
                    {
                        // we simply ignore this one
                    }
                    catch (ArgumentException)
                    {
                        // we simply ignore this one
                    }
                    catch (PathTooLongException)
                    {
                        // we simply ignore this one
                    }
                }
            }
        }

        #endregion IAcfShell Members

        #region IDisposable Members

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="dispose"> true to release both managed and unmanaged
        ///  resources; false to release only unmanaged resources</param>
        /// <remarks>This default implementation disposes nested service container first.</remarks>
        protected override void Dispose(bool dispose)
        {
            // process synchronization
            lock (SyncRoot)
            {
                // nested container disposal
                _container.Dispose();
                // Cleared so the references are released; Container returns null after disposal.
                _container = null;
                // A later MainFrameWindow read resolves the window again, because a null field
                // triggers a new lookup.
                _mainFrameWindow = null;

                // base call
                base.Dispose(dispose);

                // notification
                if (Disposed == null)
                {
                    // No subscribers; the event is raised only after base disposal has completed.
                    return;
                }
                // Raised while SyncRoot is held, so handlers run under the lock.
                Disposed(this, EventArgs.Empty);
            }
        }

        #endregion IDisposable Members

        #region IAcfServiceCollection Members

        /// <summary>
        /// 	Factory method that creates a service.
        /// </summary>
        /// <param name="container">   Related container </param>
        /// <param name="serviceType"> Service type to create </param>
        /// <returns> Created service instance </returns>
        /// <exception cref="ArgumentNullException"> If any argument is invalid </exception>
        /// <exception cref="InvalidOperationException"> If there is no service constructor </exception>
        /// <remarks>
        /// This method uses reflection to determine which of constructors is to call.
        /// This injects the given container into the constructor of <paramref name="serviceType"/>.
        /// </remarks>
        private static object CreateService(IServiceContainer container,
                                            Type serviceType)
        {
            // Null stays null if neither constructor exists, which leads to the exception below.
            object instance = null;

            // constructor scope resolution
            ConstructorInfo constructor =
                serviceType.GetConstructor(new Type[] { typeof(IServiceProvider) });

            // A constructor taking IServiceProvider is preferred so the container can be injected;
            // the parameterless constructor is the fallback.
            if (constructor != null)
            {
                // instance creation
                instance = constructor.Invoke(new object[] { container });
            }
            else
            {
                // constructor scope resolution
                constructor = serviceType.GetConstructor(new Type[0]);
                if (constructor != null)
                {
                    // instance creation
                    instance = constructor.Invoke(new object[0]);
                }
            }

            // check
            if (instance == null)
            {
                // Only public constructors are found by GetConstructor, so a type with only
                // non-public constructors also ends here.
                throw new InvalidOperationException("CreateService");
            }
            return instance;
        }

        #endregion IAcfServiceCollection Members

        #region IAcfComponent Members

        /// <summary>
        /// Gets a value indicating whether this component is currently in design mode.
        /// </summary>
        /// <value>
        /// Whether this component is currently with design mode or not
        /// </value>
        /// <returns>
        /// true if the component is in design mode; otherwise, false.
        /// </returns>
        /// <remarks>
        /// The default implementation alwayes returns <see langword="true"/>.
        /// </remarks>
        protected virtual bool IsDesignModeCore()
        {
            // Overrides returning false turn off design mode; the DesignMode property also treats
            // certain exceptions as design mode.
            return true;
        }

        #endregion IAcfComponent Members

        #region IComponent Members

        /// <summary>
        /// 	Provides a value name of this component.
        /// </summary>
        /// <value>
        /// The name of the get name core.
        /// </value>
        /// <returns> The name of this component </returns>
        protected virtual string GetNameCore()
        {
            return string.Empty;
        }

        #endregion IComponent Members

        #region IAcfShell2 Members

        /// <summary>
        /// 	Get the HKEY_CURRENT_USER registry location where this product stores local machine registry entries.
        /// </summary>
        /// <value>
        /// The local registry root.
        /// </value>
        /// <returns> A root registry key. </returns>
        /// <remarks>
        /// The default implementation always returns <see langword="null"/>.
        /// </remarks>
        public virtual string GetLocalRegistryRootCore()
        {
            return null;
        }

        /// <summary>
        /// 	Provides a settings file path.
        /// </summary>
        /// <value>
        /// The settings location.
        /// </value>
        /// <returns> A location name. </returns>
        /// <remarks>
        /// The default implmeentation always returns empty <see cref="string"/>.
        /// </remarks>
        protected virtual string GetSettingsLocationCore()
        {
            return string.Empty;
        }

        /// <summary>
        /// Gets the log manager.
        /// </summary>
        /// <value>
        /// The log manager.
        /// </value>
        /// <remarks>
        /// This implementation will always return value of <see cref="_logManager"/>.
        /// </remarks>
        protected virtual IAcfLogManager GetLogManagerCore()
        {
            return _logManager;
        }
        #endregion IAcfShell2 Members

        #region IAcfServiceCollection Members

        /// <summary>
        /// Retrieves requested service instance IUnknown interface.
        /// </summary>
        /// <param name="iid"> Service interface GUID</param>
        /// <param name="clsid"> Service CLSID in guid form</param>
        /// <returns> The service instance </returns>
        public object GetService(Guid iid, Guid clsid)
        {
            // check
            if (iid == Guid.Empty ||
                clsid == Guid.Empty)
            {
                // An empty interface or class identifier returns null without taking the lock.
                return null;
            }

            // process synchronization
            lock (SyncRoot)
            {
                // call
                return GetServiceCore(iid, clsid);
            }
        }

        #endregion IAcfServiceCollection Members

        #region IAcfGeneralCapability Members

        /// <summary>
        /// 	Resolves a service instance that is requested by caller.
        /// </summary>
        /// <typeparam name="TServiceInterface"> Service interface </typeparam>
        /// <returns> The instance of specified service </returns>
        public TServiceInterface GetService<TServiceInterface>(Guid serviceGuid)
            where TServiceInterface : class
        {
            Type t = typeof(TServiceInterface);
            // Uses the interface's type GUID, so a TServiceInterface without a GuidAttribute gets
            // a generated GUID that may not match any registration.
            return GetService(t.GUID, serviceGuid) as TServiceInterface;
        }

        #endregion IAcfGeneralCapability Members

        #region IAcfServiceContainer Members

        /// <summary>
        /// 	Includes a nested service to available sercices.
        /// </summary>
        /// <param name="serviceInterfaceType">	Root service interface type </param>
        /// <param name="serviceType">			A concrete service type </param>
        /// <param name="promote">				Whether to promote service or not </param>
        /// <exception cref="ArgumentNullException"> Some arguments are invalid </exception>
        /// <exception cref="InvalidOperationException"> Cannot to include a nested service to the root </exception>
        /// <remarks>
        /// This instance calls <see cref="GetService"/> resolves an instance of
        /// <see cref="IServiceContainer"/>. If this cannot retrieve such instance
        /// this instance throws <see cref="InvalidOperationException"/>.
        /// Otherwise, it calls <see cref="IServiceContainer.AddService(Type, ServiceCreatorCallback, Boolean)"/>.
        /// 
        /// </remarks>
        public void AddNestedService(Type serviceInterfaceType, Type serviceType, bool promote)
        {
            // process synchronization
            lock (SyncRoot)
            {
                // just looking a root service interface
                IServiceContainer nested = GetService(serviceInterfaceType) as IServiceContainer;
                // The service found under the given interface type must itself be an
                // IServiceContainer.
                if (nested == null)
                {
                    throw new InvalidOperationException("AddNestedService");
                }

                // add a nested service dependency
                nested.AddService(serviceType, CreateService, promote);
            }
        }

        #endregion IAcfServiceContainer Members

        #region IAcfShell Members
        /// <summary>
        /// 	HKEY_CURRENT_USER registry location where this product stores local machine registry entries.
        /// </summary>
        /// <value>
        /// The local registry root.
        /// </value>
        /// <returns> A root registry key. </returns>
        /// <remarks>
        /// This delegates any call to <see cref="GetLocalRegistryRootCore"/>
        /// </remarks>
        public string LocalRegistryRoot
        {
            get
            {
                return GetLocalRegistryRootCore();
            }
        }

        /// <summary>
        /// 	Provides a settings file path.
        /// </summary>
        /// <value>
        /// The settings location.
        /// </value>
        /// <returns> A location name. </returns>
        /// <remarks>
        /// This delegates any call to <see cref="GetSettingsLocationCore"/>
        /// </remarks>
        public string SettingsLocation
        {
            get
            {
                return GetSettingsLocationCore();
            }
        }

        /// <summary>
        /// 	Loads all the modules that are installed and returns their information as a sequence.
        /// </summary>
        /// <returns> The sequence that contains module information </returns>
        /// <remarks>
        /// This method uses the current process to find all modules that have
        /// been loaded to make infomration as <see cref="IAcfModuleInfo"/> returns
        /// by <see cref="GetInstalledModules"/>.
        /// </remarks>
        public IEnumerable<IAcfModuleInfo> GetInstalledModules()
        {
            // process synchronization
            lock (SyncRoot)
            {
                // collection (or vector)
                var moduleFilePaths = new HashSet<string>();
                // A fresh set on every call, so repeated calls load and report every module again.
                var temps = new List<IAcfModuleInfo>();

                // loads all installed modules
                LoadInstalledModulesCore(moduleFilePaths, temps);

                // return sequence
                return temps;
            }
        }

        /// <summary>
        /// 	Gets the log manager.
        /// </summary>
        /// <remarks>
        /// This delegates any call to <see cref="GetLogManagerCore"/>
        /// </remarks>
        public IAcfLogManager LogManager
        {
            get
            {
                return GetLogManagerCore();
            }
        }
        #endregion IAcfShell Members

        #region IDisposable members

        /// <summary>
        /// Disposed by <see cref="AcfShell"/>
        /// </summary>
        public event EventHandler Disposed;

        #endregion IDisposable members


        #region ISite Members

        /// <summary>
        /// Gets or sets the site of the <see cref="AcfShell"/>.
        /// </summary>
        public ISite Site
        {
            get { return this; }
            // The shell is always its own site; replacing it is rejected.
            set { throw new InvalidOperationException("Site"); }
        }

        #endregion ISite Members

        #region IComponent Members

        /// <summary>
        /// 	Gets the component this <see cref="AcfShell"/> represents.
        /// </summary>
        public IComponent Component
        {
            get
            {
                lock (SyncRoot)
                {
                    // The lock guards nothing here; the shell always returns itself.
                    return this;
                }
            }
        }

        #endregion IComponent Members

        /// <summary>
        /// 	Gets the container for <see cref="AcfShell"/>.
        /// </summary>
        public IContainer Container
        {
            get { return _container; }
        }

        /// <summary>
        /// 	Gets whether the component is in design mode.
        /// </summary>
        public bool DesignMode
        {
            get
            {
                try
                {
                    return IsDesignModeCore();
                }
                catch (InvalidOperationException)
                {
                    // we should treat any error as design mode do
                    // we simply ignore this one
                    return true;
                }
                catch (NotSupportedException)
                {
                    // we simply ignore this one
                    return true;
                }
                catch (COMException)
                {
                    // we simply ignore this one
                    return true;
                }
            }
        }

        /// <summary>
        /// 	Gets or sets the name of the component.
        /// </summary>
        public string Name
        {
            get { return GetNameCore(); }
            // The name comes only from GetNameCore; assigning a name always throws.
            set { throw new InvalidOperationException(TypeNameSubkeyName); }
        }

        /// <summary>
        /// 	Represents main window for this shell
        /// </summary>
        /// <remarks>
        /// This member resolves the window lazily through <see cref="RetrieveMainFrameWindow"/>.
        /// </remarks>
        public IWin32Window MainFrameWindow
        {
            get
            {
                lock (SyncRoot)
                {
                    // Resolved under SyncRoot so that concurrent first reads do not run the lookup
                    // twice.
                    return _mainFrameWindow ?? InitializeMainFrameWindow();
                }
            }
        }

        /// <summary>
        /// 	Gets HWND of the shell
        /// </summary>
        public IntPtr MainHwnd
        {
            // Not locked, unlike MainFrameWindow; with the default RetrieveMainHwnd returning
            // zero, every read calls it again.
            get { return (_mainHwnd != IntPtr.Zero) ? _mainHwnd : InitializeMainHwnd(); }
        }

        /// <summary>
        /// 	Resolves main window for this shell and pidl services
        /// </summary>
        /// <remarks>
        /// This default implementation returns <see cref="IntPtr.Zero"/>.
        /// </remarks>
        /// <returns> The resolved instance </returns>
        protected virtual IntPtr RetrieveMainHwnd()
        {
            return IntPtr.Zero;
        }

        /// <summary>
        /// 	Initializes <see cref="_mainHwnd"/>
        /// </summary>
        /// <returns> The main frame HWND for this instance </returns>
        private IntPtr InitializeMainHwnd()
        {
            _mainHwnd = RetrieveMainHwnd();
            return _mainHwnd;
        }

        /// <summary>
        /// 	Represents a IUnknown in Guid struct
        /// </summary>
        private static readonly Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");

        #region Inner nested classes

        /// <summary>
        /// Defines a synchronized container which supports the <see cref="Dispose()"/> pattern.
        /// </summary>
        private class SynchronizedContainer : IContainer
        {
            /// <summary>
            /// Synchronization root
            /// </summary>
            private readonly object SyncRoot;

            /// <summary>
            /// Site information for this component
            /// </summary>
            private ISite _site;

            /// <summary>
            /// Nested container
            /// </summary>
            private Container _nested;

            /// <summary>
            /// Sites assigned by the nested container, kept until the component is removed
            /// </summary>
            private readonly Dictionary<IComponent, ISite> _nestedSites = new Dictionary<IComponent, ISite>();

            #region Construction and destruction

            /// <summary>
            /// The lock object is shared with the shell so container operations and shell
            /// operations serialize on the same monitor.
            /// </summary>
            public SynchronizedContainer(object sync, ISite site)
            {
                // assignments
                SyncRoot = sync;
                _site = site;

                // nested container
                _nested = new Container();
            }

            /// <summary>
            /// The finalizer passes false, so it only clears references and never takes the lock or
            /// disposes the nested container.
            /// </summary>
            ~SynchronizedContainer()
            {
                // Reaches no managed objects other than clearing the fields, which is all a
                // finalizer may safely do.
                Dispose(false);
            }

            /// <summary>
            /// Releases unmanaged and - optionally - managed resources
            /// </summary>
            /// <param name="disposing">True indicates the method is called by the developer</param>
            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    // process synchronization
                    lock (SyncRoot)
                    {
                        // resource releasing
                        if (_nested != null)
                        {
                            _nested.Dispose();
                        }
                    }
                }

                // assignment
                _site = null;
                // Cleared so that Add, Remove and Components throw NullReferenceException after
                // disposal.
                _nested = null;
            }

            /// <summary>
            /// Releases all resources used by this instance
            /// </summary>
            public void Dispose()
            {
                // release all resources
                Dispose(true);

                // ...and skip the finalizer
                GC.SuppressFinalize(this);
            }

            #endregion Construction and destruction

            #region IContainer Members

            /// <summary>
            /// Adds the specified component to the <see cref="Container"/> with the specified name.
            /// </summary>
            /// <param name="component">The component to add.</param>
            /// <param name="name">The name to apply to the component.</param>
            public void Add(IComponent component, string name)
            {
                lock (SyncRoot)
                {
                    _nested.Add(component, name);
                    _nestedSites[component] = component.Site;
                    // Overwrites whatever site Container.Add assigned, so every component sees the
                    // shell as its site.
                    component.Site = _site;
                }
            }

            /// <summary>
            /// Adds the specified component to the <see cref="Container"/>.
            /// </summary>
            /// <param name="component">The component to add.</param>
            public void Add(IComponent component)
            {
                lock (SyncRoot)
                {
                    _nested.Add(component);
                    _nestedSites[component] = component.Site;
                    component.Site = _site;
                }
            }

            /// <summary>
            /// Gets all the components in the <see cref="Container"/>.
            /// </summary>
            /// <returns>A collection that contains the <see cref="Container"/>'s components.</returns>
            public ComponentCollection Components
            {
                get
                {
                    lock (SyncRoot)
                    {
                        return _nested.Components;
                    }
                }
            }

            /// <summary>
            /// Removes a component from the <see cref="Container"/>.
            /// </summary>
            /// <param name="component">The component to remove.</param>
            public void Remove(IComponent component)
            {
                lock (SyncRoot)
                {
                    ISite nestedSite;
                    if (_nestedSites.TryGetValue(component, out nestedSite))
                    {
                        _nestedSites.Remove(component);
                        component.Site = nestedSite;
                    }
                    _nested.Remove(component);
                    // The check avoids invoking the Site setter when it is already null;
                    // components that throw on assigning a site would otherwise fail here.
                    if (component.Site != null)
                    {
                        component.Site = null;
                    }
                }
            }

            #endregion IContainer Members
        }

        #endregion Inner nested classes
    }
}
