// Stands in for the logic engine's opening of a Micro800 project document: the engine fills the
// project's tables (ProjectStructure) from the project database (Jet, not here) and hands them to
// the document (Isa5Library.LoadProject: SetProject, SetWrapper); here the tables come from the
// caller. The document is the project's own (SELDALOR.Micro800CamLibrary.Micro800CamLibrary). Its
// collection items are listed from its configuration rows, wrapped as the engine wraps them: the
// engine's full collection tree (operator list, targets, defined words) needs engine resources and
// WPF weak events that are not here.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using ZalveLia.Acf;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Control.Iec61131;

namespace LogicEngineStandIn
{
    /// <summary>A Micro800 project document opened on the project's tables.</summary>
    public class Micro800ProjectDocument : SELDALOR.Micro800CamLibrary.Micro800CamLibrary
    {
        private const BindingFlags Internal = BindingFlags.NonPublic | BindingFlags.Instance;

        public Micro800ProjectDocument(IServiceProvider host, string file, ProjectStructure data) : base(host)
        {
            Data = data;
            _fileInfo = new FileInfo(file);
            typeof(Isa5Library).GetMethod("SetProject", Internal).Invoke(this, new object[] { data });
            typeof(ProjectStructure).GetMethod("SetWrapper", Internal).Invoke(data, new object[] { this });
            CustomizeFeatureMatrix(); // the engine's load ends with the project's own setting up
        }

        /// <summary>The project's tables.</summary>
        public ProjectStructure Data { get; private set; }

        protected override IEnumerable<T> GetCollectionsItemsCore<T>()
        {
            return Data.Configurations.Where(row => row.RowState != DataRowState.Deleted)
                .Select(row => row.GetType().GetMethod("GetWrapper", Internal).Invoke(row, null)).OfType<T>();
        }
    }
}
