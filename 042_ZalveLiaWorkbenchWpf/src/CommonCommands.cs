/*
 * Declares a shared set of routed UI commands for collapsing, expanding, renaming, resetting and
 * confirming. Views bind to these commands, and handlers are attached through command bindings.
 * Each command is a static RoutedUICommand with display text, a name and CommonCommands as its
 * owner type.
 */
using System.Windows.Input;

namespace ZalveLia.Workbench.Wpf
{
	public static class CommonCommands
	{
		public static readonly RoutedUICommand Collapse = new RoutedUICommand("Collapse", "Collapse", typeof (CommonCommands));
		public static readonly RoutedUICommand CollapseAll = new RoutedUICommand("Collapse All", "CollapseAll", typeof (CommonCommands));
		public static readonly RoutedUICommand Expand = new RoutedUICommand("Expand", "Expand", typeof (CommonCommands));
		public static readonly RoutedUICommand ExpandAll = new RoutedUICommand("Expand All", "ExpandAll", typeof (CommonCommands));
		public static readonly RoutedUICommand Rename = new RoutedUICommand("Rename", "Rename", typeof (CommonCommands));
		public static readonly RoutedUICommand Reset = new RoutedUICommand("Reset", "Reset", typeof(CommonCommands));
        public static readonly RoutedUICommand Ok = new RoutedUICommand("Ok", "Ok", typeof(CommonCommands));
	}
}
