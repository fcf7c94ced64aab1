// Stands in for the IDE's logic engine (its compiler and its target-execution package), a host
// program that is not in the repository. Its compiled image of a project is the project's own logic
// as the project document writes it (Isa5Library.SaveMdbXml: the project's tables, the resource's
// POUs and variables among them), so the image and its CRC change when the logic changes. A build
// before a download writes the compiler's link report (<resource>_MdfLinkReport.mtc: build time
// DAT_NEW, CRC_NEW), which the project reads to know that its compilation is up to date. It handles
// the download and upload commands of its command set ({827ABD9B-ACBC-4d4f-935F-8CAF96EB6B9C},
// 0x6001 and 0x6002) as the engine does: it has the connected controller (IMicro800ConnectedController)
// start the operation, moves the image over the CIP file transfer (LogicImageFile), then has the
// connected controller finish the operation, whose last step has the engine reset download mode
// (custom command 27: the controller leaves download mode, in program). It answers the compiled,
// running and stored image information; the running and stored ones are read back from the
// controller. Its data value manager moves the logical values of a resource's variables (the
// workbench's logical-values service) to the controller and back (DataValuesFile); the controller
// runs no logic, so it keeps them as they were downloaded.
using System;
using System.IO;
using System.Linq;
using System.Text;
using TorvaZa.ConnectedComponentsWorkbench.ConnectedControllerConfigComms;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.DataUploadDownload.Api;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Internal.Control;
using ZalveLia.Workbench.Internal.LogicalValues;

