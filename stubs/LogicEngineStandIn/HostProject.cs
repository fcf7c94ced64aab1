// Stands in for the project system's project (IAcfProject) that the IDE shell opens for a Micro800
// project: its document (CamProject) is the Micro800 project document, Micro800ProjectDocument, on
// the project's data (the project database's tables, ProjectStructure) kept in the project folder
// as the document writes them (Isa5Library.SaveMdbXml). The members the project's code calls work;
// the other members the interfaces force throw.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen;

namespace LogicEngineStandIn
{
    /// <summary>An open Micro800 project: its folder, its file and its document.</summary>
    public sealed class HostProject : IAcfProject

    {
        private readonly string file_;

        public HostProject(string file, ProjectStructure data)
        {
            file_ = Path.GetFullPath(file);
            Document = new Micro800ProjectDocument(HostShell.Instance, file_, data);
        }

        /// <summary>The project's document.</summary>
        public Micro800ProjectDocument Document { get; private set; }

        /// <summary>
        /// Sets a global variable of the project's resource, adding it when it is new, as the
        /// variable editor does: its row in the project's symbols, with its initial value.
        /// </summary>
        public void SetGlobalVariable(string name, string initialValue)
        {
            ProjectStructure data = Document.Data;
            DataRow row = data.Symbols.Rows.Cast<DataRow>().FirstOrDefault(r => r.RowState != DataRowState.Deleted && (string)r["Name"] == name);
            if (row == null)
            {
                row = data.Symbols.NewRow();
                row["Name"] = name;
                row["RefResourcePOU"] = data.Resources.Rows[0]["RefResource"];
                data.Symbols.Rows.Add(row);
            }
            row["InitialValue"] = initialValue;
        }

        /// <summary>Writes the project's data to its file, as the document writes it.</summary>
        public void Save()
        {
            Document.SaveMdbXml(file_);
        }

        ZalveLia.Acf.Core.Authoring.IAcfProjectExtension ZalveLia.Acf.Core.Authoring.IAcfProject.GetModuleExtension(System.Guid guid) { throw new NotImplementedException(); }
        ZalveLia.Acf.Core.Authoring.IAcfTreeNode ZalveLia.Acf.Core.Authoring.IAcfProject.FindTreeNode(ZalveLia.Acf.IAcfElement element) { throw new NotImplementedException(); }
        IAcfCamProject IAcfProject.CamProject { get { return Document; } }
        ZalveLia.Acf.IAcfPart ZalveLia.Acf.Core.Authoring.IAcfProject.Hierarchy { get { throw new NotImplementedException(); } }
        String IAcfProject.ProjectFile { get { return file_; } }
        String IAcfProject.ProjectFolder { get { return Path.GetDirectoryName(file_); } }
        System.Guid ZalveLia.Acf.Core.Authoring.IAcfProject.UniqueProjectID { get { throw new NotImplementedException(); } }
        event System.Action<ZalveLia.Acf.Core.Authoring.IAcfProject> ZalveLia.Acf.Core.Authoring.IAcfProject.ProjectSaved { add { } remove { } }
        event System.Func<ZalveLia.Acf.Core.Authoring.IAcfProject, System.Boolean> ZalveLia.Acf.Core.Authoring.IAcfProject.ProjectIsDirty { add { } remove { } }
        event System.ComponentModel.PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged { add { } remove { } }
        ZalveLia.Acf.Core.Authoring.IAcfValidator ZalveLia.Acf.Core.Authoring.IAcfVerifiablePart.Validator { get { throw new NotImplementedException(); } }
        event System.ComponentModel.PropertyChangingEventHandler System.ComponentModel.INotifyPropertyChanging.PropertyChanging { add { } remove { } }
        System.String ZalveLia.Acf.Core.Authoring.IAcfCommentedPart.Comment { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        System.Collections.Generic.IEnumerable<T> ZalveLia.Acf.IAcfElement.GetThreadElements<T>() { throw new NotImplementedException(); }
        System.Collections.Generic.IEnumerable<ZalveLia.Acf.IAcfCollection> ZalveLia.Acf.IAcfElement.GetCollections() { throw new NotImplementedException(); }
        System.Collections.Generic.IEnumerable<T> ZalveLia.Acf.IAcfElement.GetCollectionsItems<T>() { throw new NotImplementedException(); }
        ZalveLia.Acf.IAcfSymbolicElementTable ZalveLia.Acf.IAcfElement.CreateSymbolicElementTable() { throw new NotImplementedException(); }
        ZalveLia.Acf.AcfElementStatus ZalveLia.Acf.IAcfElement.Status { get { throw new NotImplementedException(); } }
        ZalveLia.Acf.IAcfId ZalveLia.Acf.IAcfElement.Id { get { throw new NotImplementedException(); } }
        ZalveLia.Acf.Core.Authoring.IAcfDocument ZalveLia.Acf.IAcfElement.Document { get { throw new NotImplementedException(); } }
        ZalveLia.Acf.IAcfElement ZalveLia.Acf.IAcfElement.Root { get { throw new NotImplementedException(); } }
        ZalveLia.Acf.IAcfElement ZalveLia.Acf.IAcfElement.Parent { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        System.String ZalveLia.Acf.IAcfElement.Description { get { throw new NotImplementedException(); } }
        ZalveLia.Acf.IAcfSymbolicElement ZalveLia.Acf.IAcfElement.ParentSymbolicElement { get { throw new NotImplementedException(); } }
        System.Boolean ZalveLia.Acf.IAcfFactory.IsAllowCreatePart(System.Type objectType) { throw new NotImplementedException(); }
        System.Object System.IServiceProvider.GetService(System.Type serviceType) { throw new NotImplementedException(); }
        ZalveLia.Acf.IAcfCollection<ZalveLia.Acf.Core.Authoring.IAcfDependency> ZalveLia.Acf.Core.Authoring.IAcfDependencyCollectionProvider.Dependencies { get { throw new NotImplementedException(); } }
        System.Object ZalveLia.Acf.IAcfViewpointProvider.GetViewpoint(System.Guid viewpoint) { throw new NotImplementedException(); }
        System.Boolean ZalveLia.Acf.IAcfViewpointProvider.HasViewpoint(System.Guid viewpoint) { throw new NotImplementedException(); }
        System.String ZalveLia.Acf.IAcfNamedPart.Name { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        System.String ZalveLia.Acf.IAcfNamedPart.FullName { get { throw new NotImplementedException(); } }
        void ZalveLia.Acf.IAcfNotifyChange.PostInitialize(ZalveLia.Acf.IAcfElement owner, System.ComponentModel.PropertyChangingEventHandler onPropertyChanging, System.ComponentModel.PropertyChangedEventHandler onPropertyChanged, System.ComponentModel.ListChangedEventHandler onListChanged) {  }
        event System.ComponentModel.ListChangedEventHandler ZalveLia.Acf.IAcfNotifyChange.ListChanged { add { } remove { } }
        ZalveLia.Acf.IAcfCollection<ZalveLia.Acf.Core.Authoring.IAcfProject> ZalveLia.Acf.Core.Authoring.IAcfProjectCollectionProvider.Projects { get { throw new NotImplementedException(); } }
        System.Object ZalveLia.Acf.IAcfPart.SyncRoot { get { throw new NotImplementedException(); } }
        ZalveLia.Acf.IAcfPart ZalveLia.Acf.IAcfPartFactory.CreatePart(System.Type objectType) { throw new NotImplementedException(); }
    }
}
