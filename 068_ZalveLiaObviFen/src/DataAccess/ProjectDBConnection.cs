/*
 * Opens a database connection for a project, built either from a project file on disk or from an
 * already loaded library; all connection behaviour comes from the DBConnection base class.
 */
using System.IO;

using ZalveLia.Acf;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.DataImport;
using ZalveLia.ObviFen.Control.Iec61131;

using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.FeatureMatrix.Features;

namespace ZalveLia.ObviFen.DataAccess
{
    public class ProjectDBConnection
        : DBConnection
    {
        #region Constructor
        public ProjectDBConnection(FileInfo projectFile)
            : base(projectFile)
        {
        }

        public ProjectDBConnection(
           Isa5Library library)
            : base(library)
        {
        }
        #endregion
    }
}
