/*
 * Connects one named target entry in the project XML to the target's own separate file. Export
 * writes only the target's name and asks the target to serialize itself into the export directory.
 * Import builds the file path from that name plus the target's default extension, loads the file,
 * and gives its root to an XTarget that is kept on the instance. Clean reuses that stored XTarget,
 * so it has an effect only after an Import on the same instance got far enough to create it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using ZalveLia.Acf.Core;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.DataImport.Xml.Target
{
    public class XTargetRef : XmlBase
    {
        #region Attributes

        public override string ElementName
        {
            get { return "Target"; }
        }

        public string Name
        {
            get { return ReadAttribute(() => Name); }
            set { WriteAttribute(() => Name, value); }
        }

        #endregion

        #region Private field(s)

        private XTarget _xTarget;

        #endregion

        #region Methods

        public void Export(Isa5Target target, ExportOptions options)
        {
            Name = target.Name;
            // Only the name goes into this element; the target's content is written by the target
            // itself, using the export directory and the inner options.
            target.Serialize(new AcfCorePortArguments(options.FileDirectory, options.InnerOptions));
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void Import(Isa5Target target, ImportOptions oldOptions)
        {
            // The file is looked up in the import directory by default, e.g. Name "T1" becomes
            // "<dir>/T1" plus the extension; when a project file path is given, that file's folder
            // replaces the directory.
            var fileName = Path.Combine(oldOptions.FileDirectory, Name + target.FileDefaultExtension);
            if (!String.IsNullOrWhiteSpace(oldOptions.ProjectFilePath))
            {
                var projetDirectory = Path.GetDirectoryName(oldOptions.ProjectFilePath);
                fileName = Path.Combine(projetDirectory, Name + target.FileDefaultExtension);
            }
            var args = new AcfCorePortArguments(fileName, oldOptions.InnerOptions);

            // Fresh options built from the target's own file path are used for the nested import,
            // so anything reported refers to that file.
            var options = new ImportOptions(args.FilePath, args);

            // Any failure while loading or importing is written to the options and not rethrown,
            // so the caller's loop over targets goes on.
            try
            {
                var doc = System.Xml.Linq.XDocument.Load(args.FilePath);
                // The XTarget is stored only once the document has loaded, which is what lets
                // Clean run later.
                _xTarget = new XTarget { Element = doc.Root };
                _xTarget.Import(target, options);
            }
            catch (Exception e)
            {
                options.WriteException(e);
            }
        }

        public void Clean(Isa5Target target, ImportOptions oldOptions)
        {
            if (_xTarget != null)
            {
                // Clean builds its path from the import directory alone; the project file folder
                // is not consulted here.
                var fileName = Path.Combine(oldOptions.FileDirectory, Name + target.FileDefaultExtension);
                var args = new AcfCorePortArguments(fileName, oldOptions.InnerOptions);
                var options = new ImportOptions(args.FilePath, args);

                _xTarget.Clean(target, options);
            }
        }
        #endregion
    }
}
