// Stands in for the project system's open solution (IAcfSolution), which the IDE shell gives through
// its service provider, and for the same solution as the automation object gives it (DTE.Solution):
// it holds the one project the host opened (HostProject) and is kept in that project's file. Its
// project list, its full name, SaveAs (the project is saved) and its build's state (never building: the
// host builds nothing through the shell) are called by the project's code; the other members the
// interfaces force throw.
using System;
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace LogicEngineStandIn
{
    /// <summary>The open solution: no project, or the one the host opened.</summary>
    public sealed class HostSolution : IAcfSolution, EnvDTE.Solution

    {
        private IAcfCollection<IAcfProject> projects_ = new AcfCollection<IAcfProject>();

        /// <summary>The open project, or null.</summary>
        public HostProject Project { get; private set; }

        /// <summary>The solution's file: the open project's file, or null.</summary>
        private string FullName
        {
            get { return Project == null ? null : ((IAcfProject)Project).ProjectFile; }
        }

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
        System.String ZalveLia.Acf.IAcfNamedPart.FullName { get { return FullName; } }
        void ZalveLia.Acf.IAcfNotifyChange.PostInitialize(ZalveLia.Acf.IAcfElement owner, System.ComponentModel.PropertyChangingEventHandler onPropertyChanging, System.ComponentModel.PropertyChangedEventHandler onPropertyChanged, System.ComponentModel.ListChangedEventHandler onListChanged) {  }
        event System.ComponentModel.ListChangedEventHandler ZalveLia.Acf.IAcfNotifyChange.ListChanged { add { } remove { } }
        IAcfCollection<IAcfProject> IAcfProjectCollectionProvider.Projects { get { return projects_; } }
        System.Object ZalveLia.Acf.IAcfPart.SyncRoot { get { throw new NotImplementedException(); } }
        ZalveLia.Acf.IAcfPart ZalveLia.Acf.IAcfPartFactory.CreatePart(System.Type objectType) { throw new NotImplementedException(); }
        System.String EnvDTE._Solution.FullName { get { return FullName; } }
        // The shell saves the solution: here the open project, in its file.
        void EnvDTE._Solution.SaveAs(System.String FileName) { if (Project != null) Project.Save(); }
        EnvDTE.DTE EnvDTE._Solution.DTE { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE._Solution.Parent { get { throw new NotImplementedException(); } }
        System.Int32 EnvDTE._Solution.Count { get { throw new NotImplementedException(); } }
        System.String EnvDTE._Solution.FileName { get { throw new NotImplementedException(); } }
        EnvDTE.Properties EnvDTE._Solution.Properties { get { throw new NotImplementedException(); } }
        System.Boolean EnvDTE._Solution.IsDirty { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        System.String EnvDTE._Solution.get_TemplatePath(System.String ProjectType) { throw new NotImplementedException(); }
        System.Boolean EnvDTE._Solution.Saved { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.Globals EnvDTE._Solution.Globals { get { throw new NotImplementedException(); } }
        EnvDTE.AddIns EnvDTE._Solution.AddIns { get { throw new NotImplementedException(); } }
        System.Object EnvDTE._Solution.get_Extender(System.String ExtenderName) { throw new NotImplementedException(); }
        System.Object EnvDTE._Solution.ExtenderNames { get { throw new NotImplementedException(); } }
        System.String EnvDTE._Solution.ExtenderCATID { get { throw new NotImplementedException(); } }
        System.Boolean EnvDTE._Solution.IsOpen { get { return Project != null; } }
        EnvDTE.SolutionBuild EnvDTE._Solution.SolutionBuild { get { return new HostSolutionBuild(); } }
        EnvDTE.Projects EnvDTE._Solution.Projects { get { throw new NotImplementedException(); } }
        EnvDTE.Project EnvDTE._Solution.Item(System.Object index) { throw new NotImplementedException(); }
        System.Collections.IEnumerator EnvDTE._Solution.GetEnumerator() { throw new NotImplementedException(); }
        EnvDTE.Project EnvDTE._Solution.AddFromTemplate(System.String FileName, System.String Destination, System.String ProjectName, System.Boolean Exclusive) { throw new NotImplementedException(); }
        EnvDTE.Project EnvDTE._Solution.AddFromFile(System.String FileName, System.Boolean Exclusive) { throw new NotImplementedException(); }
        void EnvDTE._Solution.Open(System.String FileName) { throw new NotImplementedException(); }
        void EnvDTE._Solution.Close(System.Boolean SaveFirst) { throw new NotImplementedException(); }
        void EnvDTE._Solution.Remove(EnvDTE.Project proj) { throw new NotImplementedException(); }
        void EnvDTE._Solution.Create(System.String Destination, System.String Name) { throw new NotImplementedException(); }
        EnvDTE.ProjectItem EnvDTE._Solution.FindProjectItem(System.String FileName) { throw new NotImplementedException(); }
        System.String EnvDTE._Solution.ProjectItemsTemplatePath(System.String ProjectKind) { throw new NotImplementedException(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { throw new NotImplementedException(); }
    }

    /// <summary>The solution's build: never started, as the host builds nothing through the shell.</summary>
    internal sealed class HostSolutionBuild : EnvDTE.SolutionBuild
    {
        public EnvDTE.vsBuildState BuildState { get { return EnvDTE.vsBuildState.vsBuildStateNotStarted; } }
        public EnvDTE.SolutionConfiguration ActiveConfiguration { get { throw new NotImplementedException(); } }
        public void Build(bool WaitForBuildToFinish) { throw new NotImplementedException(); }
        public EnvDTE.BuildDependencies BuildDependencies { get { throw new NotImplementedException(); } }
        public void BuildProject(string SolutionConfiguration, string ProjectUniqueName, bool WaitForBuildToFinish) { throw new NotImplementedException(); }
        public void Clean(bool WaitForCleanToFinish) { throw new NotImplementedException(); }
        public EnvDTE.DTE DTE { get { throw new NotImplementedException(); } }
        public void Debug() { throw new NotImplementedException(); }
        public void Deploy(bool WaitForDeployToFinish) { throw new NotImplementedException(); }
        public int LastBuildInfo { get { throw new NotImplementedException(); } }
        public EnvDTE.Solution Parent { get { throw new NotImplementedException(); } }
        public void Run() { throw new NotImplementedException(); }
        public EnvDTE.SolutionConfigurations SolutionConfigurations { get { throw new NotImplementedException(); } }
        public object StartupProjects { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    }
}
