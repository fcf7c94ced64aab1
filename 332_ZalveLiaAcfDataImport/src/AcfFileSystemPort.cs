/*
 * Maps each open solution project to an ExtendedProjectInfo record and sends annexed-data export
 * and import for project elements to abstract core methods that subclasses implement. The
 * constructor subscribes to the solution's project collection and replays a Reset so that projects
 * already open are registered at once. Later Add and Remove notifications keep the map in step.
 * Registration hooks the project and document save events, and those handlers either synchronize
 * element records or mark the records of vanished elements as removed before saving. Export and
 * import resolve the project record first, registering it lazily on some paths, then call
 * ExportAnnexedDataCore or ImportAnnexedDataCore.
 */
#define CODE_ANALYSIS

namespace ZalveLia.Acf.DataImport {
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Iec61131;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Core.DistributedComponents;
    using ZalveLia.Acf.Globalization;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using System.Diagnostics.CodeAnalysis;

    [System.Diagnostics.DebuggerDisplay("{BaseFolderName}")]
    public abstract partial class AcfFileSystemPort : IAcfFileSystemPort, IAcfPort, IAcfPort2, IEqualityComparer<IAcfElement> {
        /// <summary>
        /// The solution is resolved from this provider once, in the constructor.
        /// </summary>
        readonly IServiceProvider _provider;
        readonly IAcfSolution _solution;
        /// <summary>
        /// Keyed by each project's CamProject element and built with this class as its comparer, so
        /// keys match by reference identity rather than by any Equals override on the elements.
        /// </summary>
        readonly Dictionary<IAcfElement, ExtendedProjectInfo> _projectsInfo;

        public abstract string BaseFolderName { get; }

        /// <summary>
        /// Called only after the project record is resolved; ExportAnnexedData passes only strong
        /// elements here, while ExportElementAnnexedData passes any source element.
        /// </summary>
        protected abstract void ExportAnnexedDataCore(IAcfExtendedProjectInfo projectInfo, IAcfExportSession exportSession, IAcfElement element);

        /// <summary>
        /// Receives the resolved project record, the destination element and the element treated as
        /// its owner, which the public import methods may have replaced with the project's
        /// CamProject.
        /// </summary>
        protected abstract void ImportAnnexedDataCore(IAcfExtendedProjectInfo projectInfo, IAcfImportSession importSession, IAcfElement element, IAcfElement owner);

