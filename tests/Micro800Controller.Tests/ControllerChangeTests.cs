using System;
using System.IO;
using System.Linq;
using LogicEngineStandIn;
using SELDALOR.CCWShellUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.ObviFen.Control;

namespace Micro800Controller.Tests
{
    /// <summary>
    /// A controller change gives the global variables that it saved back to the project on the new
    /// controller (315's ConvertConfiguration), with their comments, aliases and user addresses.
    /// </summary>
    [Collection("controller")]
    public class ControllerChangeTests
    {
        [Fact]
        public void EverySavedVariableComesBackThoughSeveralShareOneUserAddress()
        {
            Workbench.OpenProject();
            HostProject project = HostShell.Instance.NewProject(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "project", "change.xml"), "2080-LC50-24QWB");
            // Under Mono the library's configuration list stops at CollectionChangedEventManager.AddListener (Isa5Library.GetConfigurationsCore).
            project.Document.GetCollectionsItems<IAcfConfiguration>().Single().Parent = project.Document;
            var resource = (IAcfVariableCollectionProvider)Micro800Utility.GetMicro800Resource();
            string[] names = { "Mix_Speed", "Mix_Temp", "Fill_Level", "Drain_Level" };
            foreach (string name in names)
            {
                IAcfVariable added = resource.CreateVariable();
                added.Name = name;
                resource.Variables.Add(added);
            }

            // Under Mono the resource's first list of its collections stops at CollectionChangedEventManager.AddListener
            // (Isa5Resource.InitializeDataTypesSync).
            try { Micro800Utility.GetGlobalVariables().ToList(); } catch (NotImplementedException) { }
            // The first two had no address and get the communication access that the new controller needs.
            Micro800Utility.UpdateGlobalVariables(new[]
            {
                new VariableInfo("Mix_Speed", "MS", "Mixer speed", string.Empty),
                new VariableInfo("Mix_Temp", "MT", "Mixer temperature", string.Empty),
                new VariableInfo("Fill_Level", "FL", "Fill level", "5"),
                new VariableInfo("Drain_Level", "DL", "Drain level", "5"),
            }, false, true);

            var variables = names.Select(n => (IIsa5Variable)resource.Variables.Single(v => v.Name == n)).ToList();
            Assert.Equal(new[] { "MS", "MT", "FL", "DL" }, variables.Select(v => v.Alias));
            Assert.Equal(new[] { "Mixer speed", "Mixer temperature", "Fill level", "Drain level" }, variables.Select(v => v.Comment));
            Assert.Equal(new[] { "1", "1", "5", "5" }, variables.Select(v => v.UserAddress));
            HostShell.Instance.CloseProject();
        }
    }
}
