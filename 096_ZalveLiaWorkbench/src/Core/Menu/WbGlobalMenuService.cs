/*
 * Keeps the global registry of menus, menu groups and menu items, each in a dictionary keyed by
 * string id, and turns menu item instances into WinForms tool strip items. The constructor first
 * registers the global commands, then reads every XML file in a "Menus" folder beside the
 * executing assembly. The Add methods are get-or-create: linking methods create both ends if
 * missing, then attach a holder that carries a priority, or only update that priority when the
 * link already exists. The XML readers call each other recursively, following how groups and items
 * are nested in the file. Clicking a built menu item invokes its handler and then hides the whole
 * menu cascade; errors are reported to the UI shell.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;
using ZalveLia.Workbench.Aam.Core.Menu;

namespace ZalveLia.Workbench.Core.Menu
{
    using Acf.Core.Shell;

    /// <summary>
    /// Defines the default implementation of the <see cref="IWbGlobalMenuService"/> interface.
    /// </summary>
    public class WbGlobalMenuService : WbBaseMenuService,  IWbGlobalMenuService
    {
        #region IMenuService Members

        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="WbGlobalMenuService"/>.
        /// </summary>
        public WbGlobalMenuService(): base (null, null)
        {
            // The base constructor receives null because `this` cannot be passed in a base
            // constructor call; setting the field here lets inherited members such as
            // CreateLocalMenuService hand this same global service to the local services they
            // create.
            _globalMenuService = this;
            // This registration runs before the files are read. The file readers only create
            // missing items and groups and reset link priorities, so they never replace the text
            // or icons set here.
            WbMenuItemIds.RegisterGlobalCommands(_globalMenuService);
            LoadMenuFiles();
        }

        /// <summary>
        /// Adds the menu item.
        /// </summary>
        /// <param name="id">The id.</param>
        public void AddMenuItem(String id)
        {
            WbMenuItem menuItem;
            MenuItems.TryGetValue(id, out menuItem);
            // An existing item is left untouched, so repeated calls with the same id are harmless
            // and keep its text, icon and holders.
            if (menuItem == null)
            {
                menuItem = new WbMenuItem{Id=id};
                MenuItems.Add(id, menuItem);
            }
        }

        /// <summary>
        /// Adds the menu item.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="text">The text.</param>
        public void AddMenuItem(string id, string text)
        {
            // The item is registered as not dynamic, with no icon or bitmap.
            AddMenuItem(id, text, false, null, null);
        }

        /// <summary>
        /// Adds the menu item.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="text">The text.</param>
        /// <param name="isDynamic">if set to <c>true</c> the item is added to the "dynamic" group.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="bitmap">The bitmap.</param>
        public void AddMenuItem(String id, String text, bool isDynamic, Icon icon, Bitmap bitmap)
        {
            // An explicit icon takes precedence; the bitmap is converted only when no icon is
            // given.
            if (icon == null && bitmap != null)
            {
                icon = Icon.FromHandle(bitmap.GetHicon());
            }

            WbMenuItem menuItem;
            MenuItems.TryGetValue(id, out menuItem);
            if (menuItem == null)
            {
                menuItem = new WbMenuItem {Id=id, Text = text, IsDynamic=isDynamic, Icon = icon};
                MenuItems.Add(id, menuItem);
            }
            else
            {
                // Unlike the single-argument overload, this overwrites an existing item: passing a
                // null icon and null bitmap clears an icon set earlier.
                menuItem.Text = text;
                menuItem.IsDynamic=isDynamic;
                menuItem.Icon = icon;
            }
        }

        /// <summary>
        /// Adds the command ID.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="commandId">The command ID.</param>
        public void AddCommandID(string id, CommandID commandId)
        {
            // AddMenuItem guarantees the key exists, so the indexer below cannot throw
            // KeyNotFoundException.
            AddMenuItem(id);
            var menuItem = MenuItems[id];
            menuItem.CommandID = commandId;
        }

        /// <summary>
        /// Adds the menu group.
        /// </summary>
        /// <param name="id">The id.</param>
        public void AddMenuGroup(String id)
        {
            WbMenuGroup menuGroup = new WbMenuGroup {Id= id};
            // An existing group is kept with all its item holders; the newly built instance is
            // used only when the id is new.
            if (MenuGroups.ContainsKey(id) == false)
            {
                MenuGroups.Add(id, menuGroup);
            } 
        }

        /// <summary>
        /// Adds the menu.
        /// </summary>
        /// <param name="id">The id.</param>
        public void AddMenu(String id)
        {
            WbMenu menu = new WbMenu {Id = id};
            if (Menus.ContainsKey(id) == false)
            {
                Menus.Add(id, menu);
            }
        }

        /// <summary>
        /// Adds the group to menu.
        /// </summary>
        /// <param name="menuId">The menu id.</param>
        /// <param name="groupId">The group id.</param>
        /// <param name="priority">The priority.</param>
        public void AddGroupToMenu(string menuId, string groupId, int priority)
        {
            // Both ends are created first so the indexers below cannot miss. Holders are keyed by
            // group id, so a group appears at most once per menu. For example,
            // AddGroupToMenu("File", "Open", 100) followed by AddGroupToMenu("File", "Open", 200)
            // leaves one holder with priority 200.
            AddMenuGroup(groupId);
            AddMenu(menuId);
            var group = MenuGroups[groupId];
            var menu = Menus[menuId];
            IWbMenuGroupHolder menuGroupHolder;
            menu.MenuGroupHolders.TryGetValue(groupId, out menuGroupHolder);
            if (menuGroupHolder == null)
            {
                menuGroupHolder = new WbMenuGroupHolder();
                (menuGroupHolder as WbMenuGroupHolder).Group = group;
                (menuGroupHolder as WbMenuGroupHolder).Priority = priority;
                menu.MenuGroupHolders.Add(groupId, menuGroupHolder);
            }
            else
            {
                (menuGroupHolder as WbMenuGroupHolder).Priority = priority;
            }
        }

        /// <summary>
        /// Adds the group to menu item.
        /// </summary>
        /// <param name="menuItemId">The menu item id.</param>
        /// <param name="groupId">The group id.</param>
        /// <param name="priority">The priority.</param>
        public void AddGroupToMenuItem(string menuItemId, string groupId, int priority)
        {
            // Same get-or-link pattern as AddGroupToMenu. Here the group hangs under a menu item,
            // which makes that item carry a nested group of its own.
            AddMenuGroup(groupId);
            AddMenuItem(menuItemId);
            var group = MenuGroups[groupId];
            var menuItem = MenuItems[menuItemId];
            IWbMenuGroupHolder menuGroupHolder;
            menuItem.MenuGroupHolders.TryGetValue(groupId, out menuGroupHolder);
            if (menuGroupHolder == null)
            {
                menuGroupHolder = new WbMenuGroupHolder();
                (menuGroupHolder as WbMenuGroupHolder).Group = group;
                (menuGroupHolder as WbMenuGroupHolder).Priority = priority;
                menuItem.MenuGroupHolders.Add(groupId, menuGroupHolder);
            }
            else
            {
                (menuGroupHolder as WbMenuGroupHolder).Priority = priority;
            }
        }

        /// <summary>
        /// Adds the menu item to group.
        /// </summary>
        /// <param name="groupId">The group id.</param>
        /// <param name="menuItemId">The menu item id.</param>
        /// <param name="priority">The priority.</param>
        public void AddMenuItemToGroup(string groupId, string menuItemId, int priority)
        {
            // Same pattern in the other direction: an item appears at most once per group, and a
            // repeated call only changes its priority.
            AddMenuGroup(groupId);
            AddMenuItem(menuItemId);
            var group = MenuGroups[groupId];
            var menuItem = MenuItems[menuItemId];
            IWbMenuItemHolder menuItemHolder;
            group.MenuItemHolders.TryGetValue(menuItemId, out menuItemHolder);
            if (menuItemHolder == null)
            {
                menuItemHolder = new WbMenuItemHolder();
                (menuItemHolder as WbMenuItemHolder).Item = menuItem;
                (menuItemHolder as WbMenuItemHolder).Priority = priority;
                group.MenuItemHolders.Add(menuItemId, menuItemHolder);
            }
            else
            {
                (menuItemHolder as WbMenuItemHolder).Priority = priority;
            }
        }

        #endregion

        /// <summary>
        /// Gets the dictionary of menus.
        /// </summary>
        public Dictionary<string, WbMenu> Menus => _menu;

        /// <summary>
        /// Gets the dictionary of menu groups.
        /// </summary>
        public Dictionary<string, WbMenuGroup> MenuGroups => _menuGroups;

        /// <summary>
        /// Gets the dictionary of menu items.
        /// </summary>
        public Dictionary<string, WbMenuItem> MenuItems => _menuItems;

        /// <summary>
        /// These explicit interface implementations expose only the dictionary values, so interface
        /// users see the objects without their id keys.
        /// </summary>
        IEnumerable<IWbMenu> IWbGlobalMenuService.Menus => Menus.Values;

        IEnumerable<IWbMenuGroup> IWbGlobalMenuService.MenuGroups => MenuGroups.Values;

        IEnumerable<IWbMenuItem> IWbGlobalMenuService.MenuItems => MenuItems.Values;

        private Dictionary<string, WbMenu> _menu = new Dictionary<string, WbMenu>();
        private Dictionary<string, WbMenuGroup> _menuGroups = new Dictionary<string, WbMenuGroup>();
        private Dictionary<string, WbMenuItem> _menuItems = new Dictionary<string, WbMenuItem>();

        private void LoadMenuFiles()
        {
            // The folder is resolved from the assembly's file location, not from the working
            // directory. A missing folder simply means there are no file-based definitions.
            var assemblyPath = Assembly.GetExecutingAssembly().Location;
            var assemblyFolder = Path.GetDirectoryName(assemblyPath);
            var menusFolder = Path.Combine(assemblyFolder, "Menus");
            if (!Directory.Exists(menusFolder))
            {
                return;
            }
            // Later link calls overwrite priorities, so when two files set the same link, the file
            // read last wins. The order returned by Directory.GetFiles is not guaranteed to be
            // sorted.
            foreach (var fileName in Directory.GetFiles(menusFolder, "*.xml"))
            {
                ReadFile(fileName);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Should NEVER be fatal")]
        private void ReadFile(string fileName)
        {
            // A failure in one file, such as malformed XML, is swallowed so the remaining files
            // are still read. Entries added before the failure in that file are kept.
            try
            {
                var doc = XDocument.Load(fileName);

                // The absolute paths require a root element named MenuEngine. The sections are
                // processed as menus, then groups, then items, and each reader also registers
                // whatever is nested inside the element.
                var menuList = doc.XPathSelectElements("/MenuEngine/Menus/Menu").ToList();
                foreach (var menu in menuList)
                {
                    ReadMenu(menu);
                }

                var groupList = doc.XPathSelectElements("/MenuEngine/MenuGroups/MenuGroup").ToList();
                foreach (var group in groupList)
                {
                    ReadMenuGroup(group);
                }

                var itemList = doc.XPathSelectElements("/MenuEngine/MenuItems/MenuItem").ToList();
                foreach (var item in itemList)
                {
                    ReadMenuItem(item);
                }
            }
            catch (Exception)
            {
            }
        }

        private void ReadMenu(XElement menu)
        {
            var menuId = GetId(menu);
            AddMenu(menuId);

            foreach (var menuGroup in menu.Elements("MenuGroup"))
            {
                // The nested group and its items are registered before the group is linked into
                // the menu with its own Priority attribute.
                ReadMenuGroup(menuGroup);
                var groupId = GetId(menuGroup);
                var priority = GetPriority(menuGroup);
                AddGroupToMenu(menuId, groupId, priority);
            }
        }

        private void ReadMenuGroup(XElement menuGroup)
        {
            var groupId = GetId(menuGroup);
            AddMenuGroup(groupId);

            // ReadMenuItem and ReadMenuGroup call each other, so recursion depth follows the
            // nesting depth of the XML.
            foreach (var menuItem in menuGroup.Elements("MenuItem"))
            {
                ReadMenuItem(menuItem);
                var itemId = GetId(menuItem);
                var priority = GetPriority(menuItem);
                AddMenuItemToGroup(groupId, itemId, priority);
            }
        }

        private void ReadMenuItem(XElement menuItem)
        {
            var itemId = GetId(menuItem);
            AddMenuItem(itemId);

            // Each nested group makes this item the holder of a sub-level group, linked with the
            // group element's priority.
            foreach (var menuGroup in menuItem.Elements("MenuGroup"))
            {
                ReadMenuGroup(menuGroup);
                var groupId = GetId(menuGroup);
                var priority = GetPriority(menuGroup);
                AddGroupToMenuItem(itemId, groupId, priority);
            }
        }

        private string GetId(XElement element)
        {
            var idAttribute = element.Attribute("Id");
            if (idAttribute != null)
            {
                return idAttribute.Value;
            }
            // Elements without an Id attribute all map to the empty-string key, so they share one
            // entry in each dictionary.
            return string.Empty;
        }

        private int GetPriority(XElement element)
        {
            // A missing or non-integer Priority attribute, such as "high" or "1.5", yields 300.
            const int defaultPriority = 300;
            var priorityAttribute = element.Attribute("Priority");
            int priority;
            if (priorityAttribute != null
                && int.TryParse(priorityAttribute.Value, out priority))
            {
                return priority;
            }
            return defaultPriority;
        }

        public static void FillMenuItems(ToolStripItemCollection itemCollection, IEnumerable<IWbMenuItemInstance> children)
        {
            foreach (var child in children)
            {
                // The separator and command checks are independent, so an object implementing both
                // interfaces would add a separator followed by a menu item.
                var sep = child as IWbMenuSeparator;
                if (sep != null)
                {
                    itemCollection.Add(new ToolStripSeparator());
                }
                var cmd = child as IWbMenuCommandItemInstance;
                if (cmd != null)
                {
                    var item = new ToolStripMenuItem(cmd.Command.Text);
                    if (cmd.Command.Icon != null)
                    {
                        item.Image = cmd.Command.Icon.ToBitmap();
                    }
                    item.Enabled = cmd.Command.IsEnabled;
                    // A parent stays enabled when any direct child command is visible, so a
                    // submenu still opens even if its own command is disabled. For example, a
                    // disabled "Export" with one visible child remains clickable to open its
                    // drop-down.
                    item.Enabled = item.Enabled || (cmd.Children.OfType<IWbMenuCommandItemInstance>().Any(c=>c.Command.IsVisible));
                    item.Visible = cmd.Command.IsVisible;
                    item.Checked = cmd.Command.IsChecked;
                    item.Tag = cmd;
                    if (cmd.Command.KeyBinding != null && cmd.Command.KeyBinding.Length > 0)
                    {
                        item.ShortcutKeys = cmd.Command.KeyBinding.First();
                    }
                    // The click handler is attached only when the command itself is enabled. An
                    // item enabled only through its children opens its drop-down but does nothing
                    // on click.
                    if (cmd.Command.IsEnabled)
                    {
                        item.Click += ToolStripItem_Click;
                    }
                    itemCollection.Add(item);
                    // Children are built recursively into this item's drop-down, using an array
                    // snapshot of the child sequence.
                    FillMenuItems(item.DropDownItems, cmd.Children.ToArray());
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Should NEVER be fatal")]
        private static void ToolStripItem_Click(object sender, EventArgs e)
        {
            try
            {
                var origin = (ToolStripMenuItem)sender;
                // Tag was set to the instance in FillMenuItems; a different Tag makes the cast
                // throw, and the catch below reports it.
                var instance = (IWbMenuCommandItemInstance)origin.Tag;
                // Without an Invoke delegate the click does nothing and the menu stays open.
                if (instance.Handler != null && instance.Handler.Invoke != null)
                {
                    // handle context menu hide.
                    instance.Invoke();
                    // Walking OwnerItem up reaches the top-level item. Hiding that item's owning
                    // strip closes the whole cascade, for example a context menu, after the
                    // command runs.
                    ToolStripItem owner = origin;
                    while (owner.OwnerItem != null)
                    {
                        owner = owner.OwnerItem;
                    }
                    owner.Owner.Hide();
                }
            }
            catch (Exception ex)
            {
                // Errors are reported only when the UI shell service is available; otherwise they
                // are dropped silently.
                var shell = Acf.Core.Shell.AcfShell.Shell.GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (shell != null)
                {
                    shell.ReportError("WbGlobalMenuService.ToolStripItem_Click", ex);
                }
            }
        }
    }
}