        protected AcfFileSystemPort(IServiceProvider provider) {
            _provider = provider;
            _projectsInfo = new Dictionary<IAcfElement, ExtendedProjectInfo>(this);
            // The provider must supply an IAcfSolution, because the next lines dereference it
            // straight away.
            _solution = (IAcfSolution)_provider.GetService(typeof(IAcfSolution));
            (_solution.Projects as IAcfCollection<IAcfProject>).CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(ProjectsCollectionChanged);
            // Replaying a Reset runs the same path as a collection reset, registering every
            // project already in the solution before any change event arrives.
            ProjectsCollectionChanged(_solution.Projects, new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }

        public IServiceProvider Provider { get { return _provider; } }

        public IAcfSolution Solution { get { return _solution; } }

        /// <summary>
        /// Add registers only projects that are not already mapped, Remove unregisters, and Reset
        /// registers every project in the solution, overwriting any existing record. Other actions
        /// such as Replace or Move are ignored, as are senders that are not project collections.
        /// </summary>
        void ProjectsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
            if (!(sender is IAcfCollection<IAcfProject>)) {
                return;
            }
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add) {
                foreach (var item in e.NewItems.OfType<IAcfProject>()) {
                    if (!_projectsInfo.ContainsKey(item.CamProject)) {
                        RegisterProject(item);
                    }
                }
            } else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove) {
                foreach (var item in e.OldItems.OfType<IAcfProject>()) {
                    UnregisterProject(item);
                }
            } else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset) {
                foreach (var item in this.Solution.Projects) {
                    RegisterProject(item);
                }
            }
        }

        /// <summary>
        /// Unregistering first detaches the save handlers and drops the record, so the registration
        /// that follows builds a fresh ExtendedProjectInfo from the project's current state.
        /// </summary>
        public virtual void ResetProject(IAcfProject acfProject) {
            UnregisterProject(acfProject);
            RegisterProject(acfProject);
        }

        protected virtual void RegisterProject(IAcfProject acfProject) {
            var extendedProjectInfo = new ExtendedProjectInfo(acfProject, this);
            // The indexer assignment replaces any record already stored for this CamProject, where
            // Add would throw.
            _projectsInfo[acfProject.CamProject] = extendedProjectInfo;
            acfProject.ProjectSaved += AcfProjectSaved;
            acfProject.ProjectIsDirty += AcfProjectProjectIsDirty;
            acfProject.CamProject.Document.DocumentSaving += CamProjectDocumentSaving;
            acfProject.CamProject.Document.DocumentSaved += CamProjectDocumentSaved;
            // A record that reports itself dirty right after construction is saved together with
            // the project document; otherwise the record is brought in line with the project's
            // elements.
            if (extendedProjectInfo.IsDirty) {
                acfProject.CamProject.Document.Save();
                extendedProjectInfo.Save();
            } else {
                extendedProjectInfo.SyncronizeElements();
            }
        }

        protected virtual void UnregisterProject(IAcfProject acfProject) {
            acfProject.ProjectSaved -= AcfProjectSaved;
            acfProject.CamProject.Document.DocumentSaving -= CamProjectDocumentSaving;
            acfProject.CamProject.Document.DocumentSaved -= CamProjectDocumentSaved;
            ///
            /// Remove cam project from dictionary
            /// 
            if (_projectsInfo.ContainsKey(acfProject.CamProject)) {
                _projectsInfo.Remove(acfProject.CamProject);
            }
        }

        /// <summary>
        /// On a miss, the project found through the solution tree is registered and the lookup runs
        /// again; the result is still null if that registration leaves no entry under this key.
        /// </summary>
        public IAcfExtendedProjectInfo GetProjectInfo(IAcfCamProject project) {
            ExtendedProjectInfo extendedProjectInfo = null;
            _projectsInfo.TryGetValue(project, out extendedProjectInfo);
            if (extendedProjectInfo == null) {
                var node = this.Solution.FindTreeNode(project);
                RegisterProject(node.Selection.Project);
                _projectsInfo.TryGetValue(project, out extendedProjectInfo);
            }
            return extendedProjectInfo;
        }

        protected virtual void CamProjectDocumentSaving(object sender, AcfDocumentSavingEventArgs e) {
        }

        /// <summary>
        /// After a project document save, the first CamProject in the sender's thread of elements
        /// is resolved, which registers the project on demand. Only records that are
        /// ExtendedProjectInfo instances get synchronized; other IAcfExtendedProjectInfo
        /// implementations are left as they are.
        /// </summary>
        protected virtual void CamProjectDocumentSaved(object sender, AcfDocumentSavedEventArgs e) {
            var element = sender as IAcfElement;
            if (element != null) {
                var camProject = element.GetThreadElements<IAcfCamProject>().FirstOrDefault();
                if (camProject != null) {
                    var projectInfo = GetProjectInfo(camProject);
                    ///
                    /// det projectInfo default implementation
                    /// 
                    var EProjectInfo = projectInfo as ExtendedProjectInfo;
                    if (EProjectInfo != null) {
                        EProjectInfo.SyncronizeElements();
                    }
                }
            }
        }

        /// <summary>
        /// Reports false for a project with no record, so an unregistered project never reads as
        /// dirty through this handler.
        /// </summary>
        protected virtual bool AcfProjectProjectIsDirty(IAcfProject acfProject) {
            return _projectsInfo.ContainsKey(acfProject.CamProject) && _projectsInfo[acfProject.CamProject].IsDirty;

        }

        protected virtual void AcfProjectSaved(IAcfProject project) {
            // Throws KeyNotFoundException when the project has no record, because the indexer is
            // used rather than TryGetValue.
            var projectInfo = _projectsInfo[project.CamProject];
            var visitedElements = new List<IAcfExtendedElementInfo>();
            // Each strong element still present in the project tree marks its record as visited.
            foreach (var item in this.IterateStrongElements(project.CamProject)) {
                if (projectInfo.Contains(item)) {
                    visitedElements.Add(projectInfo.GetExtendedElement(item));
                }
            }
            /// 
            /// Verifica os itens que não foram visitados e remove
            /// 
            foreach (var item in projectInfo.ExtendedElements) {
                if (!visitedElements.Contains(item)) {
                    if (item != null) {
                        item.IsRemoved = true;
                        projectInfo.IsDirty = true;
                    }
                }
            }
            // Save also runs when the record was already dirty before this handler, even if
            // nothing was removed here.
            if (projectInfo.IsDirty) {
                projectInfo.Save();
            }
        }

        /// <summary>
        /// These factory methods can be overridden by subclasses to build element records either
        /// from a live element or from a persisted XML element; the owner argument is passed
        /// through for those overrides.
        /// </summary>
        virtual internal ExtendedElementInfoPersistId NewExtendedElementInfo(ExtendedProjectInfo projectInfo, IAcfElement acfElement, IAcfElement owner) {
            return new ExtendedElementInfoPersistId(projectInfo, acfElement);
        }

        virtual internal ExtendedElementInfoPersistId NewExtendedElementInfo(ExtendedProjectInfo projectInfo, XElement element) {
            return new ExtendedElementInfoPersistId(projectInfo, element);
        }

        virtual internal ExtendedElementInfoGuid NewExtendedElementInfoGuid(ExtendedProjectInfo projectInfo, IAcfElement acfElement, IAcfElement owner) {
            return new ExtendedElementInfoGuid(projectInfo, acfElement);
        }

        virtual internal ExtendedElementInfoGuid NewExtendedElementInfoGuid(ExtendedProjectInfo projectInfo, XElement element) {
            return new ExtendedElementInfoGuid(projectInfo, element);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void ExportAnnexedData(IAcfExportSession exportSession, IAcfElement sourceElement, IAcfElement envelopeElement) {
            // The == comparison on interface types is a reference check, so the source must belong
            // to the very CamProject instance of an open project, or ArgumentException is thrown.
            var acfProject = _solution.Projects.FirstOrDefault(p => p.CamProject == sourceElement.Root);
            if (acfProject == null) {
                throw new ArgumentException(DataImport.ErrorSourceNotOpenProject);
            }
            // Registers lazily, so export still works for a project whose record was never created
            // or was dropped.
            if (!_projectsInfo.ContainsKey(acfProject.CamProject)) {
                RegisterProject(acfProject);
            }
            var extendedProject = _projectsInfo[acfProject.CamProject];
            // Elements that are not strong are skipped without error; IterateStrongElements shows
            // which elements are reached as strong.
            if (this.IsStrongElement(sourceElement)) {
                this.ExportAnnexedDataCore(extendedProject, exportSession, sourceElement);
            }
        }

        public void ImportAnnexedData(IAcfImportSession importSession, IAcfElement owner, IAcfElement parentElement, IAcfElement destinationElement, bool replaced) {
            ExtendedProjectInfo extendedProject;
            // When the owner is a project, its CamProject also becomes the parent handed to the
            // core import, replacing the caller's parentElement.
            if (owner is IAcfProject) {
                var acfProject = (IAcfProject)owner;
                if (!_projectsInfo.ContainsKey(acfProject.CamProject)) {
                    RegisterProject(acfProject);
                }
                extendedProject = _projectsInfo[acfProject.CamProject];
                parentElement = acfProject.CamProject;
            } else {
                if (owner == null) {
                    throw new ArgumentNullException("owner");
                }
                var camProject = owner.GetThreadElements<IAcfCamProject>().FirstOrDefault();
                if (camProject == null) {
                    throw new ArgumentNullException("owner.GetThreadElements<IAcfCamProject>");
                }
                // There is no lazy registration on this path: an unregistered CamProject makes the
                // indexer throw KeyNotFoundException.
                extendedProject = _projectsInfo[camProject];
            }
            if (this.IsStrongElement(destinationElement)) {
                this.ImportAnnexedDataCore(extendedProject, importSession, destinationElement, parentElement);
            }
        }

        /// <summary>
        /// Walks depth-first in pre-order: the element is yielded first if it is strong. Only
        /// configuration, resource and POU collection providers have their collection items
        /// descended into, so strong elements beneath any other kind of element are never reached.
        /// </summary>
        public virtual IEnumerable<IAcfElement> IterateStrongElements(IAcfElement element) {
            if (this.IsStrongElement(element)) {
                yield return element;
            }
            if (element is ZalveLia.Acf.Control.Iec61131.IAcfConfigurationCollectionProvider ||
                element is ZalveLia.Acf.Control.IAcfResourceCollectionProvider ||
                element is ZalveLia.Acf.Control.IAcfPouCollectionProvider) {
                foreach (var child in element.GetCollectionsItems<IAcfElement>()) {
                    foreach (var descendant in this.IterateStrongElements(child)) {
                        yield return descendant;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike ExportAnnexedData, this neither registers the project lazily nor checks that the
        /// source is strong; an unregistered project makes the indexer throw KeyNotFoundException.
        /// </summary>
        public void ExportElementAnnexedData(IAcfExportSession exportSession, IAcfElement sourceElement, IAcfElement destinationElement) {
            var acfProject = _solution.Projects.FirstOrDefault(p => p.CamProject == sourceElement.Root);
            if (acfProject == null) {
                throw new ArgumentException(DataImport.ErrorSourceNotOpenProject);
            }
            var extendedProject = _projectsInfo[acfProject.CamProject];
            this.ExportAnnexedDataCore(extendedProject, exportSession, sourceElement);
        }

        /// <summary>
        /// For project owners this matches ImportAnnexedData. For other owners the project is found
        /// through the owner's Root, and the import runs for any destination element, strong or
        /// not.
        /// </summary>
        public void ImportElementAnnexedData(IAcfImportSession importSession, IAcfElement owner, IAcfElement sourceElement, IAcfElement destinationElement, bool replaced) {
            ExtendedProjectInfo extendedProject;

            if (owner is IAcfProject) {
                var acfProject = (IAcfProject)owner;
                if (!_projectsInfo.ContainsKey(acfProject.CamProject)) {
                    RegisterProject(acfProject);
                }
                extendedProject = _projectsInfo[acfProject.CamProject];
                owner = acfProject.CamProject;
            } else {
                if (owner == null) {
                    throw new ArgumentNullException("owner");
                }
                var acfProject = _solution.Projects.FirstOrDefault(p => p.CamProject == owner.Root);
                if (acfProject == null) {
                    throw new ArgumentException(DataImport.ErrorDestinationNotOpenProject);
                }
                // The CamProject name is set to the project name before the record lookup, so the
                // two names agree during the import.
                if (acfProject.Name != acfProject.CamProject.Name) {
                    acfProject.CamProject.Name = acfProject.Name;
                }
                extendedProject = _projectsInfo[acfProject.CamProject];
            }
            this.ImportAnnexedDataCore(extendedProject, importSession, destinationElement, owner);
        }

        #region IEqualityComparer<IAcfElement> Members

        bool IEqualityComparer<IAcfElement>.Equals(IAcfElement x, IAcfElement y) {
            // Reference identity is the key rule for the record map built in the constructor.
            return object.ReferenceEquals(x, y);
        }

        /// <summary>
        /// Hashing by runtime type stays consistent with reference equality, since one reference
        /// always has one type; null hashes to zero.
        /// </summary>
        int IEqualityComparer<IAcfElement>.GetHashCode(IAcfElement obj) {
            if (obj == null) {
                return 0;
            }
            return obj.GetType().GetHashCode();
        }

        #endregion
    }
}
