/*
 * Hosts faceplate tabs in a dialog window whose size carries over from one opened window to the
 * next through static fields. The Help command finds a tab in one of two ways: the selected
 * content of a tab control, or the first tab of the dialog bound as DataContext. It asks that
 * tab's source for an F1 keyword and shows the topic through the shell's Help service. The options
 * object carries a scope, a title and a parameter dictionary, and it creates tabs bound to itself.
 * Each tab asks its source for its display data and builds its user control on demand.
 */
using System;
using System.Windows;
using System.Windows.Input;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.DotNet.Util;
using ZalveLia.Workbench.Internal.Faceplate;
using Microsoft.VisualStudio.VSHelp;
using System.Windows.Controls;
using System.Collections.Generic;

namespace ZalveLia.Workbench.Controls.Faceplate {
	/// <summary>
	/// Interaction logic for FaceplateDialogWindow.xaml
	/// </summary>
	public partial class FaceplateDialogWindow:Window {
		/// <summary>
		/// Shared by all instances: each new window opens at the size of the most recently closed
		/// one, or 500 by 250 if none has closed yet.
		/// </summary>
		private static double _lastWidth = 500;
		private static double _lastHeight = 250;

		public FaceplateDialogWindow() {
			InitializeComponent();
			this.Width = _lastWidth;
			this.Height = _lastHeight;
			
			ShowInTaskbar = false;
			// The `as Window` cast leaves Owner null when the resolved owner is not a WPF Window,
			// so the dialog then has no owner.
			Owner = WpfWindowUtils.ResolveOwnerWpf() as Window;
		}

		void CommandClose_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
			e.CanExecute = true;
			// Close is always available; marking it handled stops the query from routing further.
			e.Handled = true;
		}
		void CommandClose_Executed(object sender, ExecutedRoutedEventArgs e) {
			Close();
		}

		void CommandHelp_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
			e.CanExecute = true;
			e.Handled = true;
		}
		/// <summary>
		/// Used when the handler is attached to a tab control; if the selected content is not a
		/// WbFaceplateTab, a null tab is passed and no help is shown.
		/// </summary>
		void CommandHelp_ExecutedTab(object sender, ExecutedRoutedEventArgs e) {
			var tabControl = sender as TabControl;
			if (tabControl != null) {
				var tab = tabControl.SelectedContent as WbFaceplateTab;
				CommandHelp_Execute(tab, e);
			}
		}
		/// <summary>
		/// Fallback for the whole dialog: it uses the first tab, and does nothing when the bound
		/// dialog is missing or has no tabs.
		/// </summary>
		void CommandHelp_ExecutedDialog(object sender, ExecutedRoutedEventArgs e) {
			var dialog = DataContext as FaceplateDialog;
			if (dialog != null && dialog.Tabs.Count > 0) {
				var tab = dialog.Tabs[0] as WbFaceplateTab;
				CommandHelp_Execute(tab, e);
			}
		}
		/// <summary>
		/// The event is marked handled only when a topic was actually shown, so a missing keyword
		/// or a missing Help service lets the command keep routing.
		/// </summary>
		void CommandHelp_Execute(WbFaceplateTab faceplateTab, ExecutedRoutedEventArgs e) {
			if (faceplateTab != null && faceplateTab.Source != null) {
				var helpContext = faceplateTab.Source.GetHelpContext(faceplateTab);
				if (!string.IsNullOrEmpty(helpContext)) {
					// The direct cast throws if the shell returns a service object that is not
					// Help; a null result is handled below.
					var vsHelp = (Help)((IServiceProvider)AcfShell.Shell).GetService(typeof(Help));
					if (vsHelp != null) {
						vsHelp.DisplayTopicFromF1Keyword(helpContext);
						e.Handled = true;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Stores the size before base closing logic runs, so the next window created picks it up.
		/// </summary>
		protected override void OnClosed(EventArgs e) {
			_lastWidth = this.Width;
			_lastHeight = this.Height;
			
			base.OnClosed(e);
		}
	}

	public class WbFaceplateDialogOptions : IWbFaceplateDialogOptions {
		public WbFaceplateDialogOptions(string scope) {
			_scope = scope;
		}

		public string Scope { get { return _scope; } }
		public string Title { get { return _title; } set { _title = value; } }
		public IDictionary<string, object> Parameters { get { return _parameters; } }

		/// <summary>
		/// Every tab created here refers back to this same options object, so those tabs share its
		/// scope, title and parameters.
		/// </summary>
		public IWbFaceplateTab CreateFaceplateTab(IWbFaceplateTabSource source, object element) {
			return new WbFaceplateTab(source, this, element);
		}

		#region Private

		readonly IDictionary<string, object> _parameters = new Dictionary<string, object>();
		readonly string _scope;
		string _title;

		#endregion
	}

	public class WbFaceplateTab : IWbFaceplateTab {
		public WbFaceplateTab(IWbFaceplateTabSource source, IWbFaceplateDialogOptions options, object element) {
			_source = source;
			_options = options;
			_element = element;
		}

		/// <summary>
		/// Name, Description, Priority and DataContext are fetched from the source again on every
		/// read and are not cached.
		/// </summary>
		public string Name { get { return Source.GetName(this); } }
		public string Description { get { return Source.GetDescription(this); } }
		public int Priority { get { return Source.GetPriority(this); } }
		public object DataContext { get { return Source.GetDataContext(this); } }
		public object Element { get { return _element; } }
		/// <summary>
		/// Created once on first read; if the source returns null, the next read tries again.
		/// DataContext is applied only at creation and is not refreshed later.
		/// </summary>
		public UserControl Content {
			get {
				if (_content == null) {
					_content = Source.CreateUserControl(this);
					if (_content != null) {
						_content.DataContext = Source.GetDataContext(this);
					}
				}
				return _content;
			}
		}
		public IWbFaceplateDialogOptions Options { get { return _options; } }
		public IWbFaceplateTabSource Source { get { return _source; } }

		#region Private

		readonly object _element;
		readonly IWbFaceplateDialogOptions _options;
		readonly IWbFaceplateTabSource _source;
		UserControl _content;

		#endregion
	}
}
