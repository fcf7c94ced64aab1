/*
 * Lets the user build a list of DeviceLogix tags, each a slot, parameter and bit reference, capped
 * at ViewModel.Data.MaxTags. On first Loaded it sorts the existing tags into SelectedItems and
 * builds a port, file and group tree whose nodes carry parameter collections in Tag. It then fills
 * the parameter and bit tree from the chosen node, filtered by the search box. Add, remove and
 * import keep SelectedItems sorted by CompareIndirects, which the binary searches depend on. OK
 * writes SelectedItems back to ViewModel.Data.Tags and signals Finished; Cancel signals without
 * writing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LORLEVEX.DrivePresentationModels;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.DeviceLogix;
using LORLEVEX.Model.DPI.FileGroups;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.Search;
using LORLEVEX.Utilities.WinForms;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfDriveViews.Properties;

namespace LORLEVEX.WpfDriveViews
{
	public partial class DeviceLogixTagEditor : UserControl
	{
		#region Constructor

		public DeviceLogixTagEditor()
		{
			InitializeComponent();

			// Initialize after binding has set the DataContext

			Loaded += This_Loaded;

			HelpProvider.SetHelpTopic( this, "DeviceLogix_TagEditor" );
		}

		private void This_Loaded( object sender, RoutedEventArgs e )
		{
			Initialize();

			// Unsubscribing means Initialize runs once, even if the control is removed and added
			// to the visual tree again and Loaded fires a second time.
			Loaded -= This_Loaded;
		}

		#endregion

		#region Initialization

		/// <summary>
		/// A direct cast, so it is only usable once the DataContext holds this view model type.
		/// </summary>
		private DeviceLogixTagEditorViewModel ViewModel => ( DeviceLogixTagEditorViewModel )DataContext;

		private void Initialize()
		{
			// The list is copied so that sorting does not reorder the view model's own Tags; the
			// initial tags are not de-duplicated here, unlike on import.
			var initialItems = new List<DpiIndirect>( ViewModel.Data.Tags );
			initialItems.Sort( CompareIndirects );

			SelectedItems.AddRange( initialItems ); // Collection is bound, so no need to refresh

			InitPortTreeView();
			
			UpdateAddButtonEnable();
			UpdateRemoveButtonEnable();
		}

		/// <summary>
		/// Each port with parameters gets a node holding an "all parameters" child, then one child
		/// per file with a child per group. Nodes whose Tag holds a parameter collection act as
		/// filters; port and file header nodes have no Tag and are ignored on selection.
		/// </summary>
		private void InitPortTreeView()
		{
			var allParameters = new List<IDpiParameterItem>();

			foreach( var port in ViewModel.Data.DeviceLogixClass.Node.Ports.Values )
			{
				// Port 0 uses its real parameters and other ports their virtual ones; the
				// null-conditional yields null when that object is missing, and the check below
				// then skips the port.
				IDpiParametersClass parameters = ( port.Number == 0 ? port.Real : port.Virtual )?.Parameters;
				
				if( parameters.IsNull() || parameters.Items.Count == 0 )
					continue;

				TreeViewItem portTreeItem = new TreeViewItem
				{
					ItemContainerStyle = portGroupTreeView.ItemContainerStyle,
					Header = Math2.ToLocalString( port.Number ) + " - " + port.DefaultModule.DeviceInfo.DeviceDescription
				};

				portGroupTreeView.Items.Add( portTreeItem );

				TreeViewItem groupTreeItem = new TreeViewItem
				{
					ItemContainerStyle = portGroupTreeView.ItemContainerStyle,
					Header = Properties.Resources.AllParameters,
					Tag = parameters.Items.Values
				};

				portTreeItem.Items.Add( groupTreeItem );

				// Gathers every port's parameters for the "all ports" entry built after the loop.
				allParameters.AddRange( parameters.Items.Values );

				foreach( IDpiFileItem fileItem in parameters.Owner.FileGroup.Files.Values )
				{
					TreeViewItem fileTreeItem = new TreeViewItem
					{
						ItemContainerStyle = portGroupTreeView.ItemContainerStyle,
						Header = fileItem.Name
					};

					portTreeItem.Items.Add( fileTreeItem );

					foreach( IDpiGroupItem groupItem in fileItem.Groups.Values )
					{
						TreeViewItem paramGroupTreeItem = new TreeViewItem
						{
							ItemContainerStyle = portGroupTreeView.ItemContainerStyle,
							Header = groupItem.Name,
							Tag = groupItem.GroupParamters
						};

						fileTreeItem.Items.Add( paramGroupTreeItem );
					}
				}
			}

			TreeViewItem allGroupItem = new TreeViewItem
			{
				ItemContainerStyle = portGroupTreeView.ItemContainerStyle,
				Header = Properties.Resources.AllPorts,
				Tag = allParameters,
				IsSelected = true
			};

			// Inserted at index 0 after the loop, so the combined entry is listed first and is the
			// initial filter.
			portGroupTreeView.Items.Insert( 0, allGroupItem );

			portGroupPopup.Header = allGroupItem.Header;

			m_selectedPortParameters = allParameters;
			PopulateParameterBitTree();
		}

		#endregion

		#region Port Group

		/// <summary>
		/// The click is marked handled only when a filter node was taken, so clicks on header nodes
		/// keep their normal behaviour.
		/// </summary>
		private void PortGroupItem_Click( object sender, RoutedEventArgs e )
		{
			if( HandlePortGroupItemSelected( sender ) )
				e.Handled = true;
		}

		private void PortGroupTreeView_PreviewKeyDown( object sender, KeyEventArgs e )
		{
			// Only a plain Enter selects; Enter with any modifier key passes through unchanged.
			if( e.Key != Key.Return || Keyboard.Modifiers != ModifierKeys.None )
				return;

			e.Handled = true;

			HandlePortGroupItemSelected( portGroupTreeView.SelectedItem );
		}

		/// <summary>
		/// Starts empty, so a rebuild of the parameter tree before InitPortTreeView produces an
		/// empty tree instead of failing.
		/// </summary>
		private IEnumerable<IDpiBasicParameterItem> m_selectedPortParameters = Enumerable.Empty<IDpiBasicParameterItem>();

		#endregion

		#region Import / Export

		private void ImportButton_Click( object sender, RoutedEventArgs e )
		{
			using( var fileDialog = new System.Windows.Forms.OpenFileDialog() )
			{
				fileDialog.Filter = Properties.Resources.JSON_Filter;
				fileDialog.AddExtension = true;
				fileDialog.DefaultExt = "json";

				if( fileDialog.ShowDialog( new LORLEVEX.Utilities.WinForms.Win32WindowWrapper( new IntPtr( ViewModel.Data.ParentWindow ) ) ) != System.Windows.Forms.DialogResult.OK )
					return;

				if( fileDialog.FileName.IsNullOrWhiteSpace() )
					return;

				try
				{
					string json;

					using( var inputStream = File.OpenRead( fileDialog.FileName ) )
					{
						// Passing true lets a byte order mark pick the encoding; without one the
						// text is read as UTF-8.
						using( var inputReader = new StreamReader( inputStream, Encoding.UTF8, true ) )
						{
							json = inputReader.ReadToEnd();
						}
					}

					// Each JSON item's path is resolved to an indirect against the current node.
					var indirects = SoftwareDlxJson.ParseJson( json )
						.Items
						.Select( a => a.Path.GetIndirect( ViewModel.Data.DeviceLogixClass.Node ) )
						.ToList();

					// Collects firmware-style paths for the imported indirects, so they can be
					// checked against the tags already in the firmware JSON. Indirects on slots
					// with no matching port are left out of this set but are still imported.
					var newByPath = new HashSet<SoftwareDlxJsonDpiPath>();

					foreach( var indirect in indirects )
					{
						if( ViewModel.Data.DeviceLogixClass.Node.Ports.TryGetValue( indirect.Slot, out var port ) )
						{
							var path = new SoftwareDlxJsonDpiPath(
								StdDriveHelper.GetProductCode( port.BasicId, ViewModel.Data.DeviceLogixClass.Node.Utility ),
								indirect.Slot, indirect.Parameter, indirect.Bit, (byte)( indirect.BitValueIsUsed ? 1 : 0 ) );

							newByPath.Add( path );
						}
					}

					// If any tag in the firmware JSON would be missing after the import, the user
					// must confirm; Cancel leaves the list untouched.
					if( ViewModel.Data.DeviceLogixClass.FirmwareJson.Data.Value.Items.Select( a => a.Path ).Any(
							a => !newByPath.Contains( a ) ) )
					{
						if( !ConfirmDelete() )
							return;
					}

					SelectedItems.Clear();
					indirects.Sort( CompareIndirects );
					// After sorting, an item is kept only if it differs from its predecessor. For
					// example, (slot 1, parameter 5, bit 0) twice followed by (2, 3, 1) keeps two
					// entries.
					SelectedItems.AddRange( indirects.Where( ( a, i ) => i == 0 || CompareIndirects( indirects[ i - 1 ], a ) != 0 ).ToList() );
				}
				catch( Exception ex )
				{
					// Reading, parsing and resolving all run before SelectedItems is cleared, so
					// on failure the list is unchanged; the error is shown to the user and logged.
					var message = new Result( $"Error reading JSON file", Properties.Resources.ErrorReadingFile );

					message.AppendLog( ex );

					ViewModel.Data.DeviceLogixClass.Node.UserConfirmation.RequestInput( new ErrorMessage( message ) );
					Logger.Instance.Error( message );
				}
			}
		}

		/// <summary>
		/// Shows a modal warning where Enter picks OK and Escape picks Cancel; returns true only
		/// when the response is OK.
		/// </summary>
		private bool ConfirmDelete()
		{
			var buttons = new List<MessageInputButtonData>();
			buttons.Add( new MessageInputButtonData( MessageInputButtons.OK ) { IsDefault = true } );
			buttons.Add( new MessageInputButtonData( MessageInputButtons.Cancel ) { IsCancel = true } );

			var dialog = new ImageStringMessage( Properties.Resources.DeleteUsedDlxTagWarning, buttons )
			{
				Image = SystemIcons.Warning.ToBitmap()
			};

			BasicMessageHelper.ShowMessageBox( dialog );

			return dialog.Response == MessageInputButtons.OK;
		}

		private void ExportButton_Click( object sender, RoutedEventArgs e )
		{
			using( var fileDialog = new System.Windows.Forms.SaveFileDialog() )
			{
				fileDialog.Filter = Properties.Resources.JSON_Filter;
				fileDialog.AddExtension = true;
				fileDialog.DefaultExt = "json";
				// The suggested file name is the device description with a .json extension.
				fileDialog.FileName = ViewModel.Data.DeviceLogixClass.DeviceInfo.DeviceDescription + ".json";

				if( fileDialog.ShowDialog( new LORLEVEX.Utilities.WinForms.Win32WindowWrapper( new IntPtr( ViewModel.Data.ParentWindow ) ) ) != System.Windows.Forms.DialogResult.OK )
					return;

				if( fileDialog.FileName.IsNullOrWhiteSpace() )
					return;

				try
				{
					var node = ViewModel.Data.DeviceLogixClass.Node;

					var json = new SoftwareDlxJson( SelectedItems.Select( a => new SoftwareDlxJsonItem( SoftwareDlxJsonDpiPath.FromIndirect( a, node ) ) ) ).ToJson();

					// Create truncates an existing file, so no old trailing bytes remain after
					// the new JSON.
					using( var outputStream = File.Create( fileDialog.FileName ) )
					{
						// leaveOpen is true, so the writer does not close the stream; the outer
						// using disposes it. Writing the byte array adds no length prefix, and
						// GetBytes adds no byte order mark.
						using( var outputWriter = new BinaryWriter( outputStream, Encoding.UTF8, true ) )
						{
							outputWriter.Write( Encoding.UTF8.GetBytes( json ) );
						}
					}
				}
				catch( Exception ex )
				{
					var message = new Result( $"Error writing JSON file", Properties.Resources.ErrorWritingFile );

					message.AppendLog( ex );

					ViewModel.Data.DeviceLogixClass.Node.UserConfirmation.RequestInput( new ErrorMessage( message ) );
					Logger.Instance.Error( message );
				}
			}
		}

		#endregion

		#region OK / Cancel

		private void OkButton_Click( object sender, RoutedEventArgs e )
		{
			// The view model's tags are replaced as a whole by a snapshot of the current list.
			ViewModel.Data.Tags.Clear();
			ViewModel.Data.Tags.AddRange( SelectedItems.ToList() );

			ViewModel.Finished.Set();
		}

		private void CancelButton_Click( object sender, RoutedEventArgs e )
		{
			ViewModel.Finished.Set();
		}

		#endregion

		#region Add / Remove

		/// <summary>
		/// Bound to the selected-items list view; it stays sorted and free of duplicates under
		/// CompareIndirects.
		/// </summary>
		public ObservableCollection<DpiIndirect> SelectedItems { get; } = new ObservableCollection<DpiIndirect>();

		private void SelectedItemsListView_SelectionChanged( object sender, SelectionChangedEventArgs e )
		{
			UpdateRemoveButtonEnable();
		}
		
		#endregion

		#region Parameter / Bit Item Selection

		private void ParameterItemAdd_DoubleClick( object sender, MouseButtonEventArgs e )
		{
			if( e.ChangedButton != MouseButton.Left )
				return;

			// Bit container nodes are not NamedIndirectViewModel, so double-clicking them adds
			// nothing and the event is left unhandled.
			var viewModel = ( sender as TreeViewItem )?.DataContext as NamedIndirectViewModel;

			if( viewModel.IsNull() )
				return;

			// Marking the event handled stops ancestor tree items from reacting to the same double
			// click.
			e.Handled = true;

			AddSelected( viewModel.Indirect );
		}

		private void ParametersAndBitsTreeView_SelectedItemChanged( object sender, RoutedPropertyChangedEventArgs<object> e )
		{
			UpdateAddButtonEnable();
		}

		private void AddButton_Click( object sender, RoutedEventArgs e )
		{
			var viewModel = parametersAndBitsTreeView.SelectedItem as NamedIndirectViewModel;

			if( viewModel.IsNull() )
				return;

			AddSelected( viewModel.Indirect );
		}

		private void SearchBox_ItemsSearcherChanged( object sender, ItemsSearcherEventArgs args )
		{
			PopulateParameterBitTree();
		}

		private void PortGroupTreeView_IsVisibleChanged( object sender, DependencyPropertyChangedEventArgs e )
		{
			// Deferred to ContextIdle so the tree has finished showing before focus moves into it,
			// which allows keyboard navigation and Enter right away.
			if( portGroupTreeView.IsVisible )
				Dispatcher.BeginInvoke( new Action( () => portGroupTreeView.MoveFocus( new TraversalRequest( FocusNavigationDirection.Next ) ) ), System.Windows.Threading.DispatcherPriority.ContextIdle );
		}

		#endregion

		#region Remove Button

		private void RemoveButton_Click( object sender, RoutedEventArgs e )
		{
			var selectedIndex = selectedItemsListView.SelectedIndex;

			if( selectedIndex < 0 )
				return;

			var removedIndirect = selectedItemsListView.SelectedItem as DpiIndirect;

			if( removedIndirect.IsNull() )
				return;

			if( ViewModel.Data.DeviceLogixClass.Node.Ports.TryGetValue( removedIndirect.Slot, out var port ) )
			{
				var path = new SoftwareDlxJsonDpiPath(
					StdDriveHelper.GetProductCode( port.BasicId, ViewModel.Data.DeviceLogixClass.Node.Utility ),
					removedIndirect.Slot, removedIndirect.Parameter, removedIndirect.Bit, (byte)( removedIndirect.BitValueIsUsed ? 1 : 0 ) );

				// Removing a tag that the firmware JSON holds needs confirmation; a tag on a slot
				// with no matching port is removed without asking.
				if( ViewModel.Data.DeviceLogixClass.FirmwareJson.Data.Value.Items.Any( a => a.Path == path ) )
				{
					if( !ConfirmDelete() )
						return;
				}
			}

			SelectedItems.Remove( removedIndirect );

			if( SelectedItems.Count > 0 )
			{
				// Keeps a nearby item selected: removing index 2 of 3 items selects index 1, and
				// removing index 1 of 3 keeps index 1, which is now the following item.
				selectedIndex = Math.Min( SelectedItems.Count - 1, selectedIndex );

				selectedItemsListView.SelectedIndex = selectedIndex;
			}
		}

		#endregion

		#region Enable

		private void UpdateRemoveButtonEnable()
		{
			removeButton.IsEnabled = selectedItemsListView.SelectedItems.Count > 0;
		}

		private void UpdateAddButtonEnable()
		{
			addButton.IsEnabled = CanAddItem( ( parametersAndBitsTreeView.SelectedItem as NamedIndirectViewModel )?.Indirect );
		}

		/// <summary>
		/// False for no item, for a full list (with MaxTags 8, eight entries block adding) and for
		/// an item already present.
		/// </summary>
		private bool CanAddItem( DpiIndirect indirect )
		{
			if( indirect.IsNull() )
				return false;
		
			if( selectedItemsListView.Items.Count >= ViewModel.Data.MaxTags )
				return false;
		
			// SelectedItems must stay sorted by CompareIndirects for this binary search to work;
			// Initialize sorts once and AddSelected inserts at the sorted position. Import
			// sorts the parsed items and drops duplicates.
			if( SelectedItems.BinarySearch( indirect, CompareIndirects ) >= 0 )
				return false;

			return true;
		}

		#endregion

		#region AddSelected

		private void AddSelected( DpiIndirect indirect )
		{
			if( !CanAddItem( indirect ) )
				return;

			// A negative result is the bitwise complement of the insertion point. For example, -3
			// gives index 2, so the sort order is preserved without re-sorting.
			var indexNegative = SelectedItems.BinarySearch( indirect, CompareIndirects );

			if( indexNegative >= 0 )
				return;

			var index = ~indexNegative;

			SelectedItems.Insert( index, indirect );

			// Refreshes the Add button because the item is now present or the limit may have been
			// reached.
			UpdateAddButtonEnable();
		}

		#endregion

		#region Populate(Parameter)BitTree

		/// <summary>
		/// Plain parameters become leaf entries. Bit parameters become containers with one entry
		/// per named bit value. The result replaces ItemsSource, so the tree selection resets on
		/// every rebuild.
		/// </summary>
		private void PopulateParameterBitTree()
		{
			var result = new ObservableCollection<object>();

			Func<IDpiBasicParameterItem, bool> filterParameter;
			Func<KeyValuePair<byte, string>, bool> filterEnum;

			if( searchBox.SearchText.HasContent() )
			{
				filterParameter = searchBox.ItemsSearcher.GetFilter<IDpiBasicParameterItem>( CompareParameter );
				filterEnum = searchBox.ItemsSearcher.GetFilter<KeyValuePair<byte, string>>( CompareEnum );
			}
			else
			{
				filterParameter = a => true;
				filterEnum = a => true;
			}

			foreach( var parameter in m_selectedPortParameters )
			{
				var name = string.Format( CultureInfo.CurrentCulture, Model.DPI.Properties.Resources.Port, parameter.Manager.PortNumber, Math2.ToLocalString( parameter.Number ) + " - " + parameter.Name.Data.Value );

				var bit = parameter as IDpiBasicParameterItemBit;

				if( bit.IsNull() )
				{
					if( filterParameter( parameter ) )
						result.Add( new NamedIndirectViewModel( name, new DpiIndirect( parameter ) ) );
				}
				else
				{
					// When the parameter itself matches, all of its bits are listed; otherwise
					// only the bits that match. A container with no listed bits is dropped.
					var containerMatches = filterParameter( parameter );

					var enumResult = new ObservableCollection<object>();

					foreach( var namedEnum in bit.EnumValues )
					{
						if( containerMatches || filterEnum( namedEnum ) )
						{
							var enumName = Math2.ToLocalString( namedEnum.Key ) + " - " + namedEnum.Value;

							// The enum key is used as the bit number of the indirect.
							enumResult.Add( new NamedIndirectViewModel( enumName, new DpiIndirect( parameter.Manager.Node, parameter.Manager.PortNumber, parameter.Number, namedEnum.Key, string.Empty ) ) );
						}
					}

					if( enumResult.Count > 0 )
						result.Add( new ParameterWithBitsViewModel( name, enumResult ) );
				}
			}

			parametersAndBitsTreeView.ItemsSource = result;
		}

		/// <summary>
		/// Returns 0 for a match and null for none. Text that parses as a number matches that exact
		/// parameter number, and any text also matches names containing it case-insensitively, so
		/// "12" finds parameter 12 and names containing "12".
		/// </summary>
		private static int? CompareParameter( IDpiBasicParameterItem par, FilterItem filter, string search )
		{
			if( Math2.TryParseLocal( search, out UInt16 parameterNumber ) )
			{
				if( par.Number == parameterNumber )
					return 0;
			}

			if( par.Name.Data.Value.IndexOf( search, StringComparison.CurrentCultureIgnoreCase ) >= 0 )
				return 0;

			return null;
		}

		/// <summary>
		/// Same rules as CompareParameter, but the number must fit in a byte; "300" fails to parse
		/// and can only match bit names by text.
		/// </summary>
		private static int? CompareEnum( KeyValuePair<byte, string> enumItem, FilterItem filter, string search )
		{
			if( Math2.TryParseLocal( search, out Byte enumValue ) )
			{
				if( enumItem.Key == enumValue )
					return 0;
			}

			if( enumItem.Value.IndexOf( search, StringComparison.CurrentCultureIgnoreCase ) >= 0 )
				return 0;

			return null;
		}

		#endregion

		#region DoNothingCommand

		public static ICommand DoNothingCommand { get; } = new RelayCommand( o => { } );

		#endregion

		#region Utility

		/// <summary>
		/// Orders by slot, then parameter, then bit; for example (1, 10, 3) sorts before (1, 11,
		/// 0). Other fields such as BitValueIsUsed are ignored, so indirects that differ only there
		/// count as equal and as duplicates.
		/// </summary>
		private static int CompareIndirects( DpiIndirect first, DpiIndirect second )
		{
			if( first.Slot != second.Slot )
				return first.Slot.CompareTo( second.Slot );

			if( first.Parameter != second.Parameter )
				return first.Parameter.CompareTo( second.Parameter );

			return first.Bit.CompareTo( second.Bit );
		}

		/// <summary>
		/// Returns false, leaving the popup open, when the sender is not a TreeViewItem or its Tag
		/// is not a parameter collection. On success it closes the popup, shows the chosen header
		/// and rebuilds the parameter tree.
		/// </summary>
		private bool HandlePortGroupItemSelected( object treeViewItem )
		{
			var groupItem = treeViewItem as TreeViewItem;

			if( groupItem.IsNull() )
				return false;

			var parameters = groupItem.Tag as IEnumerable<IDpiParameterItem>;

			if( parameters.IsNull() )
				return false;

			portGroupPopup.IsDropDownOpen = false;

			portGroupPopup.Header = groupItem.Header;

			m_selectedPortParameters = parameters;
			PopulateParameterBitTree();

			return true;
		}

		#endregion
	}
}