namespace LogicEngineStandIn
{
    /// <summary>The logic engine: compiled image, download and upload of the logic and of the data values, image information.</summary>
    public sealed class LogicEngine : IIsa5CompiledImageInfoProvider, IIsa5RunningImageInfoProvider, IIsa5StoredImageInfoProvider,
        IIsa5CustomCommandWriter, IDataValueManager
    {
        public static readonly Guid TargetExecutionCommands = new Guid("827ABD9B-ACBC-4d4f-935F-8CAF96EB6B9C");
        public const int DownloadCommand = 0x6001;
        public const int UploadCommand = 0x6002;
        /// <summary>The custom command that takes the controller out of download mode.</summary>
        public const int ResetDownloadModeCommand = 27;
        // No file gives the image version: 1.
        private const uint ImageVersion = 1;
        private static readonly LogicEngine instance = new LogicEngine();
        private ImageInfo compiled_;
        private ImageInfo previous_;
        private IAcfResource resource_;

        private LogicEngine() { }

        public static LogicEngine Instance
        {
            get { return instance; }
        }

        /// <summary>Runs a command of the engine's command set; other commands are not the engine's.</summary>
        public void Execute(Guid commandSet, int command, object input)
        {
            var controller = CCWSingleton.Instance.GetServiceProvider(CCWSingleton.Provider_Micro800ConnectedController) as IMicro800ConnectedController;
            if (commandSet != TargetExecutionCommands || controller == null)
                return;
            if (command == DownloadCommand)
                Download(controller);
            else if (command == UploadCommand)
                Upload(controller, "Discover".Equals(input));
        }

        private static bool Underway(IMicro800ConnectedController controller, UserAction action)
        {
            return controller.ControllerState != null && controller.ControllerState.CurrentUserAction == action;
        }

        private void Download(IMicro800ConnectedController controller)
        {
            byte[] image;
            ImageInfo info = Compile(out image);
            if (info == null)
                return;
            WriteLinkReport(info);
            controller.Download();
            if (!Underway(controller, UserAction.Download))
                return;
            CIPConnectionWrapper.ExecuteAction(SuperTDBConstants.GUID_Download, new LogicImageFile(info, image));
            controller.FinishDownload();
        }

        private static void Upload(IMicro800ConnectedController controller, bool discoverModules)
        {
            controller.Upload();
            if (!Underway(controller, UserAction.Upload))
                return;
            LogicImageFile file = ReadImage();
            HostProject project = HostShell.Instance.Solution.Project;
            bool read = file != null && project != null;
            if (read)
            {
                // The controller's logic replaces the project's.
                project.Document.Data.Clear();
                project.Document.Data.ReadXml(new MemoryStream(file.Image));
            }
            controller.FinishUpload(!read, discoverModules);
        }

        /// <summary>The open project's image and its information; null without a project.</summary>
        private ImageInfo Compile(out byte[] image)
        {
            image = null;
            HostProject project = HostShell.Instance.Solution.Project;
            if (project == null)
                return null;
            image = Pack(project);
            uint crc = Isa5CRC32.MakeCRC(new string(image.Select(b => (char)b).ToArray()));
            if (compiled_ == null || compiled_.Crc != crc)
            {
                previous_ = compiled_;
                compiled_ = new ImageInfo(crc, ImageVersion, DateTime.Now);
            }
            return compiled_;
        }

        /// <summary>The project's tables as the document writes them.</summary>
        private static byte[] Pack(HostProject project)
        {
            string tables = Path.GetTempFileName();
            try
            {
                project.Document.SaveMdbXml(tables);
                return File.ReadAllBytes(tables);
            }
            finally
            {
                File.Delete(tables);
            }
        }

        /// <summary>The compiler's link report of the resource: its build time and its image's CRC.</summary>
        private static void WriteLinkReport(ImageInfo info)
        {
            var resource = SELDALOR.CCWShellUtilities.Micro800Utility.GetMicro800Resource() as Isa5Resource;
            FileSystemInfo folder = resource == null ? null : resource.GetFileSystemPath();
            if (folder == null)
                return;
            Directory.CreateDirectory(folder.FullName);
            File.WriteAllText(Path.Combine(folder.FullName, resource.OriginalName + "_MdfLinkReport.mtc"),
                "[RESULT]\r\nDAT_NEW=" + ProjectStructure.ResourcesRow.ToLastModifDate(info.Date.ToUniversalTime()) + "\r\nCRC_NEW=" + info.Crc.ToString("X8") + "\r\n");
        }

        /// <summary>The image file as the controller holds it; null when it holds none.</summary>
        private static LogicImageFile ReadImage()
        {
            var file = new LogicImageFile();
            return CIPConnectionWrapper.ExecuteAction(SuperTDBConstants.GUID_Upload, file) == 0 && file.Info != null ? file : null;
        }

        /// <summary>What the controller holds; CRC 0 when it holds no image.</summary>
        private static IIsa5ResourceImageInfo ControllerImageInfo()
        {
            LogicImageFile file = ReadImage();
            return file == null ? new ImageInfo(0, 0, DateTime.MinValue) : (IIsa5ResourceImageInfo)file.Info;
        }

        public IIsa5ResourceImageInfo GetLocalCompiledImageInfo(IAcfResource resource)
        {
            byte[] image;
            return Compile(out image);
        }

        public IIsa5ResourceImageInfo GetPreviousLocalCompiledImageInfo(IAcfResource resource)
        {
            return previous_;
        }

        public IIsa5ResourceImageInfo GetControllerRunningImageInfo(IAcfResource resource)
        {
            return ControllerImageInfo();
        }

        /// <summary>The controller keeps the image it runs stored: one image file.</summary>
        public IIsa5ResourceImageInfo GetControllerStoredImageInfo(IAcfResource resource)
        {
            return ControllerImageInfo();
        }

        /// <summary>
        /// Command 27 resets download mode: the controller leaves it in program (the system status
        /// file's mode change, as the connection asks it). Other commands are not the download's.
        /// </summary>
        public void WriteCustomCommand(int command, IAcfSymbolicElement element)
        {
            if (command == ResetDownloadModeCommand)
                CIPConnectionWrapper.ExecuteAction(SuperTDBConstants.GUID_Download, new SystemStatus { SoftModeChange = PPICDConstants.SoftModeChange.Program });
        }

        public void Initialize(IAcfResource resource)
        {
            resource_ = resource;
        }

        private static ILogicalValueProvider LogicalValues()
        {
            return ((IServiceProvider)HostShell.Instance).GetService(typeof(SLogicalValues)) as ILogicalValueProvider;
        }

        /// <summary>The logical values of the resource's variables go to the controller, a line "name=value" each (an empty line without any).</summary>
        public bool ExecuteDataDownload()
        {
            var variables = resource_ as IAcfVariableCollectionProvider;
            ILogicalValueProvider values = LogicalValues();
            if (variables == null || values == null)
                return false;
            var names = variables.Variables.ToDictionary(v => v.FullName, v => v.Name);
            var lines = values.GetAllVariableAccess().Where(a => a.LogicalValue != null && names.ContainsKey(a.Variable.FullName))
                .Select(a => names[a.Variable.FullName] + "=" + a.LogicalValue);
            return CIPConnectionWrapper.ExecuteAction(SuperTDBConstants.GUID_Download, new DataValuesFile(Encoding.UTF8.GetBytes(string.Join("\n", lines) + "\n"))) == 0;
        }

        /// <summary>The values the controller holds become the logical values of the resource's variables.</summary>
        public bool ExecuteDataUpload()
        {
            var variables = resource_ as IAcfVariableCollectionProvider;
            ILogicalValueProvider values = LogicalValues();
            var file = new DataValuesFile(null);
            if (variables == null || values == null || CIPConnectionWrapper.ExecuteAction(SuperTDBConstants.GUID_Upload, file) != 0 || file.Content == null)
                return false;
            foreach (string[] line in Encoding.UTF8.GetString(file.Content).Split('\n').Select(l => l.Split(new[] { '=' }, 2)).Where(l => l.Length == 2))
            {
                IAcfVariable variable = variables.Variables.FirstOrDefault(v => v.Name == line[0]);
                if (variable != null)
                    values.SetLogicalValue(variable.FullName, new AcfValue(line[1], variable.DataType));
            }
            return true;
        }
    }
}
