/*
 * Resolves document monikers for the ACF framework: Bind hands files with a .gsr extension to
 * GetProject and returns null for any other file. GetProject records the project folder when an
 * install path is known. It then returns a cached GSRLibrary per moniker, and loads a new one only
 * when none is cached or the cached one is closed.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using TORLELIX.Vsx.Nodes;
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using TORLELIX.Utility;
using ZalveLia.Acf.Control.Iec61131;
using System.IO;

namespace TORLELIX.Vsx
{
    [Guid("C97DD173-3022-454c-BE7F-00505461F4F1")]
    public class GSRDocumentManager : AcfService, IAcfDocumentManager
    {
        private const string GSRProjectFileExtension = ".gsr";

        private Dictionary<string, GSRLibrary> libraries;

        private IServiceProvider hostServiceProvider;

        public GSRDocumentManager(IServiceProvider host)
            : base(host)
        {
            this.hostServiceProvider = host;
            this.libraries = new Dictionary<string, GSRLibrary>();
        }

        #region IAcfDocumentManager Members

        public IAcfDocument Bind(string moniker)
        {
            FileInfo fileInfo = new FileInfo(moniker);
            // Lower-casing makes the match case-insensitive, e.g. "Library.GSR" gives ".gsr" and
            // still binds as a project.
            string ext = fileInfo.Extension.ToLower();

            switch (ext)
            {
                case GSRProjectFileExtension:
                    return this.GetProject(moniker);
            }

            return null;
        }

        public bool Synchronize(IAcfDocument document)
        {
            return true;
        }

        #endregion

        private GSRLibrary GetProject(string moniker)
        {
            if (GSRNode.GSRInstalledPath != null)
            {
                // Strips the file part to leave the folder, e.g. "C:\p\Library.gsr" becomes
                // "C:\p".
                string projectPath = moniker.Replace("\\Library.gsr", "");
                GSRNode.SetProjectPath(projectPath);
            }

            var lowerMoniker = moniker.ToLower();

            // Cache loaded project for performance improving
            GSRLibrary library = null;
            this.libraries.TryGetValue(moniker, out library);

            // A closed library is replaced in the cache by a freshly loaded one. Keys are the
            // moniker exactly as passed, compared by the dictionary's default string comparer.
            if (null == library || library.IsClosed)
            {
                library = new GSRLibrary(this.hostServiceProvider);
                library.Load(moniker);
                this.libraries[moniker] = library;
            }

            return library;
        }
    }
}
