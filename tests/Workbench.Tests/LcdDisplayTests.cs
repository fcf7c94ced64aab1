using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Workbench.LCDDisplay.Model;
using ZalveLia.ObviFen.Workbench.LCDDisplay.UI;

namespace Workbench.Tests
{
    /// <summary>
    /// The LCD display of a resource (184): its document over the resource's variables and its grid. A
    /// variable's choice is kept in its user address: bits 0-1 the communication access, bits 2-3 the LCD.
    /// </summary>
    public partial class LcdDisplayTests
    {
        private sealed class NoServices : IServiceProvider
        {
            public object GetService(Type serviceType) { return null; }
        }

        private readonly Fake _resource = new Fake(typeof(IAcfVariableCollectionProvider), typeof(IAcfSymbolicElement)).Set("Name", "Micro850").Set("FullName", "Micro850");
        private readonly Fake _variables = new Fake(typeof(IAcfCollection<IAcfVariable>));

        // A variable of the grid's tests. The model's own shows its name through the library's viewpoint factory, which it
        // reaches only through its resource's configuration (see the model test below for why that join is missing).
        private IIsa5Variable Variable(string name, string userAddress, AcfElementStatus status = AcfElementStatus.Readable | AcfElementStatus.Modifiable)
        {
            var type = new Fake(typeof(IAcfDataType)).Set("Name", "INT").Set("IsComplexType", false).As<IAcfDataType>();
            var fake = new Fake(typeof(IIsa5Variable), typeof(IAcfViewpointProvider), typeof(System.ComponentModel.INotifyPropertyChanged), typeof(IAcfSymbolicElement))
                .Set("Name", name).Set("FullName", "Micro850." + name).Set("Kind", AcfVariableKind.Var).Set("DataType", type).Set("Status", status)
                .Set("Attributes", 0).Set("Category", Isa5VariableCategories.Normal).Set("UserAddress", userAddress).Set("Parent", _resource.As<IAcfSymbolicElement>());
            fake.On("GetViewpoint", a => fake.GetTransparentProxy());
            var variable = fake.As<IIsa5Variable>();
            _variables.Items.Add(variable);
            return variable;
        }

        // The resource of a new project, as the shell opens it, with INT global variables that the resource makes
        // itself, as the variable editor adds them (the INT type in the project's tables).
        private static IAcfVariableCollectionProvider ModelResource(params string[] names)
        {
            var project = LogicEngineStandIn.HostShell.Instance.NewProject(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Lcd", "Lcd.xml"), "2080-LC50-24QWB");
            DataRow row = project.Document.Data.Definition_type.Single(t => t.Name == "INT");
            var type = (IAcfDataType)row.GetType().GetMethod("GetWrapper", BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(row, null);
            var configuration = project.Document.GetCollectionsItems<IAcfConfiguration>().Single();
            // Under Mono the library's configuration list stops at CollectionChangedEventManager.AddListener (Isa5Library.GetConfigurationsCore).
            configuration.Parent = project.Document;
            var resource = (IAcfVariableCollectionProvider)configuration.Resources.Single();
            foreach (var name in names)
            {
                var variable = resource.CreateVariable();
                variable.Name = name;
                variable.DataType = type;
                resource.Variables.Add(variable);
            }
            return resource;
        }

        private LCDDisplayDocument Open()
        {
            var document = new LCDDisplayDocument();
            document.OpenWindowPane(_resource.Set("Variables", _variables.As<IAcfCollection<IAcfVariable>>()).As<IAcfVariableCollectionProvider>());
            return document;
        }

        private static void ClickLcdBox(GridGroupingControl grid, string name)
        {
            int col = grid.TableDescriptor.VisibleColumns.IndexOf("LCDDisplay") + 1;
            int row = 0;
            while (((VariableWrapperBase)grid.TableControl.GetTableViewStyleInfo(row, col).TableCellIdentity.DisplayElement.GetData() ?? new VariableWrapper()).Name != name) row++;
            int x = GridTableControl.RowHeaderWidth + Enumerable.Range(1, col - 1).Sum(c => grid.TableModel.ColWidths[c]) + grid.TableModel.ColWidths[col] / 2;
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid.TableControl, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, row * GridTableControl.RowHeight + 5, 0) });
        }

