namespace ZalveLia.Acf.DataImport
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.VsxBase.Utility;

    /// <summary>
    /// Represents extended information of ACF element using Guid.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{_guid}")]
    internal class ExtendedElementInfoGuid : ExtendedElementInfo
    {
        #region Fields (2)

        public static string GUID = "Guid";

        private string _guid;

        #endregion Fields 

        #region Constructors (2)

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ExtendedElementInfoGuid"/> class.
        /// </summary>
        /// <param name="projectInfo">The project info.</param>
        /// <param name="acfElement">The ACF element.</param>
        public ExtendedElementInfoGuid(ExtendedProjectInfo projectInfo, IAcfElement acfElement)
            : base(projectInfo, acfElement)
        {
            // An empty GUID is treated as having none, leaving key and folder null;
            // IsSupportingGuid applies the same rule, so callers route such elements to the
            // persist id form.
            if (acfElement is IAcfGuidPart && (acfElement as IAcfGuidPart).ElementGuid != Guid.Empty)
            {
                _guid = (acfElement as IAcfGuidPart).ElementGuid.ToString();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ExtendedElementInfoGuid"/> class.
        /// </summary>
        /// <param name="projectInfo">The project info.</param>
        /// <param name="element">The XML element.</param>
        public ExtendedElementInfoGuid(ExtendedProjectInfo projectInfo, XElement element)
            : base(projectInfo)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            XAttribute nodeAttr = element.Attribute(GUID);
            if (nodeAttr != null)
            {
                _guid = nodeAttr.Value;
            }

            foreach (XElement item in element.Elements(File))
            {
                var extendedFileInfo = NewExtendedFileInfo(item.Value);
                this.Files.Add(extendedFileInfo);
            }
        }

        #endregion Constructors 

        #region Properties (3)

        /// <summary>
        ///  Gets the key of the element.
        /// </summary>
        /// <value>The key of the element.</value>
        public override string Key
        {
            get { return _guid; }
        }

        /// <summary>
        ///  Gets the folder path.
        /// </summary>
        /// <value>The folder.</value>
        public override string FolderPath
        {
            // The GUID is both the dictionary key and the folder name, so one value places the
            // files and indexes them.
            get { return _guid; }
        }

        /// <summary>
        ///  Gets the element.
        /// </summary>
        /// <value>The element.</value>
        public override XElement Element 
        {
            get
            {
                // Written under ACF_ELEMENT_GUID so the project loader reads it back through the
                // GUID constructor.
                XElement res = new XElement(ExtendedProjectInfo.ACF_ELEMENT_GUID);
                res.Add(new XAttribute(GUID, _guid));

                foreach (var item in this.Files)
                {
                    // Null entries are skipped so they never reach the index.
                    if (item != null)
                    {
                        res.Add(new XElement(File, item.FileName));
                    }
                }

                return res;
            }
        }

        #endregion Properties 

        #region Methods (5)

        // Public Methods (3) 

        /// <summary>
        /// Gets the full path.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>
        /// The full path.
        /// </returns>
        public override string GetFullPath(string fileName)
        {
            string path = Path.Combine(ProjectInfo.BaseFolder, this.FolderPath);
            path = Path.Combine(path, fileName);
            return path;
        }

        /// <summary>
        ///  Save the content.
        /// </summary>
        public override void SaveContent() 
        {
            // A removed element only deletes files that no other element still refers to, then
            // returns without creating its folder.
            if (this.IsRemoved)
            {
                foreach (var item in this.Files.ToArray())
                {
                    // Check if the item is used elsewhere.
                    var fullName = item.FullName;
                    if (!this.UsedElseWhere(fullName))
                    {
                        item.IsRemoved = true;
                        item.SaveContent();
                    }
                }

                return;
            }
            
            this.EnsureDirectoryExist();

            foreach (var item in this.Files.ToArray())
            {
                if (item != null)
                {
                    item.SaveContent();
                    if (item.IsRemoved)
                    {
                        Files.Remove(item);
                    }
                }
            }
        }

        /// <summary>
        /// Ensures the directory exist.
        /// </summary>
        protected virtual void EnsureDirectoryExist()
        {
            var fullPath = Path.Combine(ProjectInfo.BaseFolder, this.FolderPath);
            ExtendedFileInfo.EnsureDirectoryExist(fullPath);
        }
        #endregion Methods 
    }
}
