// Stands in for the shell's own services that the packages ask for (the shell is not rebuilt): the
// service registry (IProfferService: a package's promoted services are printed and handed to the
// packages that ask for them, the first package's that offers one), the local registry
// (LocalRegistry), the open solution (the host shell's, until a package offers one), and, for any
// other shell interface, a plain stand-in that prints each call with its text arguments and answers
// S_OK, with stand-ins again for the interfaces it hands out (a tool window's frame, which shows its
// pane in a window, an output pane); the shell itself answers which packages are loaded and whether it
// is still starting, and tells the packages that watch it when it has started. Also watches what a
// command leaves: the windows it opens (printed with their titles and closed, as a user would), and
// the files it writes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Windows.Forms;
using LogicEngineStandIn;
using Microsoft.VisualStudio.Shell.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace ShellHostExample
{
    internal sealed class Shell : IProfferService
    {
        private readonly Dictionary<Guid, object> answers_ = new Dictionary<Guid, object>();
        private readonly List<IOleServiceProvider> proffered_ = new List<IOleServiceProvider>();
        private readonly SortedSet<string> files_ = new SortedSet<string>();
        private readonly List<FileSystemWatcher> watchers_ = new List<FileSystemWatcher>();
        private readonly HashSet<Form> seen_ = new HashSet<Form>();
        private readonly System.Windows.Forms.Timer timer_ = new System.Windows.Forms.Timer { Interval = 300 };

        public Shell()
        {
            HostShell.Instance.OtherServices = Answer;
            StandIn.Quiet = StandIn.Started = false;
            StandIn.Sinks.Clear();
            answers_[typeof(SProfferService).GUID] = this;
            answers_[typeof(SLocalRegistry).GUID] = new LocalRegistry();
            // The open solution, which the shell's project-system package offers.
            answers_[typeof(ZalveLia.Acf.Core.Authoring.IAcfSolution).GUID] = HostShell.Instance.Solution;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            answers_[typeof(SVsTaskSchedulerService).GUID] = new TaskSchedulerService();
            foreach (string folder in new[] { Environment.CurrentDirectory,
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) }.Where(Directory.Exists).Distinct())
            {
                var watcher = new FileSystemWatcher(folder) { IncludeSubdirectories = true };
                watcher.Created += (s, e) => Written(e.FullPath);
                watcher.Changed += (s, e) => Written(e.FullPath);
                watcher.Renamed += (s, e) => Written(e.FullPath);
                watcher.EnableRaisingEvents = true;
                watchers_.Add(watcher);
            }
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += (s, e) => Console.WriteLine("  stops in a window: " + Describe(e.Exception));
            // A modal dialog runs its own message loop, in which the timer shows and closes it.
            timer_.Tick += (s, e) => Windows();
            timer_.Start();
        }

        public static IEnumerable<Type> Types(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        public static T Try<T>(Func<T> get)
        {
            try { return get(); }
            catch (Exception) { return default(T); } // a type that Mono can't load (WPF) is passed over
        }

        /// <summary>
        /// The shell's runtime gives each type without a [Guid] a GUID of its own; Mono gives them all the
        /// empty GUID, by which the SDK keys a package's services and asks the shell for the others. The
        /// package's table tells such types apart, and notes the type it was last asked for: the one that
        /// the package then asks the shell for, when it doesn't hold it.
        /// </summary>
        public void Site(Microsoft.VisualStudio.Shell.Package package)
        {
            FieldInfo field = typeof(Microsoft.VisualStudio.Shell.Package).GetField("_services", BindingFlags.Instance | BindingFlags.NonPublic);
            var services = (Dictionary<Type, object>)field.GetValue(package);
            var apart = (Dictionary<Type, object>)Activator.CreateInstance(services.GetType());
            typeof(Dictionary<Type, object>).GetField("_comparer", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(apart, new TypeComparer());
            foreach (KeyValuePair<Type, object> service in services)
                apart.Add(service.Key, service.Value);
            field.SetValue(package, apart);
            HostShell.Instance.Packages.Add(package);
        }

        private sealed class TypeComparer : IEqualityComparer<Type>
        {
            [ThreadStatic]
            public static Type Asked;

            public bool Equals(Type x, Type y)
            {
                bool same = x == y || (x.GUID == y.GUID && x.GUID != Guid.Empty);
                if (same)
                    Asked = null; // the package holds it
                return same;
            }

            public int GetHashCode(Type type)
            {
                if (type.GUID != Guid.Empty)
                    return type.GUID.GetHashCode();
                Asked = type;
                return type.GetHashCode();
            }
        }

        /// <summary>A promoted service of a type without [Guid] that a package asks for: the first sited package's that offers it.</summary>
        private object WithoutGuid()
        {
            Type type = TypeComparer.Asked;
            TypeComparer.Asked = null;
            MethodBase caller = new System.Diagnostics.StackTrace().GetFrames().Select(f => f.GetMethod())
                .FirstOrDefault(m => m != null && m.DeclaringType != typeof(Shell) && m.DeclaringType != typeof(HostShell) && m.DeclaringType != typeof(Microsoft.VisualStudio.Shell.ServiceProvider));
            if (type == null || caller == null || caller.Name != "GetService" || caller.DeclaringType != typeof(Microsoft.VisualStudio.Shell.Package))
                return null; // asked for through the shell's global provider alone: the type isn't known
            FieldInfo field = typeof(Microsoft.VisualStudio.Shell.Package).GetField("_services", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (Microsoft.VisualStudio.Shell.Package package in HostShell.Instance.Packages)
            {
                var services = (Dictionary<Type, object>)field.GetValue(package);
                object service;
                if (services.TryGetValue(type, out service) && service != null && service.GetType().Name == "ProfferedService")
                    return ((IServiceProvider)package).GetService(type);
            }
            Console.WriteLine("  asked for {0}: not here", type.FullName);
            return null;
        }

        public static string Describe(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            string at = e.StackTrace?.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => !l.StartsWith("at System.") && !l.StartsWith("at (wrapper"));
            return e.GetType().Name + ": " + e.Message + (at != null ? " (" + at + ")" : "");
        }

        /// <summary>Prints the windows the last step opened and the files it wrote.</summary>
        public void Report()
        {
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Windows();
            lock (files_)
            {
                foreach (string file in files_)
                    Console.WriteLine("  file written: " + file);
                files_.Clear();
            }
        }

        /// <summary>The shell has loaded the packages and leaves its zombie state: it tells the packages that watch its properties.</summary>
        public void Start()
        {
            StandIn.Started = true;
            Console.WriteLine("shell started");
            foreach (IVsShellPropertyEvents sink in StandIn.Sinks)
            {
                try { sink.OnShellPropertyChange((int)__VSSPROPID.VSSPROPID_Zombie, false); }
                catch (Exception e) { Console.WriteLine("  stops: " + Describe(e)); }
            }
            Report();
        }

        /// <summary>Closes the packages, the last loaded first, as the shell does when it exits; it prints no more calls.</summary>
        public void Close()
        {
            timer_.Stop();
            watchers_.ForEach(w => w.Dispose());
            StandIn.Quiet = true;
            for (int i = HostShell.Instance.Packages.Count - 1; i >= 0; i--)
            {
                Try(() => ((IVsPackage)HostShell.Instance.Packages[i]).Close());
                HostShell.Instance.Packages.RemoveAt(i);
            }
        }

        private void Written(string file)
        {
            if (File.Exists(file))
                lock (files_)
                    files_.Add(file);
        }

        private void Windows()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => seen_.Add(f)).ToList())
            {
                // Mono's message box draws its text itself.
                object text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form);
                Console.WriteLine("  window opened: {0} \"{1}\"{2}", form.GetType().Name, form.Text, text != null ? ": " + text : "");
                form.Close();
            }
        }

        private object Answer(Guid service)
        {
            object answer;
            if (service == Guid.Empty)
                return WithoutGuid(); // Mono's GUID of a type without [Guid]
            if (answers_.TryGetValue(service, out answer))
                return answer;
            foreach (IOleServiceProvider provider in proffered_)
            {
                Guid unknown = new Guid("00000000-0000-0000-C000-000000000046"), id = service;
                IntPtr pointer;
                if (provider.QueryService(ref id, ref unknown, out pointer) == 0 && pointer != IntPtr.Zero)
                    return answers_[service] = Marshal.GetObjectForIUnknown(pointer);
            }
            Type type = Find(service);
            Type contract = type == null ? null : type.Assembly.GetType(type.Namespace + ".I" + type.Name.Substring(1));
            // A service whose interface is named otherwise (SVsShellMonitorSelection: IVsMonitorSelection) shares its GUID.
            if (type != null && contract == null)
                contract = Types(type.Assembly).FirstOrDefault(t => Try(() => t != type && t.IsInterface && t.GUID == service));
            // The environment's dialog font (IUIHostLocale) is not handed: Mono's Font.FromLogFont, through
            // which the packages apply it, takes only its own LOGFONT; without it they keep their own font.
            if (type != null && type.Namespace.StartsWith("Microsoft.VisualStudio") && contract != null && contract.IsInterface && contract != typeof(IUIHostLocale))
                answer = StandIn.For(contract);
            else
                Console.WriteLine("  asked for {0}: not here", type != null ? type.FullName : service.ToString());
            return answers_[service] = answer;
        }

        private static Type Find(Guid guid)
        {
            return guid == Guid.Empty ? null : AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types).FirstOrDefault(t => Try(() => t.GUID == guid));
        }

        public int ProfferService(ref Guid rguidService, IOleServiceProvider psp, out uint pdwCookie)
        {
            Console.WriteLine("  service registered: " + (Find(rguidService)?.FullName ?? (rguidService == Guid.Empty ? "a type without [Guid]" : rguidService.ToString())));
            answers_.Remove(rguidService);
            proffered_.Add(psp);
            pdwCookie = (uint)proffered_.Count;
            return 0;
        }

        public int RevokeService(uint dwCookie)
        {
            return 0;
        }

        /// <summary>The shell's task scheduler: the context of its main thread, which the SDK's thread helper asks for (tasks are not called).</summary>
        private sealed class TaskSchedulerService : IVsTaskSchedulerService, IVsTaskSchedulerService2
        {
#pragma warning disable VSSDK005 // this is the shell, which makes the one context
            private readonly Microsoft.VisualStudio.Threading.JoinableTaskContext context_ = new Microsoft.VisualStudio.Threading.JoinableTaskContext();
#pragma warning restore VSSDK005
            public object GetAsyncTaskContext() { return context_; }
            public object GetTaskScheduler(uint context) { return System.Threading.Tasks.TaskScheduler.Default; }
            public IVsTask CreateTask(uint context, IVsTaskBody body) { throw new NotImplementedException(); }
            public IVsTask CreateTaskEx(uint context, uint options, IVsTaskBody body, object state) { throw new NotImplementedException(); }
            public IVsTask ContinueWhenAllCompleted(uint context, uint count, IVsTask[] tasks, IVsTaskBody body) { throw new NotImplementedException(); }
            public IVsTask ContinueWhenAllCompletedEx(uint context, uint count, IVsTask[] tasks, uint options, IVsTaskBody body, object state) { throw new NotImplementedException(); }
            public IVsTaskCompletionSource CreateTaskCompletionSource() { throw new NotImplementedException(); }
            public IVsTaskCompletionSource CreateTaskCompletionSourceEx(uint options, object asyncState) { throw new NotImplementedException(); }
        }

        /// <summary>
        /// A shell interface that prints each call and answers S_OK with stand-ins for what it hands out;
        /// it also answers to the later versions of its interface (IVsWindowFrame2 of a frame).
        /// </summary>
        private sealed class StandIn : RealProxy, IRemotingTypeInfo
        {
            private readonly Type contract_;
            private Microsoft.VisualStudio.Shell.WindowPane pane_; // of a tool window's frame: the pane it holds
            private readonly Dictionary<int, object> properties_ = new Dictionary<int, object>();

            private StandIn(Type contract) : base(contract)
            {
                contract_ = contract;
            }

            public static object For(Type contract)
            {
                return new StandIn(contract).GetTransparentProxy();
            }

            public string TypeName { get; set; }

            public static bool Quiet { get; set; }

            /// <summary>Whether the shell has started; the packages that watch its properties are told when it does.</summary>
            public static bool Started { get; set; }

            public static readonly List<IVsShellPropertyEvents> Sinks = new List<IVsShellPropertyEvents>();

            public bool CanCastTo(Type type, object o)
            {
                return type.IsAssignableFrom(contract_) || (type.IsInterface && type.Namespace == contract_.Namespace && type.Name.StartsWith(contract_.Name)
                    && type.Name.Substring(contract_.Name.Length).All(char.IsDigit));
            }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                var method = (MethodInfo)call.MethodBase;
                ParameterInfo[] parameters = method.GetParameters();
                object[] args = call.Args.ToArray();
                var texts = new List<string>();
                for (int i = 0; i < parameters.Length; i++)
                {
                    Type type = parameters[i].ParameterType;
                    if (type.IsByRef && parameters[i].IsOut)
                    {
                        args[i] = Default(type.GetElementType());
                        if (args[i] != null && RemotingServices.IsTransparentProxy(args[i]) && RemotingServices.GetRealProxy(args[i]) is StandIn frame)
                            frame.pane_ = call.Args.OfType<Microsoft.VisualStudio.Shell.WindowPane>().FirstOrDefault();
                    }
                    else if (args[i] is string text && text.Length > 0)
                        texts.Add("\"" + text + "\"");
                }
                object value;
                if (method.Name == "SetProperty" && args.Length == 2 && args[0] is int set)
                    properties_[set] = args[1];
                else if (method.Name == "GetProperty" && args.Length == 2 && args[0] is int get)
                    args[1] = properties_.TryGetValue(get, out value) ? value : Property(get);
                // The packages loaded are the ones sited; no other package loads.
                if ((method.Name == "IsPackageLoaded" || method.Name == "LoadPackage") && contract_ == typeof(IVsShell))
                    args[1] = HostShell.Instance.Packages.FirstOrDefault(p => p.GetType().GUID == (Guid)args[0]);
                if (method.Name == "AdviseShellPropertyChanges" && args[0] is IVsShellPropertyEvents sink)
                    Sinks.Add(sink);
                if (method.Name == "Show" && pane_?.Window is Control control)
                    new Form { Text = properties_.TryGetValue((int)__VSFPROPID.VSFPROPID_Caption, out value) ? value as string : "", Controls = { control } }.Show();
                if (!Quiet && method.DeclaringType != typeof(object) && contract_ != typeof(IVsInvalidateCachedCommandState)) // the SDK's own bookkeeping
                    Console.WriteLine("  shell: {0}.{1}({2})", method.DeclaringType.Name, method.Name, string.Join(", ", texts));
                // The shell sites a new tool window's pane with the provider it was given.
                if (method.Name == "CreateToolWindow" && call.Args.OfType<IVsWindowPane>().FirstOrDefault() is IVsWindowPane pane)
                    pane.SetSite(call.Args.OfType<IOleServiceProvider>().FirstOrDefault() ?? HostShell.Instance);
                // An enumerator of the shell's (running documents, hierarchies) holds nothing: S_FALSE at once.
                if (method.Name == "Next" && contract_.Name.StartsWith("IEnum") && method.ReturnType == typeof(int))
                    return new ReturnMessage(1, args, args.Length, call.LogicalCallContext, call);
                return new ReturnMessage(method.ReturnType == typeof(void) ? null : Default(method.ReturnType), args, args.Length, call.LogicalCallContext, call);
            }

            /// <summary>
            /// Properties are kept as set. The shell is starting (a zombie) while it loads the packages; a
            /// frame shows its pane in a window of its own: floating, with a user context of its own (the help keywords).
            /// </summary>
            private object Property(int id)
            {
                if (id == (int)__VSSPROPID.VSSPROPID_Zombie && contract_ == typeof(IVsShell))
                    return !Started;
                if (id == (int)__VSFPROPID.VSFPROPID_FrameMode)
                    return VSFRAMEMODE.VSFM_Float;
                if (id == (int)__VSFPROPID.VSFPROPID_UserContext && contract_ == typeof(IVsWindowFrame))
                    return properties_[id] = For(typeof(IVsUserContext));
                return null;
            }

            private static object Default(Type type)
            {
                if (type.IsInterface && type.Namespace.StartsWith("Microsoft.VisualStudio"))
                    return For(type);
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
        }
    }
}
