/*
 * Carries each configuration's attached files across project export and import as annexed data. On
 * export, every file in a configuration's extended element info is read whole, wrapped in a
 * FileContent record, serialized and tagged with ServiceGuid. On import, records with that tag are
 * deserialized through a binder that accepts only FileContent, then added back to the
 * configuration's element info. RegisterProject subscribes to configuration collection changes, so
 * removing a configuration prunes stale metadata through SyncronizeElements. IterateStrongElements
 * defines which elements the port walks.
 */
#define DEBUG
#define TRACE
using ZalveLia.Acf.DataImport;
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Iec61131;
using Microsoft.VisualStudio.Shell;
using ZalveLia.Acf.Core.Authoring;
using System.Collections.Specialized;
using ZalveLia.Acf.Core.DistributedComponents;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;
using ZalveLia.Acf.Control;

namespace ixveTor
{
    [System.Runtime.InteropServices.Guid(FileSysPort.ServiceGuidString)]
    internal class FileSysPort : AcfFileSystemPort
    {
        /// <summary>
        /// The service id
        /// </summary>
        public const string ServiceGuidString = "CD689391-97DC-4b0d-ABDD-33A1FC746FAE";
        /// <summary>
        /// Tags every annexed-data entry written on export, and is the filter on import, so the
        /// exporting and importing sides must use the same value.
        /// </summary>
        public static Guid ServiceGuid = new Guid(ServiceGuidString);
        /// <summary>
        /// Static, so each constructor call overwrites it for every instance; BaseFolderName
        /// returns it, and the package passes an empty string.
        /// </summary>
        private static String relBasePath = "";

        // Predefined message type
        [Serializable]
        class FileContent
        {
            /// <summary>
            /// One record per exported file: its name as listed in the element info, plus its full
            /// bytes.
            /// </summary>
            private string _fileName;
            public string FileName
            {
                get { return _fileName; }
                set { _fileName = value; }
            }

            private byte[] _content;
            public byte[] Content
            {
                get { return _content; }
                set { _content = value; }
            }
        }

        // Restricts deserialization to the message type
        sealed class FileContentBinder : SerializationBinder
        {
            /// <summary>
            /// Ignores the assembly name and resolves only the FileContent full type name; any
            /// other type in the stream throws SerializationException, which aborts that import.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(FileContent).FullName)
                    return typeof(FileContent);
                throw new SerializationException("Unexpected type in annexed data: " + typeName);
            }
        }

        /// <summary>
        /// Configuration collection subscribed in RegisterProject; when several providers exist it
        /// holds the last one, and UnregisterProject detaches only from it.
        /// </summary>
        IAcfCollection<IAcfConfiguration> _eventSource;

        public FileSysPort(IServiceProvider provider,string relPathBase)
            : base(provider)
        {
            relBasePath = relPathBase;
        }
        // Name of the main folder that will contain all the iec8x_projects generated files.
        public override string BaseFolderName
        {
            get { return relBasePath; }
        }

        /// <summary>
        /// Exports data that is not iec8x_project element related.
        /// </summary>
        protected override void ExportAnnexedDataCore(IAcfExtendedProjectInfo projectInfo, IAcfExportSession exportSession, IAcfElement element)
        {
            // Only configurations carry files; other elements produce no annexed data.
            if (element is IAcfConfiguration) // In this FileImpExpPkg, materials are reatched by each configurations
            {
                IAcfExtendedElementInfo info = projectInfo.GetExtendedElement(element);
                if (info != null)
                {
                    foreach (IAcfExtendedFileInfo fileInfo in info.Files)
                    {
                        FileContent message = new FileContent();
                        message.FileName = fileInfo.FileName;
                        using (Stream stream = info.GetStream(fileInfo.FileName))
                        {
                            // The buffer is sized from Stream.Length, so the stream must be
                            // seekable and report its length.
                            byte[] content = new byte[stream.Length];   // Allocates the stream length
                            stream.Read(content, 0, (int)stream.Length);// Reads the buffer   
                            message.Content = content;
                        }
                        // One annexed-data entry per file, each attached to the configuration, so
                        // a configuration with three files produces three entries.
                        IAcfAnnexedData materialAnnexData = exportSession.Envelope.CreateAnnexedData(ServiceGuid);
                        materialAnnexData.SetData(new BinaryFormatter(), message);
                        exportSession.Envelope.AddAnnexedData(element, materialAnnexData);
                    }
                }
            }
        }

