// Part of the example of the workbench shell: the automation object (DTE) that an add-in gets in
// OnConnection, and the shell services it asks for through it: the solution and its events, the
// current selection, the shell's state and the ACF solution model. Tool windows that an add-in
// creates are hosted in a plain form.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf.Core.Authoring;
using OleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace AddinHostExample
{
    public class Shell
    {
        private const int E_NOINTERFACE = unchecked((int)0x80004002);
        private readonly Dictionary<Guid, object> services = new Dictionary<Guid, object>();

        public object Dte { get; private set; }
        public object AddIn { get; private set; }
        public StandIn Solution { get; private set; }
        /// <summary>The objects the user has selected in the solution tree.</summary>
        public List<object> Selection { get; private set; }
        /// <summary>The add-in's tool windows, by caption, with the control each one hosts.</summary>
        public Dictionary<string, Control> ToolWindows { get; private set; }

        public Shell(IAcfSolution acfSolution)
        {
            // The shell marks its main thread as the UI thread of the shell SDK, which the SDK's
            // service lookups check (the SDK gives the shell an internal call for it).
            typeof(Microsoft.VisualStudio.Shell.ThreadHelper).GetMethod("SetUIThread", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            Selection = new List<object>();
            ToolWindows = new Dictionary<string, Control>();
            AddIn = StandIn.Make(null, typeof(AddIn)).Set("Name", "Add-in").Object;

            StandIn windows = StandIn.Make(null, typeof(Windows2));
            windows.Set("CreateToolWindow2", (Func<object[], object>)CreateToolWindow);
            StandIn dte = StandIn.Make(null, typeof(DTE2), typeof(OleServiceProvider));
            dte.Set("Windows", windows.Object);
            dte.Set("QueryService", (Func<object[], object>)QueryService);
            Dte = dte.Object;

            Solution = StandIn.Make(new List<object>(), typeof(IVsSolution));
            Solution.Set("AdviseSolutionEvents", (Func<object[], object>)(a => { Sinks.Add(a[0]); a[1] = (uint)Sinks.Count; return 0; }));
            Solution.Set("UnadviseSolutionEvents", (Func<object[], object>)(a => 0));
            services[typeof(SVsSolution).GUID] = Solution.Object;
            services[typeof(IAcfSolution).GUID] = acfSolution;

            object container = StandIn.Make(null, typeof(ISelectionContainer))
                .Set("CountObjects", (Func<object[], object>)(a => { a[1] = (uint)Selection.Count; return 0; }))
                .Set("GetObjects", (Func<object[], object>)(a => { Selection.CopyTo((object[])a[2]); return 0; })).Object;
            services[typeof(SVsShellMonitorSelection).GUID] = StandIn.Make(null, typeof(IVsMonitorSelection))
                .Set("GetCurrentSelection", (Func<object[], object>)(a =>
                {
                    a[3] = Selection.Count > 0 ? Marshal.GetIUnknownForObject(container) : IntPtr.Zero;
                    return 0;
                })).Object;
            services[typeof(SVsActivityLog).GUID] = StandIn.Make(null, typeof(IVsActivityLog))
                .Set("LogEntry", (Func<object[], object>)(a => { System.Diagnostics.Trace.WriteLine("Activity log: " + a[1] + ": " + a[2]); return 0; })).Object;
            services[typeof(SVsShell).GUID] = StandIn.Make(null, typeof(IVsShell))
                .Set("GetProperty", (Func<object[], object>)(a => { a[1] = false; return 0; })).Object; // not starting up (no zombie)
        }

        public List<object> Sinks = new List<object>();

        /// <summary>Tells the add-ins that listen to solution events what the shell did.</summary>
        public void RaiseSolutionEvent(string name, params object[] args)
        {
            foreach (object sink in Sinks)
            {
                MethodInfo method = typeof(IVsSolutionEvents3).GetMethod(name) ?? typeof(IVsSolutionEvents).GetMethod(name);
                method.Invoke(sink, args);
            }
        }

        public void AddService(Guid guid, object service)
        {
            services[guid] = service;
        }

        private object QueryService(object[] args)
        {
            object service;
            if (!services.TryGetValue((Guid)args[0], out service))
            {
                args[2] = IntPtr.Zero;
                return E_NOINTERFACE;
            }
            args[2] = Marshal.GetIUnknownForObject(service);
            return 0;
        }

        /// <summary>
        /// CreateToolWindow2(addIn, assembly path, class name, caption, guid, ref control): makes
        /// the control and shows it in a form of its own.
        /// </summary>
        private object CreateToolWindow(object[] args)
        {
            var control = (Control)Assembly.LoadFrom((string)args[1]).CreateInstance((string)args[2]);
            string caption = (string)args[3];
            var form = new Form { Text = caption, Width = 1000, Height = 700 };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            ToolWindows[caption] = control;
            args[5] = control;
            StandIn window = StandIn.Make(null, typeof(Window)).Set("Caption", caption);
            window.Set("Visible", false);
            window.Set("set_Visible", (Func<object[], object>)(a => { window.Set("Visible", a[0]); return null; }));
            window.Set("Close", (Func<object[], object>)(a => { form.Close(); ToolWindows.Remove(caption); return null; }));
            return window.Object;
        }
    }
}
