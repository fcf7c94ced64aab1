/*
 * Element-info id that resolves file paths for an element's files. Assigning an element computes a
 * folder path by calling GetFullPath with an empty name, then re-initializes every file.
 * GetFullPath keeps rooted names unchanged. For named parts with the IsDraggedCop status it uses
 * that folder path; for other named parts it asks an AcfFileDocumentPort for the element's path.
 * Other elements go to the base class.
 */
namespace ZalveLia.Acf.DataImport.FilePersistence
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// An element info Id
    /// </summary>
    internal class AcfExtendedElementInfoPersistId : ExtendedElementInfoPersistId
    {
        /// <summary>
        /// Owner is set before the folder path is computed.
        /// </summary>
        public AcfExtendedElementInfoPersistId(ExtendedProjectInfo projectInfo, IAcfElement acfElement, IAcfElement owner)
            : base(projectInfo, acfElement)
        {
            Owner = owner;
            InitAcfElementFolderPath();
        }

        /// <summary>
        /// Built from XML; the folder path is not computed here, only when AcfElement is set later.
        /// </summary>
        public AcfExtendedElementInfoPersistId(ExtendedProjectInfo projectInfo, XElement element)
            : base(projectInfo, element)
        {
        }

        private string AcfElementFolderPath { get; set; }

        /// <summary>
        /// Files created through this id are ExtendedFileInfoPersistence instances bound to it.
        /// </summary>
        public override ExtendedFileInfo NewExtendedFileInfo(string filename, byte[] content = null)
        {
            return new ExtendedFileInfoPersistence(this, filename, content);
        }

        public override IAcfElement AcfElement
        {
            get
            {
                return base.AcfElement;
            }
            // Assigning an element recomputes the folder path and re-initializes every file.
            set
            {
                base.AcfElement = value;
                InitAcfElementFolderPath();
            }
        }

        public IAcfElement Owner { get; set; }

        /// <summary>
        /// Returns the full path from the file's name
        /// </summary>
        /// <param name="fileName">filename for wich we want the full path</param>
        /// <returns>The full path</returns>
        public override string GetFullPath(string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException("filename");
            }

            string fullPath;
            if (Path.IsPathRooted(fileName))
            {
                fullPath = fileName;
            }
            else
            {
                if (AcfElement != null && AcfElement is IAcfNamedPart)
                {
                    // For a dragged copy, the folder path is used with its extension replaced by
                    // the file's extension: folder path C:\p\Sub with "data.xml" gives
                    // C:\p\Sub.xml.
                    if (AcfElementFolderPath != null && ((AcfElement as IAcfNamedPart).Status & AcfPartStatus.IsDraggedCop) == AcfPartStatus.IsDraggedCop)
                    {
                        fullPath = Path.ChangeExtension(AcfElementFolderPath, Path.GetExtension(fileName));
                    }
                    else
                    {
                        // The comparison is case-sensitive. For a part named "Motor", "Motor.cfg"
                        // keeps the port's path, while "motor.cfg" or "notes.txt" puts the given
                        // name in the directory of the port's path.
                        bool isFileNameDifferent = string.Compare(Path.GetFileNameWithoutExtension(fileName), (AcfElement as IAcfNamedPart).Name) != 0;
                        var documentPort = new AcfFileDocumentPort(AcfElement, Path.GetExtension(fileName));
                        fullPath = documentPort.FullPath;
                        if (isFileNameDifferent)
                        {
                            // A null directory becomes an empty string, which leaves just the file
                            // name.
                            fullPath = Path.GetDirectoryName(fullPath) ?? string.Empty;
                            fullPath = Path.Combine(fullPath, fileName);
                        }
                    }
                }
                else
                {
                    fullPath = base.GetFullPath(fileName);
                }
            }
            return fullPath;
        }

        /// <summary>
        /// Does nothing: the folder path is resolved when AcfElement is set.
        /// </summary>
        protected override void EnsureDirectoryExist()
        {
        }

        private void InitAcfElementFolderPath()
        {
            if (AcfElement != null)
            {
                // On the first computation, for a named part with a non-empty name, the empty name
                // never matches the part's name, so this yields the directory of the document
                // port's path.
                AcfElementFolderPath = GetFullPath(string.Empty);
            }

            // Runs even when AcfElement is null, and iterates a copy of Files so Init may change
            // the collection.
            foreach (var fi in Files.ToArray())
            {
                fi.Init();
            }
        }
    }
}