        /// <summary>
        /// Imports data that is not iec8x_project element related.
        /// </summary>
        protected override void ImportAnnexedDataCore(IAcfExtendedProjectInfo projectInfo, IAcfImportSession importSession, IAcfElement element, IAcfElement owner)
        {       
            if (element is IAcfConfiguration) // In this FileImpExpPkg, materials are reatched by each configurations
            {
                IEnumerable<IAcfAnnexedData> materialAnnexedData = importSession.Envelope.GetAnnexedData(element);
                foreach (IAcfAnnexedData annexedData in materialAnnexedData)
                {
                    // Entries written by other ports share the envelope and are skipped.
                    if (annexedData.ServiceID != ServiceGuid)
                    {
                        continue;   // Not the material port generated file
                    }
                    // Static class is not used to make the port independent
                    FileContent message = (FileContent)annexedData.GetData(new BinaryFormatter { Binder = new FileContentBinder() });

                    // The element is registered first so that GetExtendedElement below returns an
                    // entry.
                    if (!projectInfo.Contains(element))
                        projectInfo.AddExtendedElement(element);

                    IAcfExtendedElementInfo info = projectInfo.GetExtendedElement(element);
                    info.AddFile(message.FileName, message.Content);
                }
            }
        }
        /// <summary>
        /// Registers the project, initializes the event source and listens for material changes.
        /// </summary>
        protected override void RegisterProject(IAcfProject acfProject)
        {
            IAcfCamProject camProject = acfProject.CamProject;

            // Every configuration provider found in the walk gets the collection-changed handler,
            // and the base registration runs afterwards.
            foreach (IAcfElement element in IterateStrongElements(camProject))
            {
                IAcfConfigurationCollectionProvider materials = element as IAcfConfigurationCollectionProvider;
                if (materials != null)
                {
                    _eventSource = materials.Configurations;

                    if (_eventSource != null)
                    {
                        _eventSource.CollectionChanged += new NotifyCollectionChangedEventHandler(Configurations_CollectionChanged);
                    }
                }
            }
            base.RegisterProject(acfProject);
        }
        protected override void UnregisterProject(IAcfProject acfProject)
        {
            if (_eventSource != null)
            {
                // A new delegate for the same target and method compares equal, so this removes
                // the handler added in RegisterProject.
                _eventSource.CollectionChanged -= new NotifyCollectionChangedEventHandler(Configurations_CollectionChanged);
            }
            base.UnregisterProject(acfProject);
        }

        private void Configurations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            IAcfCollection<IAcfConfiguration> collection = sender as IAcfCollection<IAcfConfiguration>;
            if (collection == null)
                return;

            // Only removals are handled; adds, replaces and resets leave the project info as it
            // is.
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                // Retrieve the cam Project
                IAcfElement aggregator = collection.Aggregator as IAcfElement; 
                IAcfCamProject camProject = aggregator.Root as IAcfCamProject;

                // GetCollection equivalent in the port
                IAcfExtendedProjectInfo projectInfo = GetProjectInfo(camProject);

                // Thrown when the CAM project of the changed collection was never registered with
                // this port.
                if (projectInfo == null)
                    throw new Exception("The project is not in memory");

                // Notice that the ProjectInfo stores ExtendedElement MetaData with Acf Guid as an ID, the programs can use this ID to identifies its content it exported.
                // e.g. : Project properties, POU based document,...
                // When the element has been removed, the Original Id can be deleted as SyncronizeElements deleted all the metaData not anymore needed
                projectInfo.SyncronizeElements();
            }
        }
        //   <summary>
        //   Returns an enumerable node (collection) that iterates all the elements in the
        //   given Element, including the element itself.
        //   </summary>
        public override IEnumerable<IAcfElement> IterateStrongElements(IAcfElement element)
        {
            // Yields the element itself when it is a CAM project, configuration, resource or POU.
            // Then, for any configuration, resource or POU collection provider, it recurses into
            // every collection item. An element that is only a provider is not yielded, but its
            // children are.
            IAcfCamProject camproject = element as IAcfCamProject;
            IAcfConfiguration conf    = element as IAcfConfiguration;
            IAcfResource rsx          = element as IAcfResource;
            IAcfPou pou               = element as IAcfPou;

            if (camproject != null || conf!=null || rsx!=null || pou!=null)
                yield return element;

            IAcfConfigurationCollectionProvider IECconfs = element as IAcfConfigurationCollectionProvider;
            IAcfResourceCollectionProvider rsxs = element as IAcfResourceCollectionProvider;
            IAcfPouCollectionProvider pous = element as IAcfPouCollectionProvider;
            if (IECconfs != null || rsxs != null || pous != null)
            {
                foreach (IAcfElement child in element.GetCollectionsItems<IAcfElement>())
                {
                    foreach (IAcfElement e in IterateStrongElements(child))
                    {
                        yield return e;
                    }
                }
            }
        }
    }
}
