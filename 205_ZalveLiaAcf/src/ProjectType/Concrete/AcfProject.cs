/*
 * Wraps one loaded project for the add-in's object model. Name, full name, folder and unique id
 * are read through the project manager node, documentation and dependencies through the wrapped
 * CAM project, and the site through the owning solution. Per-module extension data is loaded
 * lazily from "<guid>.settings" files under the project's Settings folder and cached by module
 * guid; SaveExtensions writes back only the entries that report dirty. IsExtensionsDirty and
 * RaiseProjectIsDirty each record a reason string on the project node when they find something
 * dirty. Dispose raises Disposed, then drops the node, solution and CAM project references.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using EnvDTE;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.ProjectType.Nodes;
using ZalveLia.Acf.VsxBase.Hierarchy;
using ZalveLia.Acf.VsxBase.Utility;
using log4net;

namespace ZalveLia.Acf.ProjectType.Concrete
{
    internal class AcfProject : AcfSymbolicElement, IAcfProject
    {
        /// <summary>
        /// caching the extension to reduce the io cost to storage
        /// </summary>
        private Dictionary<Guid, AcfProjectExtension> _extensions = new Dictionary<Guid, AcfProjectExtension>();

        /// <summary>
        /// Cleared by Dispose; ProjectFile, ProjectFolder and GetModuleExtension dereference it,
        /// while GetFullNameCore and the dirty checks test it for null first.
        /// </summary>
        private AcfProjectManager _projectNode;
        private AcfSolution _solution;
        private IAcfCamProject _camProject;
        /// <summary>
        /// Backing delegates for the Disposed, ProjectSaved and ProjectIsDirty events, invoked by
        /// Dispose, RaiseProjectSaved and RaiseProjectIsDirty.
        /// </summary>
        private EventHandler m_Disposed;
        private Action<IAcfProject> m_ProjectSaved;
        private Func<IAcfProject, bool> m_ProjectIsDirty;

        public AcfProject(AcfProjectManager projectNode, IAcfCamProject camProject, AcfSolution solution)
        {
            _camProject = camProject;
            _projectNode = projectNode;
            _solution = solution;
        }

        /// <summary>
        /// The solution reference follows the new parent; a parent that is not an AcfSolution
        /// leaves it null, and Site reads through it.
        /// </summary>
        protected override void SetParentCore(IAcfElement newParent)
        {
            base.SetParentCore(newParent);
            _solution = newParent as AcfSolution;
        }

        #region signing

        protected override string GetNameCore()
        {
            // The name is the project file name without its extension, so "Sample.proj" gives
            // "Sample".
            return Path.GetFileNameWithoutExtension(_projectNode.ProjectFile);
        }

        protected override void SetNameCore(string newName)
        {
            // Renaming is delegated to the project node, and GetNameCore then reads the new name
            // back from ProjectFile.
            _projectNode.Rename(newName);
        }

        #endregion

        public AcfProjectManager ProjectNode
        {
            get
            {
                // _projectNode returns nulls when unsupporting projects exist within solution or when it has been disposed
                return _projectNode;
            }
            internal set { _projectNode = value; }
        }

        #region base class override - general behavioral things

        /// <summary>
        /// Two wrappers are equal when their FullName matches, that is when they point at the same
        /// folder and project file.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is AcfProject)) { return false; }
            return base.FullName == (obj as AcfProject).FullName;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

        #region dispose implementation

        /// <summary>
        /// Handlers run before base disposal and before the references are cleared, so they can
        /// still read ProjectFile and CamProject.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_Disposed != null)
            {
                m_Disposed.Invoke(this, EventArgs.Empty);
            }
            base.Dispose(disposing);
            _projectNode = null;
            _solution = null;
            _camProject = null;
        }

        public event EventHandler Disposed
        {
            add { m_Disposed += value; }
            remove { m_Disposed -= value; }
        }

        #endregion

        #region Project Service

        public ISite Site
        {
            get { return _solution.Site; }
            set { }
        }

        public event Action<IAcfProject> ProjectSaved
        {
            add { m_ProjectSaved += value; }
            remove { m_ProjectSaved -= value; }
        }

        public event Func<IAcfProject, bool> ProjectIsDirty
        {
            add { m_ProjectIsDirty += value; }
            remove { m_ProjectIsDirty -= value; }
        }

        #endregion

        #region project extension

        /// <summary>
        /// The settings path is "&lt;ProjectFolder&gt;\Settings\&lt;guid&gt;.settings", using the
        /// guid's default hyphenated text. A missing file or a failed load gives a new empty
        /// extension. In both cases InitAfterDeserialize runs once before the result is cached and
        /// returned, so later calls with the same guid return the same object.
        /// </summary>
        public IAcfProjectExtension GetModuleExtension(Guid guid)
        {
            AcfProjectExtension ret;
            if (_extensions.TryGetValue(guid, out ret))
            {
                return ret;
            }
            // no project caching this element has loaded / created
            var settingFileFolder = Path.Combine(_projectNode.ProjectFolder, "Settings");
            var settingsFileName = guid + ".settings";
            var settingFilePath = Path.Combine(settingFileFolder, settingsFileName);

            // LoadProjectExtension returns null when reading fails or the root object is not an
            // AcfProjectExtension, and that case also falls back to a fresh extension.
            ret = File.Exists(settingFilePath) ? (LoadProjectExtension(settingFilePath) ?? new AcfProjectExtension()) : new AcfProjectExtension();
            ret.InitAfterDeserialize();
            // The TryGetValue check above means the key is absent here, so Add does not throw on a
            // duplicate.
            _extensions.Add(guid, ret);
            return ret;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static AcfProjectExtension LoadProjectExtension(string settingsFilePath)
        {
            var bf = new BinaryFormatter();
            // With the binder set, every type named in the stream goes through BindToType before
            // an instance is created.
            bf.Binder = new ProjectExtensionBinder();
            try
            {
                // The whole file is read into memory first, so the file handle is closed before
                // deserialization starts.
                using (var memstr = new MemoryStream(File.ReadAllBytes(settingsFilePath)))
                {
                    return bf.Deserialize(memstr) as AcfProjectExtension;
                }
            }
            catch (ArgumentException ae)
            {
                Trace.TraceError(ae.Message);
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
            }
            // Any failure, including a type refused by the binder, is traced and turned into null
            // for the caller.
            return null;
        }

        /// <summary>
        /// Restricts the types read from a settings file to the ones SaveExtensions writes: the
        /// project extension, its element extensions keyed by persist ids, the generic collections,
        /// pairs and comparers that hold them, and the values the modules keep in them.
        /// </summary>
        private sealed class ProjectExtensionBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // With throwOnError false, GetType returns null for a name it cannot resolve. Both
                // that case and a resolved type outside the allowed set raise
                // SerializationException, which aborts deserialization.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type != null && IsWritten(type))
                {
                    return type;
                }
                throw new SerializationException("Unexpected type in settings file: " + typeName);
            }

            private static bool IsWritten(Type type)
            {
                // Arrays are judged by their element type, so string[] is accepted because string
                // is.
                if (type.IsArray)
                {
                    return IsWritten(type.GetElementType());
                }
                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(object) ||
                    type == typeof(AcfProjectExtension) || type == typeof(AcfElementExtension) ||
                    type == typeof(IAcfElementExtension) || typeof(AcfPersistId).IsAssignableFrom(type) ||
                    type.FullName == "SELDALOR.DeviceManager.ProjectOwnedRADeviceNodes")
                {
                    return true;
                }
                // A generic type passes only if it lives in System.Collections.Generic inside the
                // core library or SortedDictionary's assembly and every type argument passes too.
                // For example, List<string> passes, but a List of a type outside the checks above
                // is refused.
                return type.IsGenericType && type.Namespace == "System.Collections.Generic" &&
                       (type.Assembly == typeof(object).Assembly || type.Assembly == typeof(SortedDictionary<,>).Assembly) &&
                       type.GetGenericArguments().All(IsWritten);
            }
        }

        #endregion

        #region wrapped CamProject

        public IAcfCamProject CamProject
        {
            get { return _camProject; }
        }

        #endregion

        /// <summary>
        /// The Settings folder is created if needed. Each dirty entry is written to
        /// "&lt;guid&gt;.settings" with FileMode.Create, replacing any earlier file, and clean
        /// entries leave their files untouched. A failure on one entry is shown in a message box
        /// and traced, and the loop goes on with the next entry.
        /// </summary>
        internal void SaveExtensions()
        {
            var bf = new BinaryFormatter();
            var settingFileFolder = Path.Combine(_projectNode.ProjectFolder, "Settings");
            var dirInfo = new DirectoryInfo(settingFileFolder);
            if (!dirInfo.Exists) { dirInfo.Create(); }
            foreach (var kv in _extensions)
            {
                if (!kv.Value.IsDirty) { continue; }
                string settingsFileName = kv.Key + ".settings";
                var fileInfo = new FileInfo(Path.Combine(settingFileFolder, settingsFileName));
                try
                {
                    using (var file = fileInfo.Open(FileMode.Create, FileAccess.Write))
                    {
                        // The same preparation that follows loading runs on the instance just
                        // before it is serialized.
                        kv.Value.InitAfterDeserialize();
                        bf.Serialize(file, kv.Value);
                    }
                }
                catch (ArgumentException ae)
                {
                    System.Windows.Forms.MessageBox.Show(ae.ToString(), @"Exception");
                    Trace.TraceError(ae.Message);
                }
                catch (IOException ioe)
                {
                    System.Windows.Forms.MessageBox.Show(ioe.ToString(), @"Exception");
                    Trace.TraceError(ioe.Message);
                }
                catch (UnauthorizedAccessException uae)
                {
                    System.Windows.Forms.MessageBox.Show(uae.ToString(), @"Exception");
                    Trace.TraceError(uae.Message);
                }
                catch (System.Security.SecurityException se)
                {
                    System.Windows.Forms.MessageBox.Show(se.ToString(), @"Exception");
                    Trace.TraceError(se.Message);
                }
                catch (System.Runtime.Serialization.SerializationException sx)
                {
                    System.Windows.Forms.MessageBox.Show(sx.ToString(), @"Exception");
                    Trace.TraceError(sx.Message);
                }
            }
        }

        /// <summary>
        /// Stops at the first dirty extension and records its guid as the node's dirty reason, e.g.
        /// "Extension: &lt;guid&gt; is dirty."; the reason is skipped once the node has been
        /// cleared.
        /// </summary>
        internal bool IsExtensionsDirty
        {
            get
            {
                foreach (var kv in _extensions)
                {
                    if (!kv.Value.IsDirty)
                    {
                        continue;
                    }
                    if (_projectNode != null)
                    {
                        _projectNode.IsDirtyReason = string.Format("Extension: {0} is dirty.", kv.Key);
                    }
                    return true;
                }
                return false;
            }
        }

        #region treenode services

        /// <summary>
        /// Matching is by reference on each node's selected element. The root node is checked
        /// first, then the first managed item whose wrapper's node holds that element. Null comes
        /// back when the root is not a HierarchyNodeWrapper, has no node or selection, or nothing
        /// matches.
        /// </summary>
        public IAcfTreeNode FindTreeNode(IAcfElement element)
        {
            var rootNode = ProjectNode.HierarchyRoot as HierarchyNodeWrapper;
            if (rootNode != null && rootNode.AcfNode != null && rootNode.AcfNode.Selection != null)
            {
                if (ReferenceEquals(rootNode.AcfNode.Selection.Element, element))
                {
                    return rootNode.AcfNode;
                }
                var map = ProjectNode.ManagedItems;
                return
                    map.Where(item => item is HierarchyNodeWrapper
                                      && ReferenceEquals(
                                          ((HierarchyNodeWrapper)item).AcfNode.Selection.Element,
                                          element
                                          )
                              ).Select(item => ((HierarchyNodeWrapper)item).AcfNode).FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// Lazily yields the root's node first, then the node of each managed item that is a
        /// HierarchyNodeWrapper, in ManagedItems order; items of other types are skipped.
        /// </summary>
        public IEnumerable<IAcfTreeNode> GetTreeNodes()
        {
            yield return ((HierarchyNodeWrapper)ProjectNode.HierarchyRoot).AcfNode;
            foreach (var item in ProjectNode.ManagedItems.OfType<HierarchyNodeWrapper>())
            {
                yield return ((HierarchyNodeWrapper)item).AcfNode;
            }
        }

        public IAcfPart Hierarchy
        {
            get { return ProjectNode; }
        }

        public string ProjectFile
        {
            get { return _projectNode.ProjectFile; }
        }

        public string ProjectFolder
        {
            get { return _projectNode.ProjectFolder; }
        }

        public Guid UniqueProjectID
        {
            get { return ProjectNode.UniqueProjectID; }
        }

        /// <summary>
        /// Folder and file are joined with Path.Combine, which returns ProjectFile unchanged if it
        /// is already rooted. After disposal the result is an empty string, which Equals then
        /// compares.
        /// </summary>
        protected override string GetFullNameCore()
        {
            if (_projectNode != null)
            {
                return Path.Combine(_projectNode.ProjectFolder, _projectNode.ProjectFile);
            }
            return string.Empty;
        }

        /// <summary>
        /// Persist ids for projects are AcfProjectId instances.
        /// </summary>
        protected override AcfPersistId CreateIdCore()
        {
            return new AcfProjectId();
        }

        #endregion

        #region AcfProject Designed Dependencies

        /// <summary>
        /// Forwarded to the CAM project when it implements IAcfDocumentedPart; otherwise both the
        /// getter and the setter throw NotImplementedException.
        /// </summary>
        public string Documentation
        {
            get
            {
                var resource = CamProject as IAcfDocumentedPart;
                if (resource == null) { throw new NotImplementedException(); }
                return resource.Documentation;
            }
            set
            {
                var resource = CamProject as IAcfDocumentedPart;
                if (resource == null) { throw new NotImplementedException(); }
                resource.Documentation = value;
            }
        }

        public bool IsRtfAccepted
        {
            get
            {
                var resource = CamProject as IAcfDocumentedPart;
                if (resource == null) { throw new NotImplementedException(); }
                return resource.IsRtfAccepted;
            }
        }

        /// <summary>
        /// When the CAM project does not provide dependencies, each call returns a new empty
        /// collection, so items added to it are not kept.
        /// </summary>
        public IAcfCollection<IAcfDependency> Dependencies
        {
            get
            {
                var container = _camProject as IAcfDependencyCollectionProvider;
                if (container == null)
                {
                    return new AcfCollection<IAcfDependency>();
                }
                return container.Dependencies;
            }
        }

        public IAcfCollection<IAcfProject> Projects
        {
            get { throw new NotImplementedException(); }
        }

        #endregion

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal void RaiseProjectSaved()
        {
            try
            {
                if (m_ProjectSaved != null)
                {
                    m_ProjectSaved.Invoke(this);
                }
            }
            catch (Exception e)
            {
                var log = LogManager.GetLogger(GetType());
                log.Error(e.Message, e);
                var service = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (service != null) { service.ReportError("AcfProject", e, GetType(), string.Empty); }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal bool RaiseProjectIsDirty()
        {
            try
            {
                if (m_ProjectIsDirty != null)
                {
                    var ret = false;
                    foreach (var item in m_ProjectIsDirty.GetInvocationList())
                    {
                        var invoke = (Func<IAcfProject, bool>)item;
                        ret = invoke(this);
                        if (!ret)
                        {
                            continue;
                        }
                        if (_projectNode != null)
                        {
                            _projectNode.IsDirtyReason = string.Format("Component Extended: {0} is dirty.", invoke.Target.GetType().FullName);
                        }
                        break;
                    }
                    return ret;
                }
            }
            catch (Exception e)
            {
                var log = LogManager.GetLogger(GetType());
                log.Error(e.Message, e);
                var service = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (service != null) { service.ReportError("AcfProject", e, GetType(), string.Empty); }
            }
            return false;
        }
    }

    /// <summary>
    /// A project collection that keeps a reference to its solution; everything else comes from
    /// AcfCollection.
    /// </summary>
    internal class AcfProjectCollection : AcfCollection<IAcfProject>
    {
        private IAcfSolution _solution;

        public AcfProjectCollection(IAcfSolution solution)
        {
            _solution = solution;
        }
    }
}
