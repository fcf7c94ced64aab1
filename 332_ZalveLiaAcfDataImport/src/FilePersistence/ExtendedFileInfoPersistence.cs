/*
 * Extends the file info so a name change is detected by comparing the current full path with the
 * full path captured at construction or at the last save. That captured path is recaptured through
 * Init after every SaveContent, so the base class's move is always measured from where the file
 * was last stored.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using ZalveLia.Acf.Aam;

namespace ZalveLia.Acf.DataImport.FilePersistence
{
    internal sealed class ExtendedFileInfoPersistence : ExtendedFileInfo
    {
        /// <summary>
        /// Holds the full path captured by Init, and is overwritten by the constructor before any
        /// use.
        /// </summary>
        string _originalFullName = string.Empty;

        internal ExtendedFileInfoPersistence(IAcfExtendedElementInfo parent, string fileName, byte[] content)
            : base(parent, fileName, content)
        {
            Init();
        }

        public override void Init()
        {
            base.Init();
            _originalFullName = base.FullName;
        }

        /// <summary>Get original file name as we load attaachments.</summary>
        protected override string OriginalFullName
        {
            get
            {
                string m_fileName = OriginalName;

                string fileName = base.FullName;

                // Make sure file name have changed
                if (string.Compare(_originalFullName, fileName, true) != 0)
                {
                    // Compute old location from original name
                    string oldRootPath = Path.GetDirectoryName(_originalFullName);

                    // GetDirectoryName returns null for a root path, so the captured path itself
                    // is used as the folder.
                    if (oldRootPath == null)
                    {   // No folder was found
                        oldRootPath = _originalFullName;
                    }

                    // When no rename was recorded, the current short name is looked for in the old
                    // folder.
                    m_fileName = Path.Combine(oldRootPath, string.IsNullOrEmpty(m_fileName) ? FileName : m_fileName);
                }

                if (m_fileName == null)
                {
                    return FullName;
                }

                return ParentInfo.GetFullPath(m_fileName);
            }
        }

        public override void SaveContent()
        {
            //default action
            base.SaveContent();
            // Recaptures the location, so the next save compares against the path just written.
            Init();
        }
    }
}
