using System.Linq;
using System.Reflection;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Xunit;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.ObviFen.Workbench.LCDDisplay.Menus;
using ZalveLia.ObviFen.Workbench.LCDDisplay.UI;
using ZalveLia.Workbench.Aam.Core.Menu;
using ZalveLia.Workbench.Aam.SpyList;
using ZalveLia.Workbench.Core.Menu;
using ZalveLia.Workbench.SpyList;

namespace Workbench.Tests
{
    public partial class LcdDisplayTests
    {
        // The LCD grid's spy list commands, run through its menu service by their ids (no menu layout file is in the
        // tree), over the services that the workbench package registers: the selected variables go to the default
        // list, then to a second list; with two lists the plain command hides and the menu offers the lists by name.
        [Fact]
        public void TheSpyListCommandsPutTheSelectedVariablesInNamedLists()
        {
            var start = Variable("Start_PB", "1");
            var speed = Variable("Motor_Speed", "1");
            var document = Open();
            var shell = new AcfShell(new NoServices());
            var spyLists = new WbSpyListService();
            shell.AddService(typeof(IWbGlobalMenuService), new WbGlobalMenuService());
            shell.AddService(typeof(SWbSpyListService), spyLists);
            try
            {
                using (var control = new LCDDisplayGridControl { ServiceProvider = new NoServices(), Document = document })
                {
                    control.UpdateSchemaDataGrid(document.Variables);
                    var grid = (GridGroupingControl)typeof(LCDDisplayGridControl).GetField("_gridGroupingControl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
                    foreach (Syncfusion.Grouping.Record record in grid.Table.Records)
                        record.SetSelected(true);
                    var menu = (WbLocalMenuService)typeof(LCDDisplayGridControl).GetProperty("LocalMenuService", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);

                    Assert.True(menu.QueryMenuCommand(LCDDisplayMenu.SpyList, control, null).IsVisible);
                    menu.InvokeMenuCommand(LCDDisplayMenu.SpyList, control, null);
                    menu.InvokeMenuCommand(LCDDisplayMenu.SpyListOpen, control, "Pumps");

                    Assert.False(menu.QueryMenuCommand(LCDDisplayMenu.SpyList, control, null).IsVisible);
                    IWbMenuCommand open = menu.QueryMenuCommand(LCDDisplayMenu.SpyListOpen, control, null);
                    Assert.Equal(new object[] { "Default spy list name", "Pumps" }, menu.GetHandlerRecursive(LCDDisplayMenu.SpyListOpen).CreateDynamicCommands(open).Select(c => c.MenuItemTag));
                    Assert.Equal(new object[] { start, speed }, spyLists.GetSpyListVariables("Default spy list name"));
                    Assert.Equal(new object[] { start, speed }, spyLists.GetSpyListVariables("Pumps"));
                    control.BeforeDispose();
                }
            }
            finally
            {
                typeof(AcfShell).GetField("_shell", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
        }
    }
}
