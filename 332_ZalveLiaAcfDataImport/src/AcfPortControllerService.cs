/*
 * Runs a whole-file export (Serialize) or import (Deserialize) through an element's IAcfCorePort
 * service and keeps the two from overlapping. Two static counters, shared by every instance, count
 * running exports and imports. Each operation checks the other counter, raises its own, and always
 * lowers it again in a finally block. IsSerializing and IsDeserializing expose those counters, and
 * the two file-name helpers ask the same port service for defaults.
 */
using ZalveLia.Acf.Core.DistributedComponents;
using System.IO;
using System.Text;
using System.Xml;

namespace ZalveLia.Acf.DataImport
{
    using System;



    public class AcfPortControllerService : AcfService, IAcfPortControllerService
    {


        public AcfPortControllerService(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <summary>
        /// Count of imports in progress across all instances; raised in Deserialize and read by
        /// Serialize and IsDeserializing.
        /// </summary>
        static int ImportActivated = 0;
        static int ExportActivated = 0;
        #region IAcfPortControllerService Membres

        /// <summary>
        /// If an import is running and the target file is missing, an empty file is created and a
        /// message is added. If the file already exists, the call returns with no message. Exports
        /// do not block other exports, because only the import counter is checked.
        /// </summary>
        public void Serialize(IAcfElement element, IAcfCorePortArguments options)
        {
            if (ImportActivated != 0 && File.Exists(options.FilePath) == false)
            {
                if (File.Exists(options.FilePath) == false)
                {

                    // Creating the writer creates the file, and closing it at once leaves a file
                    // with no XML written to it.
                    XmlTextWriter fs = new XmlTextWriter(options.FilePath, Encoding.UTF8);
                    fs.Close();
                }
                options.Messages.Add(string.Format(
                    "An import is already running. The export will not "
                    + "be possible until the import has finished."));
                return;
            }
            if (ImportActivated != 0)
                return;

            // Raised before the port lookup so IsSerializing reports true for the whole call, and
            // lowered in finally even if the port throws.
            ExportActivated++;
            try
            {

                IAcfCorePort port =
                    AcfPart.GetServiceFromProvider<IAcfCorePort>(
                        element as IServiceProvider);
                // An element with no IAcfCorePort service ends the export silently, with no
                // message.
                if (port == null)
                {
                    return;
                }
                port.Serialize(options);
            }
            finally
            {
                ExportActivated--;
            }
        }

        // Static constructor:
        static AcfPortControllerService()
        {
        }

        /// <summary>
        /// Mirror of Serialize: a running export blocks the import, and an empty target file plus a
        /// message are produced only when the file is missing.
        /// </summary>
        public void Deserialize(IAcfElement element, IAcfCorePortArguments options)
        {
            if (ExportActivated != 0 && File.Exists(options.FilePath) == false)
            {
                if (File.Exists(options.FilePath) == false)
                {

                    XmlTextWriter fs = new XmlTextWriter(options.FilePath, Encoding.UTF8);
                    fs.Close();
                }
                options.Messages.Add(string.Format(
                    "An export is already running. The import will not "
                    + "be possible until the export has finished."));
                return;
            }
            if (ExportActivated != 0)
                return;

            ImportActivated++;
            try
            {

                IAcfCorePort port =
                    AcfPart.GetServiceFromProvider<IAcfCorePort>(
                        element as IServiceProvider);
                if (port == null)
                {
                    return;
                }
                port.Deserialize(options);
            }
            finally
            {
                ImportActivated--;
            }
        }

        public string GetFileDefaultExtension(IAcfElement element)
        {
            // A direct cast: an element that does not implement IAcfServiceProviderElement throws
            // InvalidCastException, while a null element passes the cast and yields an empty
            // string.
            IAcfServiceProviderElement provider = (IAcfServiceProviderElement)element;
            if (provider != null)
            {
                IAcfCorePort port =
                    provider.GetService(typeof(IAcfCorePort)) as IAcfCorePort;
                if (port != null)
                {
                    return port.FileDefaultExtension;
                }
            }
            return string.Empty;
        }

        public string GetFileDefaultName(IAcfElement element)
        {
            IAcfServiceProviderElement provider = (IAcfServiceProviderElement)element;
            if (provider != null)
            {
                IAcfCorePort port =
                    provider.GetService(typeof(IAcfCorePort)) as IAcfCorePort;
                if (port != null)
                {
                    return port.FileDefaultName;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Tests greater than zero, because several exports can run at the same time.
        /// </summary>
        public bool IsSerializing()
        {
            return ExportActivated > 0;
        }

        public bool IsDeserializing()
        {
            return ImportActivated > 0;
        }
        #endregion
    }
}