        [Fact]
        public void TickingAndUntickingLcdBoxesInTheGridSetsTheVariablesLcdBits()
        {
            // The controller's feature package allows editing while no run-mode download change is in progress.
            AcfFeatureMatrixUtility.GlobalFeatureMatrix.New(AcfFeatureMatrixUtility.FeatureOnlineChangeEditRestricted).FeaturePermissionAccess = AcfFeaturePermissionAccess.AllAccess;
            var start = Variable("Start_PB", "1");
            var speed = Variable("Motor_Speed", "1");
            var level = Variable("Tank_Level", "5");
            var document = Open();
            using (var control = new LCDDisplayGridControl { ServiceProvider = new NoServices(), Document = document })
            {
                control.UpdateSchemaDataGrid(document.Variables);
                var grid = (GridGroupingControl)typeof(LCDDisplayGridControl).GetField("_gridGroupingControl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);

                ClickLcdBox(grid, "Start_PB");
                ClickLcdBox(grid, "Motor_Speed");
                ClickLcdBox(grid, "Tank_Level");

                Assert.Equal(new[] { "5", "5", "1" }, new[] { start.UserAddress, speed.UserAddress, level.UserAddress });
                Assert.Equal(2, document.NbLCDVar);
                control.BeforeDispose();
            }
        }

        // The job on the model's own variables: a resource's global variables are listed; given an access and ticked,
        // three of them go on the LCD, two with the same choice.
        [Fact]
        public void AResourcesGlobalVariablesAreListedAndGoOnTheLcd()
        {
            AcfFeatureMatrixUtility.GlobalFeatureMatrix.New(AcfFeatureMatrixUtility.FeatureOnlineChangeEditRestricted).FeaturePermissionAccess = AcfFeaturePermissionAccess.AllAccess;
            var resource = ModelResource("Start_PB", "Motor_Speed", "Tank_Level", "Setpoint");
            var document = new LCDDisplayDocument();
            document.OpenWindowPane(resource);

            Assert.Equal(new[] { "Start_PB", "Motor_Speed", "Tank_Level", "Setpoint" }, document.Variables.Select(w => ((IAcfSymbolicElement)w.AamVariable).Name));
            var wrappers = document.Variables.ToDictionary(w => ((IAcfSymbolicElement)w.AamVariable).Name);
            wrappers["Start_PB"].CommunicationAccess = CommunicationAccessValues.ReadWrite;
            wrappers["Start_PB"].LCDDisplay = true;
            wrappers["Motor_Speed"].CommunicationAccess = CommunicationAccessValues.ReadOnly;
            wrappers["Motor_Speed"].LCDDisplay = true;
            wrappers["Tank_Level"].CommunicationAccess = CommunicationAccessValues.ReadWrite;
            wrappers["Tank_Level"].LCDDisplay = true;
            wrappers["Setpoint"].CommunicationAccess = CommunicationAccessValues.ReadWrite;

            Assert.Equal(new[] { "5", "F", "5", "1" }, resource.Variables.Cast<IIsa5Variable>().Select(v => v.UserAddress));
            Assert.Equal(3, document.NbLCDVar);
        }

        [Fact]
        public void NoAccessTakesAVariableOffTheLcdAndInputsAreNotListed()
        {
            var shown = Variable("Tank_Level", "F");
            Variable("Sensor_In", "1", AcfElementStatus.Readable);
            var document = Open();

            Assert.Equal(new[] { "Tank_Level" }, document.Variables.Select(w => w.Name));
            var wrapper = document.Variables.Single();
            Assert.True(wrapper.LCDDisplay);
            Assert.Equal(CommunicationAccessValues.ReadOnly, wrapper.CommunicationAccess);

            wrapper.CommunicationAccess = CommunicationAccessValues.NoAccess;

            Assert.False(wrapper.LCDDisplay);
            Assert.Equal(string.Empty, shown.UserAddress);
            Assert.True(wrapper.IsLCDDisplayReadOnly);
        }
    }
}
