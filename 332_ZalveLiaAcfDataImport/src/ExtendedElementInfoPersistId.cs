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
    /// Represents extended information of ACF element with AcfPersistId.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{_persistId}")]
    internal class ExtendedElementInfoPersistId : ExtendedElementInfo
    {
        #region Fields (3)

        public static string FOLDER = "Folder";
        
        public static string PERSIST_ID = "PersistId";
        
        private string _folderPath;

        private string _persistId;

        #endregion Fields 

        #region Constructors (3)

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ExtendedElementInfoPersistId"/> class.
        /// </summary>
        /// <param name="projectInfo">The project info.</param>
        /// <param name="acfElement">The ACF element.</param>
        public ExtendedElementInfoPersistId(ExtendedProjectInfo projectInfo, IAcfElement acfElement)
            : base(projectInfo, acfElement)
        {
            // A missing id leaves the key null until the id-changed handler or another path sets
            // it; Element then leaves the attribute out.
            if (acfElement.Id != null)
            {
                _persistId = acfElement.Id.Serialize();
            }

            // Register event handler for PersistId changed event.
            if (acfElement.Id is AcfPersistId)
            {
                (acfElement.Id as AcfPersistId).Changed += this.OnPersistIdChanged;
            }

            // A fresh GUID folder name is picked on every creation, so the folder no longer
            // depends on the persist id and survives id changes without a move.
            _folderPath = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Called when PersistId changed.
        /// </summary>
        /// <param name="obj">
        /// The object.
        /// </param>
        internal void OnPersistIdChanged(AcfPersistId obj)
        {
            // Keeps Key in step with the element's current persist id; the project's own handler
            // re-keys the dictionary separately.
            _persistId = obj.Serialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ExtendedElementInfoPersistId"/> class.
        /// </summary>
        /// <param name="projectInfo">The project info.</param>
        /// <param name="element">The XML element.</param>
        public ExtendedElementInfoPersistId(ExtendedProjectInfo projectInfo, XElement element)
            : base(projectInfo)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            // Both attributes are optional; a missing one leaves the field null rather than
            // failing the load.
            XAttribute nodeAttr = element.Attribute(FOLDER);
            if (nodeAttr != null)
            {
                _folderPath = nodeAttr.Value;
            }

            nodeAttr = element.Attribute(PERSIST_ID);
            if (nodeAttr != null)
            {
                _persistId = nodeAttr.Value;
            }

            // Each File child carries only a file name; the full path is built later from
            // BaseFolder and FolderPath.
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
            get { return _persistId; }
        }

        /// <summary>
        ///  Gets the folder path.
        /// </summary>
        /// <value>The folder.</value>
        public override string FolderPath
        {
            get { return _folderPath; }
        }

        /// <summary>
        ///  Gets the element.
        /// </summary>
        /// <value>The element.</value>
        public override XElement Element 
        {
            get
            {
                // Written under ACF_ELEMENT so the project loader reads it back through the
                // persist id constructor.
                XElement res = new XElement(ExtendedProjectInfo.ACF_ELEMENT);
                res.SetAttributeValue(PERSIST_ID, this.Key);
                res.SetAttributeValue(FOLDER, _folderPath);
                foreach (var item in this.Files)
                {
                    res.Add(new XElement(File, item.FileName));
                }

                return res;
            }
        }

        #endregion Properties 

        #region Methods (5)

        // Public Methods (4) 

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
            // stops without creating its folder.
            if (this.IsRemoved)
            {
                // ToArray takes a snapshot because saving an item can change the Files collection.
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
            
            // The folder must exist before any file is written into it.
            this.EnsureDirectoryExist();
            foreach (var item in this.Files.ToArray())
            {
                if (item != null)
                {
                    item.SaveContent();
                    if (item.IsRemoved)
                    {
                        // Files flagged as removed are dropped from the index only after their own
                        // save has run.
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
            var fullPath = Path.Combine(ProjectInfo.BaseFolder, _folderPath);
            if (!Directory.Exists(fullPath))
            {
                // Failures are reported to the output window and swallowed, so saving the files
                // may then fail on their own.
                try
                {
                    Directory.CreateDirectory(fullPath);
                }
                catch (UnauthorizedAccessException e)
                {
                    AcfOutputUtility.OutputService.PrintToOutputWindow(e.Message);
                }
                catch (IOException e)
                {
                    AcfOutputUtility.OutputService.PrintToOutputWindow(e.Message);
                }
                catch (System.Security.SecurityException e)
                {
                    AcfOutputUtility.OutputService.PrintToOutputWindow(e.Message);
                }
            }
        }

        #endregion Methods 
    }
}
