using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Softing.OPCToolbox;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// The thread behind "project management.LOAD PROJECT" (gateway mode): each value written
    /// there names a project to add to the address space, "&lt;project folder&gt; --lm=&lt;loading
    /// mode&gt; --tt=&lt;target type&gt;". The loading mode selects the symbol sections (bit 1
    /// SYSTEM, bit 2 REGULAR; all when omitted) and the target type the files (0 simulator, 1 TIC,
    /// 2 C; TIC when omitted). The folder may also be given as an existing file inside it. The write
    /// succeeds when the loader has built the project's tree; a project already loaded only gets
    /// the sections it misses.
    /// </summary>
    internal class ProjectLoaderThread : IIsaOpcThread
    {
        private readonly IsaComList requestQueue;
        private readonly Isa5Loader loader;
        private readonly Thread thread;

        public ProjectLoaderThread(IsaComList theRequestQueue, Isa5Loader theLoader)
        {
            requestQueue = theRequestQueue;
            loader = theLoader;
            thread = new Thread(Run) { IsBackground = true, Name = "LoadProject" };
        }

        public void Run()
        {
            requestQueue.MutexThreadEnd.WaitOne();
            try
            {
                WaitHandle[] events = { requestQueue.StopThreadEvent, requestQueue.NotEmptyEvent };
                while (!requestQueue.StopThread)
                {
                    if (WaitHandle.WaitAny(events) == 0)
                    {
                        break;
                    }
                    IsaRequest request;
                    lock (requestQueue.AcquireLock())
                    {
                        if (requestQueue.Count == 0)
                        {
                            requestQueue.NotEmptyEvent.Reset();
                            continue;
                        }
                        request = requestQueue[0];
                    }
                    requestQueue.CommandStatus = ThreadCommandStatus.RUNNING;
                    request.Result = Load(request.Value == null ? null : request.Value.Data as string)
                        ? EnumResultCode.S_OK
                        : EnumResultCode.E_FAIL;
                    request.Complete();
                    requestQueue.RemoveAt(0);
                    requestQueue.CommandStatus = ThreadCommandStatus.IDLE;
                }
            }
            catch (ThreadAbortException)
            {
                Form1.OPCLog.Info("ProjectLoaderThread: aborted");
            }
            finally
            {
                requestQueue.MutexThreadEnd.ReleaseMutex();
            }
        }

        /// <summary>Loads the project that the written text names; false when the text or the load fails.</summary>
        internal bool Load(string theCommand)
        {
            string projectPath;
            uint loadingMode;
            uint targetType;
            if (!TryParse(theCommand, out projectPath, out loadingMode, out targetType))
            {
                Form1.OPCLog.Error("ProjectLoaderThread: invalid LOAD PROJECT value: " + theCommand);
                return false;
            }
            Form1.OPCLog.Info("ProjectLoaderThread: loading project " + projectPath + ", loading mode " + loadingMode + ", target type " + targetType);
            try
            {
                // The value names the project folder or a file inside it; anything else (a path
                // that does not exist) is refused rather than taken as its parent folder.
                FileInfo inProject;
                if (Directory.Exists(projectPath))
                {
                    inProject = new FileInfo(projectPath.TrimEnd('\\', '/') + Path.DirectorySeparatorChar);
                }
                else if (File.Exists(projectPath))
                {
                    inProject = new FileInfo(projectPath);
                }
                else
                {
                    Form1.OPCLog.Error("ProjectLoaderThread: project folder not found: " + projectPath);
                    return false;
                }
                lock (loader.AcquireLock())
                {
                    return loader.LoadProjectTree(inProject, loadingMode, targetType);
                }
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (Exception e)
            {
                Form1.OPCLog.Error("ProjectLoaderThread: loading " + projectPath + " failed", e);
                return false;
            }
        }

        /// <summary>
        /// Splits "&lt;path&gt; --lm=&lt;n&gt; --tt=&lt;n&gt;" (options in any order, each optional,
        /// case sensitive). False for an empty path, an unknown option or a value that is not a
        /// number.
        /// </summary>
        internal static bool TryParse(string theCommand, out string projectPath, out uint loadingMode, out uint targetType)
        {
            loadingMode = ParamContainerConstants.PROJECT_LOADING_SECTION_ALL_VAR;
            targetType = (uint)ParamContainerConstants.DEFAULT_targetType;
            string[] parts = (theCommand ?? string.Empty).Split(new[] { "--" }, StringSplitOptions.None);
            projectPath = parts[0].Trim().Trim('"');
            if (projectPath.Length == 0)
            {
                return false;
            }
            for (int i = 1; i < parts.Length; i++)
            {
                string option = parts[i].Trim();
                uint value;
                if (option.StartsWith(ParamContainerConstants.PROJECT_LOADING_MODE_PARAM, StringComparison.Ordinal)
                    && uint.TryParse(option.Substring(ParamContainerConstants.PROJECT_LOADING_MODE_PARAM.Length), NumberStyles.None, CultureInfo.InvariantCulture, out value))
                {
                    loadingMode = value;
                }
                else if (option.StartsWith(ParamContainerConstants.PROJECT_LOADING_TARGET_PARAM, StringComparison.Ordinal)
                    && uint.TryParse(option.Substring(ParamContainerConstants.PROJECT_LOADING_TARGET_PARAM.Length), NumberStyles.None, CultureInfo.InvariantCulture, out value))
                {
                    targetType = value;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        public void StartWorking()
        {
            requestQueue.ThreadStarted = true;
            thread.Start();
        }

        public void KillThread()
        {
            thread.Abort("Kill");
            thread.Join();
        }

        public bool IsIsaThreadStarted()
        {
            return thread.IsAlive;
        }

        /// <summary>The thread serves projects, not resources: nothing to record.</summary>
        public void AddResource(ResourceDescriptor theResourceDescriptor)
        {
        }
    }
}
