/*
 * Declares the string identifiers of the LCD display menu entries. Its static constructor runs
 * once, on first use of any member, and registers several of these identifiers with the
 * workbench's global menu service taken from the shell. Because registration happens there,
 * touching any identifier needs the shell to already provide that service.
 */
using System.Diagnostics.CodeAnalysis;
using IServiceProvider = System.IServiceProvider;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.Workbench.Aam.Core.Menu;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Workbench.Globalization;
using ZalveLia.Workbench.PluginUtilities;
namespace ZalveLia.ObviFen.Workbench.LCDDisplay.Menus
{
    public static class LCDDisplayMenu
    {
        public static readonly string MenuLCDDisplayHeader = "ZalveLia.Workbench.LCDDisplay.MenuLCDDisplayHeader";
        public static readonly string MenuLCDDisplay = "ZalveLia.Workbench.LCDDisplay.MenuLCDDisplay";
        public static readonly string OpenDictionary = "ZalveLia.Workbench.LCDDisplay.OpenDictionary";
        public static readonly string SpyList = "ZalveLia.Workbench.LCDDisplay.SpyList";
        public static readonly string GroupSpyList = "ZalveLia.Workbench.LCDDisplay.GroupSpyList";
        public static readonly string SpyListOpen = "ZalveLia.Workbench.LCDDisplay.SpyListOpen";
        public static readonly string TickAll = "ZalveLia.Workbench.LCDDisplay.TickAll";
        public static readonly string UntickAll = "ZalveLia.Workbench.LCDDisplay.UntickAll";

        /// <summary>
        /// An exception thrown here surfaces as a TypeInitializationException wherever the class is
        /// first touched, and the type stays unusable afterwards.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        static LCDDisplayMenu()
        {
            // The `as` cast yields null both when the service is absent and when it has another
            // type, and both cases end in the exception below.
            var globalMenuService = AcfShell.Shell.GetService(typeof(IWbGlobalMenuService)) as IWbGlobalMenuService;
            if (globalMenuService == null)
            {
                throw new System.ArgumentException("IWbGlobalMenuService is null");
            }
            globalMenuService.AddMenuItem(OpenDictionary, "Open Dictionary");

            globalMenuService.AddMenuItem(SpyList, Common.MenuItem_SpyList, false, null, PlugInSharedResources.spy_16x16);
            // This entry is registered with an empty label, and with true and null in place of the
            // false and null that SpyList passes.
            globalMenuService.AddMenuItem(SpyListOpen, string.Empty, true, null, PlugInSharedResources.spy_16x16);
            globalMenuService.AddMenuItem(TickAll, LCDRes.MenuItemTickAll);
            globalMenuService.AddMenuItem(UntickAll, LCDRes.MenuItemUntickAll);
        }
    }
}
