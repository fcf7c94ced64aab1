// Stands in for the project system's open solution (IAcfSolution), which the IDE shell gives through
// its service provider: it holds the one project the host opened (HostProject). Only its project
// list is called by the project's code; the other members the interfaces force throw.
using System;
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace LogicEngineStandIn
{
    /// <summary>The open solution: no project, or the one the host opened.</summary>
    public sealed class HostSolution : IAcfSolution

    {
        private IAcfCollection<IAcfProject> projects_ = new AcfCollection<IAcfProject>();

        /// <summary>The open project, or null.</summary>
        public HostProject Project { get; private set; }

        internal void Open(HostProject project)
        {
            Project = project;
            projects_ = new AcfCollection<IAcfProject>(project == null ? new IAcfProject[0] : new IAcfProject[] { project });
        }

        ZalveLia.Acf.Core.Authoring.IAcfTreeNode ZalveLia.Acf.Core.Authoring.IAcfSolution.FindTreeNode(ZalveLia.Acf.IAcfElement element) { throw new NotImplementedException(); }
        System.Collections.Generic.IEnumerable<ZalveLia.Acf.Core.Authoring.IAcfProject> ZalveLia.Acf.Core.Authoring.IAcfSolution.GetStartupProjects() { throw new NotImplementedException(); }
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
        System.Object ZalveLia.Acf.IAcfViewpointProvider.GetViewpoint(System.Guid viewpoint) { throw new NotImplementedException(); }
        System.Boolean ZalveLia.Acf.IAcfViewpointProvider.HasViewpoint(System.Guid viewpoint) { throw new NotImplementedException(); }
        System.String ZalveLia.Acf.IAcfNamedPart.Name { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        System.String ZalveLia.Acf.IAcfNamedPart.FullName { get { throw new NotImplementedException(); } }
        void ZalveLia.Acf.IAcfNotifyChange.PostInitialize(ZalveLia.Acf.IAcfElement owner, System.ComponentModel.PropertyChangingEventHandler onPropertyChanging, System.ComponentModel.PropertyChangedEventHandler onPropertyChanged, System.ComponentModel.ListChangedEventHandler onListChanged) {  }
        event System.ComponentModel.ListChangedEventHandler ZalveLia.Acf.IAcfNotifyChange.ListChanged { add { } remove { } }
        IAcfCollection<IAcfProject> IAcfProjectCollectionProvider.Projects { get { return projects_; } }
        System.Object ZalveLia.Acf.IAcfPart.SyncRoot { get { throw new NotImplementedException(); } }
        ZalveLia.Acf.IAcfPart ZalveLia.Acf.IAcfPartFactory.CreatePart(System.Type objectType) { throw new NotImplementedException(); }
    }
}
