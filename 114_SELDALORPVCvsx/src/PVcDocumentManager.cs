/*
 * Resolves document monikers for the host framework. Bind accepts only paths whose extension,
 * compared case-insensitively, is .pvc and passes them to GetProject, which keeps one PvcLibrary
 * per lowered path in a dictionary and loads a new one when the entry is absent or closed.
 * Synchronize reports success without doing any work.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;

namespace SELDALOR.PVC.vsx
{
	using ACA = ZalveLia.Acf.Core.Authoring;

	[Guid("86C34677-8161-47c6-B2C8-1DBA25F69384")]
    public class PvcDocumentManager : ZalveLia.Acf.AcfService, ACA.IAcfDocumentManager
    {
        /// <summary>
        /// Keyed by lowered moniker. An entry is overwritten, never removed, once its library
        /// reports IsClosed. The 500 given in the constructor is only an initial capacity.
        /// </summary>
        private Dictionary<string, PvcLibrary> m_libraries;
		private IServiceProvider m_hostServiceProvider;

        public PvcDocumentManager(IServiceProvider host)
            : base(host)
        {
			m_hostServiceProvider = host;
            m_libraries = new Dictionary<string, PvcLibrary>(500);
        }

        #region IAcfDocumentManager Members

        public ACA.IAcfDocument Bind(string moniker)
        {
            System.IO.FileInfo file = new System.IO.FileInfo(moniker);
			// FileInfo parses the path without checking the disk, so "Library.PVC" gives ".PVC",
			// which is lowered to ".pvc". Every other extension returns null.
			string extension = file.Extension.ToLower();
			if (extension == ".pvc")
			{
				return GetProject(moniker);
			}

            return null;
        }
        /// <summary>
        /// Obtain PvcLibrary project through moniker.
        /// </summary>
        private PvcLibrary GetProject(string moniker)
        {
			//--- Some XAML controls ftom PVC may not get created if the DesignStation is NOT installed.
			if(SELDALOR.PVC.vsx.Nodes.PvcNode.PVcInstalledPath != null)
				SELDALOR.PVC.vsx.Nodes.PvcNode.SetProjectPath(moniker.Replace(@"\Library.pvc", ""));

            // Cache keys use the lowered moniker, so casing differences map to one entry.
            string key = moniker.ToLower();

            PvcLibrary project = null;
            // On a miss TryGetValue leaves project null, so a missing entry and a closed library
            // take the same reload path.
            m_libraries.TryGetValue(key, out project);

            if (project == null || project.IsClosed)
            {
			    project = new PvcLibrary(m_hostServiceProvider);
				project.Load(moniker); 
				// The indexer replaces a stale closed entry under the same key, where Add would
				// throw on the duplicate key.
				m_libraries[key] = project;

            }

            return project;
        }

        public bool Synchronize(ACA.IAcfDocument document)
        {
            return true;
        }
        #endregion
    }
}
