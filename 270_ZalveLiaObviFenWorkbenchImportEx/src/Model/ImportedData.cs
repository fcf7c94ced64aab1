/*
 * Backs the import side of an import/export dialog. Setting SourcePath unzips an archive, loads
 * its Summary.xml and project XML, and assigns Source; assigning Source rebuilds the RootItems
 * tree, validates it, checks every box and compares database versions. SelectedDestination feeds
 * Destination through ValidateDestination, and IsValid and IsEnabled are recomputed from the tree,
 * the destination, the debug mode and feature permissions. Import walks the checked items in
 * dependency order and deserializes each into a found or newly created core port, adjusting two
 * static feature permissions per item and restoring them in a finally block. Dispose removes the
 * feature-matrix event handler added by the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.DebugEngine;
using ZalveLia.Acf.Internal.Core.DistributedComponents;
using ZalveLia.Acf.Internal.Core.Shell;
using ZalveLia.Acf.VsxBase.Utility;

using ZalveLia.DotNet.Util;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Core;
using ZalveLia.ObviFen.Core.Rights;
using ZalveLia.ObviFen.DataImport.Xml;
using ZalveLia.ObviFen.DataImport.Xml.Model;
using ZalveLia.ObviFen.DataImport.Xml.Summary;
using ZalveLia.ObviFen.Globalization;

using ZalveLia.ObviFen.Workbench.ImportExport.GUI;
using ZalveLia.ObviFen.Workbench.ImportExport.GUI.Options;
using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.Wpf.Utility;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace ZalveLia.ObviFen.Workbench.ImportExport.GUI.Model
{
	using ImportExport = ZalveLia.ObviFen.Globalization.ImportExport;

	/// <summary>
	/// Item model for Import/Export dialog
	/// </summary>
	public class ImportedData : NotifyItem, IDisposable
	{
		/// <summary>
		/// The path is shown by default; the setter raises a change notification only when the
		/// value differs.
		/// </summary>
		private bool _isShowingPath = true;
		/// <summary>
		/// Obtained from the shell in the constructor; its OnDebugModeChanged event is subscribed
		/// there when the service exists.
		/// </summary>
		private IAcfDebuggerListener debuggerListener;
		private XProjectFile _source;
		private IAcfServiceProviderElement _destination;
		private IAcfServiceProviderElement _selectedDestination;
		/// <summary>
		/// Holds a SelectedDestination assigned while _isImporting is true; Import's finally block
		/// applies it and then clears it.
		/// </summary>
		private IAcfServiceProviderElement _afterImportDestination;
		private string _sourcePath;
		private bool _isValid;
		private readonly IAcfStyleManager _styleManager;
		private readonly ObservableCollection<ImportedItem> _rootItems = new ObservableCollection<ImportedItem>();
		/// <summary>
		/// Icon cache keyed by style guid, so each style's bitmap is rendered and converted at most
		/// once per instance.
		/// </summary>
		private readonly Dictionary<Guid, BitmapSource> _images = new Dictionary<Guid, BitmapSource>();
		private ImportExportData _parent;
		private bool _isEnabled;
		private bool _isBrowseEnabled;
		/// <summary>
		/// Folder returned by XSummary.UnzipAndUpdateToXml; Summary.xml and the project file are
		/// resolved relative to it.
		/// </summary>
		private string _tempTath;
		/// <summary>
		/// Lists the roots shown in the tree; FillRootItems builds nothing unless both this and
		/// Source are set.
		/// </summary>
		private XSummary _summary;
		/// <summary>
		/// Static and created lazily by RemoveOnlineChangeRestrictedFeaturePermission, so all
		/// instances share one permission object.
		/// </summary>
		private static IAcfFeaturePermission _removeOnlineChangeRestrictedFeaturePermission;
		/// <summary>
		/// Key of the local feature matrix that both lazily created permission properties are taken
		/// from.
		/// </summary>
		private static readonly Guid LocalFmGuid = new Guid("DBCAF44C-7834-43C1-9CD9-56E9D793409D");
        private static IAcfFeaturePermission _displayWarningOnResetFeaturePermission;
		/// <summary>
		/// True only while Import runs its item loop; the Destination setter ignores changes and
		/// SelectedDestination defers them while it is set.
		/// </summary>
		private bool _isImporting;
		/// <summary>
		/// Item currently being deserialized; the content filter callbacks read it because their
		/// signature carries only a sender and a flag.
		/// </summary>
		private ImportedItem _currentItem;
		internal static readonly AppendedData Append = new AppendedData();


		/// <summary>
		/// Prepare parameters
		/// </summary>
		/// <param name="parent"></param>
		public ImportedData(ImportExportData parent)
		{
			_parent = parent;
			// May yield null when the shell has no style manager; GetBitmapSource then returns
			// null for every uncached icon.
			_styleManager = (IAcfStyleManager) (AcfShell.Shell).GetService(typeof (IAcfStyleManager));

			debuggerListener = (AcfShell.Shell).GetService(typeof (IAcfDebuggerListener)) as IAcfDebuggerListener;

			if (debuggerListener != null)
			{
				debuggerListener.OnDebugModeChanged += OnDebugModeChanged;
				// Applies the current mode once, so IsEnabled reflects it immediately instead of
				// waiting for the first change event.
				OnDebugModeChanged(debuggerListener.DebugMode);
			}



			RegisterFeaturePermissionAccessChanged();
		}


		/// <summary>
		/// Finalizes an instance of the <see cref="ImportedData" /> class.
		/// </summary>
		~ImportedData()
		{
			// Passes false, but Dispose(bool) ignores the flag, so a finalized instance still
			// unsubscribes from the feature matrix.
			Dispose(false);
		}


		/// <summary>
		/// Any failure while reaching the global feature matrix is swallowed; the dialog then works
		/// without permission-change updates.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void RegisterFeaturePermissionAccessChanged()
		{
			try
			{
				if (AcfFeatureMatrixUtility.GlobalFeatureMatrix != null)
				{
					AcfFeatureMatrixUtility.GlobalFeatureMatrix.FeaturePermissionAccessChanged += OnFeaturePermissionAccessChanged;
				}
			}
			catch (Exception)
			{ }



		}



		/// <summary>
		/// Mirror of the registration; failures are swallowed so disposal never throws from here.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void UnRegisterFeaturePermissionAccessChanged()
		{
			try
			{
				if (AcfFeatureMatrixUtility.GlobalFeatureMatrix != null)
				{
					AcfFeatureMatrixUtility.GlobalFeatureMatrix.FeaturePermissionAccessChanged -= OnFeaturePermissionAccessChanged;
				}
			}
			catch (Exception)
			{ }
		}

		/// <summary>
		/// Reacts only to the online-change-edit-restricted feature: NoAccess or ReadOnly disables
		/// the import button, any other access re-derives it from IsValid. The IsEnabled setter
		/// still applies its own debug-mode and permission checks.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void OnFeaturePermissionAccessChanged(object sender, FeaturePermissionAccessEventArgs featurePermissionAccessEventArgs)
		{
			try
			{
				if (featurePermissionAccessEventArgs.FeatureId.Equals(AcfFeatureMatrixUtility.FeatureOnlineChangeEditRestricted))
				{
					switch (featurePermissionAccessEventArgs.FeaturePermissionAccess)
					{
						case AcfFeaturePermissionAccess.NoAccess:
						case AcfFeaturePermissionAccess.ReadOnly:
							IsEnabled = false;
							break;
						default:
							IsEnabled = IsValid;
							break;
					}
				}
			}
			catch (Exception)
			{ }


		}



		/// <summary>
		/// Passes IsValid when the reported mode is not design and false when it is; the IsEnabled
		/// setter then applies its own checks against DebuggerListener.Instance.
		/// </summary>
		private void OnDebugModeChanged(AcfDBGMODE dbgMode)
		{
			if (dbgMode != AcfDBGMODE.DBGMODE_Design)
			{
				IsEnabled = IsValid;
				return;
			}
			IsEnabled = false;
		}

		/// <summary>
		/// Gets or sets the parent.
		/// </summary>
		/// <value>The parent.</value>
		public ImportExportData Parent
		{
			get { return _parent; }
			set
			{
				if (_parent != value)
				{
					_parent = value;
					RaisePropertyChanged("Parent");
				}
			}
		}



		/// <summary>
		/// Cache hits return at once. A missing style manager or unknown style returns null without
		/// caching, so the lookup is retried next time; otherwise a 16x16 image is rendered,
		/// converted to a WPF bitmap and stored.
		/// </summary>
		private BitmapSource GetBitmapSource(IXFile element)
		{
			Guid styleGuid = GetStyleGuid(element);
			
			if (_images.ContainsKey(styleGuid))
			{
				return _images[styleGuid];
			}


			if (_styleManager == null || !_styleManager.ContainsStyle(styleGuid))
			{
				return null;
			}

			System.Drawing.Bitmap image = (System.Drawing.Bitmap) _styleManager.GetStyle(styleGuid).GetImage(new System.Drawing.Size(16, 16));
			BitmapSource bitmap = ImageHelper.CreateBitmapSourceFromBitmap(image);
			_images[styleGuid] = bitmap;
			return bitmap;
		}


		/// <summary>
		/// Maps the XML file kind to a style guid: project, configuration and resource each have a
		/// fixed style, POUs are resolved by language, a null element gets a fixed guid, and any
		/// other type gets Guid.Empty.
		/// </summary>
		private Guid GetStyleGuid(IXFile element)
		{
			if (element is XProjectFile)
			{
				return StylesIsa5.guidObviFenVsxProjectStyle;
			}
			
			if (element is XConfigurationFile)
			{
				return StylesIsa5.Config_Offline;
			}
			
			if (element is XResourceFile)
			{
				return StylesIsa5.Resource_Offline;
			}
			
			if (element is XPouFile)
			{
				return GetStyleGuid((XPouFile) element);
			}

			if (element == null)
			// product has no origin defined
			{
				return new Guid("36A1A11F-C99A-4db9-A3AC-84C4FBFDCC63");
			}

			return Guid.Empty;

		}

		

		/// <summary>
		/// Chooses the style from the POU's language; FBD with CustomFbd equal to 1 uses the SAMA
		/// style, and languages not listed fall back to the default function block style.
		/// </summary>
		private Guid GetStyleGuid(XPouFile pou)
		{
			
			switch (pou.Pou.Language)
			{
				case Isa5Language.SFC:
					return StylesIsa5.SFC;
				case Isa5Language.ST:
					return StylesIsa5.ST;
				case Isa5Language.IL:
					return StylesIsa5.IL;
				case Isa5Language.LD:
					return StylesIsa5.LD;
				case Isa5Language.FBD:
					if (pou.Pou.CustomFbd == 1)
					{
						return StylesIsa5.SAMA;
					}
					else
					{
						return StylesIsa5.FBD;
					}
				case Isa5Language.FC:
					return StylesIsa5.FC;
				default:
					return ZalveLia.Acf.ProjectType.Styles.FunctionBlockDefault;
			}

		}



		/// <summary>
		/// Gets or sets a value indicating whether path is visible in source.
		/// </summary>
		/// <value><c>true</c> if path is visible; otherwise, <c>false</c>.</value>
		public bool IsShowingPath
		{
			get { return _isShowingPath; }
			set
			{
				if (_isShowingPath != value)
				{
					_isShowingPath = value;
					RaisePropertyChanged("IsShowingPath");
				}
			}
		}

		/// <summary>
		/// Gets or sets the source path.
		/// </summary>
		/// <value>The source path.</value>
		public string SourcePath
		{
			get { return _sourcePath; }
			set
			{
				// Null or empty clears the stored path without calling SetSource, so Source keeps
				// its previous value.
				bool setSource = true;
				if (!string.IsNullOrEmpty(value))
				{
					setSource = SetSource(value);
				}
				// When loading fails, the old path is kept and no change is raised.
				if (!setSource)
				{
					return;
				}
				_sourcePath = value;
				RaisePropertyChanged("SourcePath");
			}
		}

		/// <summary>
		/// Returns false only after an error box was shown. A null result from the unzip step
		/// returns true, so SourcePath is stored while Source stays unchanged. Exceptions other
		/// than those caught here propagate, and ShowAcfMessageBox itself throws
		/// InvalidOperationException when the message box service is missing.
		/// </summary>
		private bool SetSource(string sourcePath)
		{
			
			WaitCursorHelper.Show();
			bool success = true;
			try
			{
				_tempTath = XSummary.UnzipAndUpdateToXml(sourcePath);
				if (_tempTath == null)
				{
					return true;
				}
				// Summary.xml names the project file and the roots; the project path inside it is
				// relative to the unzip folder.
				var xmldoc = XDocument.Load(Path.Combine(_tempTath, "Summary.xml"));
				_summary = new XSummary {Element = xmldoc.Root};
				var absoluteProjectPath = Path.Combine(_tempTath, _summary.ProjectFile );
				xmldoc = XDocument.Load(absoluteProjectPath);
				var project = new XProject { Element = xmldoc.Root };

				var options = new AcfCorePortArguments
				{
					
					FilePath = absoluteProjectPath,
					ProjectFilePath = absoluteProjectPath,
					Recursive = true, 
					IsIncludingAnnex = true,
					PreserveIdentity = true,
					ContentFilterCallback = ContentFilterCallback
				};
				
				var importOptions = new ImportOptions(options.FilePath,options);
				try
				{
					// Assigning Source runs the whole rebuild chain in its setter, so a successful
					// load also refreshes the tree and validity.
					Source = new XProjectFile(absoluteProjectPath);
				}
				catch (ArgumentException e)
				{ 
					// An ArgumentException from the project file constructor is reported with the
					// bad-archive text followed by the exception message.
					var message = string.Concat(ImportExport.ErrorBadzipFile, "\n", e.Message);   
					ShowAcfMessageBox(message, MessageBoxImage.Error, e);
					success = false;
				}
			}
			catch (FileNotFoundException e)
			{
				ShowAcfMessageBox(e.Message, MessageBoxImage.Error, e);
				success = false;
			}
			return success;
		}

		/// <summary>
		/// Gets or sets the source xml model.
		/// </summary>
		/// <value>The source.</value>
		public XProjectFile Source
		{
			get { return _source; }
			set
			{
				// The order matters: the tree is rebuilt before ValidateAll so validation runs on
				// the new items, SelectAll(true) then checks them, the database version check
				// shows its error box if needed, and CheckCanReplaceAll runs last so IsValid
				// reflects the fresh selection.
				if (_source != value)
				{
					_source = value;
					RaisePropertyChanged("Source");
					ValidateDestination();
					FillRootItems();
					ValidateAll();
					SelectAll(true);
					CheckDbVersionCompatibility(true);
					CheckCanReplaceAll();
				}
			}
		}

		/// <summary>
		/// Gets or sets the destination.
		/// </summary>
		/// <value>The destination.</value>
		public IAcfServiceProviderElement Destination
		{
			get
			{
				return _destination;
			}
			set
			{
				// Unlike SelectedDestination, a value assigned during an import is discarded here,
				// not deferred.
				if (_isImporting)
				{
					return;
				}

				if (_destination != value)
				{
					_destination = value;

					// Browsing is enabled for non-library elements and for Isa5Library, and
					// disabled for other libraries and for null.
					if (_destination != null)
					{
						if (_destination is IAcfLibrary)
						{
							if (_destination is Isa5Library)
							{
								// allow to browse only isa5 library (to RVG)
								IsBrowseEnabled = true;
							}
							else
							{
								// for CTL library
								IsBrowseEnabled = false;
							}
						}
						else
						{
							IsBrowseEnabled = true;
						}
					}
					else
					{
						IsBrowseEnabled = false;
					}

					RaisePropertyChanged("Destination");
					// Items are re-validated because their validity depends on the destination.
					ValidateAll();
				}
			}
		}

		/// <summary>
		/// Gets or sets the selected destination.
		/// </summary>
		/// <value>The selected destination.</value>
		public IAcfServiceProviderElement SelectedDestination
		{
			get
			{
				return _selectedDestination;
			}
			set
			{
				if (_isImporting)
				{
					// The incoming value is recorded; the finally block of Import applies it once
					// the import ends.
					_afterImportDestination = value;
					return;
				}
				// Outside an import the value is stored and pushed into Destination at once.
				_selectedDestination = value;
				ValidateDestination();
			}
		}

		/// <summary>
		/// Validates the destination.
		/// </summary>
		internal void ValidateDestination()
		{
			if (_selectedDestination != null)
			{
				// With MonoDeviceAndResource the destination is the configuration obtained from
				// the selected element through GetService, not the element itself.
				if (IeOptions.Instance.MonoDeviceAndResource)
				{
					
					Destination = (IAcfConfiguration)_selectedDestination.GetService(typeof(IAcfConfiguration));
				}
				else
				{
					Destination = _selectedDestination;
				}
			}
			else
			{
				Destination = null;
			}
			// Runs even when Destination was unchanged; in that case the Destination setter skips
			// its own ValidateAll, so this call makes every selection trigger validation.
			ValidateAll();
		}

		/// <summary>
		/// Return true when the import wizard item and destination are valid for import.
		/// </summary>
		public bool IsValid
		{
			get { return _isValid; }
			set
			{
				if (_isValid != value)
				{
					_isValid = value;
					RaisePropertyChanged("IsValid");

				}
			}
		}

		/// <summary>
		/// True to enable import/replace button
		/// </summary>
		/// <value><c>true</c> if this instance is enabled; otherwise, <c>false</c>.</value>
		public bool IsEnabled
		{
			get { return _isEnabled; }
			set
			{
				// The requested value is kept only when the debugger is in design mode and
				// restricted elements may be modified; otherwise false is stored. Example: value
				// true in design mode with the permission false stores false.
				bool enabled = DebuggerListener.Instance.DebugMode == AcfDBGMODE.DBGMODE_Design && this.OnlineChangeEditRestrictedModeDisable ? value : false;


				if (_isEnabled != enabled)
				{
					_isEnabled = enabled;
					RaisePropertyChanged("IsEnabled");
				}
			}
		}


		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private bool OnlineChangeEditRestrictedModeDisable
		{
			get
			{
				try
				{
					// If the feature matrix query throws, modification counts as allowed, so
					// enabling then depends only on debug mode and the requested value.
					return AcfFeatureMatrixUtility.CanModifyRestrictedElementsInOnlineChange;
				}
				catch (Exception)
				{
					return true;
				}

			}
		}


		/// <summary>
		/// True when brwose button is enabled.
		/// </summary>
		public bool IsBrowseEnabled
		{
			get { return _isBrowseEnabled; }
			set
			{
				if (_isBrowseEnabled != value)
				{
					_isBrowseEnabled = value;
					RaisePropertyChanged("IsBrowseEnabled");
				}
			}
		}

		/// <summary>
		/// Gets the root items.
		/// </summary>
		/// <value>The root items.</value>
		public ObservableCollection<ImportedItem> RootItems
		{
			get { return _rootItems; }
		}

		/// <summary>
		/// For each summary root, the element is found by full name in Source and added with its
		/// subtree; a POU root also gets each POU it depends on appended as a child. The root's
		/// OnlyVariables flag is copied from the summary.
		/// </summary>
		private void FillRootItems()
		{
			RootItems.Clear();
			if (Source != null && _summary != null)
			{
				foreach (var root in _summary.Roots)
				{
					var rootElement = Source.FindXElement(root.FullName);
					ImportedItem importedItem = AddChildElement(null, RootItems, rootElement);
					importedItem.OnlyVariables = root.OnlyVariables;
					var xPouFile = rootElement as XPouFile;
					if (xPouFile != null)
					{
						foreach (XPouFile pouFile in xPouFile.AllDependsOnPouFiles)
						{
							AddChildElement(importedItem, importedItem.Children, pouFile);
						}
					}
				}
				
			}
		}



		/// <summary>
		/// Validates every root item, then recomputes IsValid and IsEnabled from the resulting
		/// state.
		/// </summary>
		internal void ValidateAll()
		{
			foreach (var rootItem in RootItems)
			{
				rootItem.Validate();
			}
			CheckCanReplaceAll();
		}

		/// <summary>
		/// Selects all checkboxes in items tree.
		/// </summary>
		/// <param name="init">if set to <c>true</c> [init].</param>
		public void SelectAll(bool init)
		{
			// The init flag is passed through unchanged to each root's CheckRecursive.
			foreach (var rootItem in RootItems)
			{
				rootItem.CheckRecursive(init);
			}
		}

		/// <summary>
		/// Unselects all checkboxes in items tree.
		/// </summary>
		public void UnselectAll()
		{
			foreach (var rootItem in RootItems)
			{
				rootItem.UncheckRecursive();
			}
		}


		/// <summary>
		/// canImport becomes true if any item returned by GetItemsToImport has its check box
		/// enabled, so an empty list gives false. A failed configuration-target check or a newer
		/// source database version (checked silently) forces IsValid to false instead.
		/// </summary>
		internal void CheckCanReplaceAll()
		{

			bool canImport = false;
			var itemsToImport = GetItemsToImport(RootItems).ToList();
			foreach (var item in itemsToImport)
			{
				canImport |= item.IsCheckBoxEnabled;
			}
			
			string message;
			if (!ValidateConfigurationTarget(itemsToImport, out message))
			{
				IsValid = false;
			}
			else if (!CheckDbVersionCompatibility(false))
			{
				IsValid = false;
			}
			else
			{
				IsValid = canImport;
			}
			// IsEnabled's setter may still force false depending on debug mode and permissions.
			IsEnabled = IsValid;
			

		}

		/// <summary>
		/// Creates the item and adds it before its icon is set, then recurses by file kind: project
		/// to configurations, configuration to resources, resource to POUs. At most one of the
		/// three type checks matches a given element. The item is returned so callers can set
		/// OnlyVariables and add dependents.
		/// </summary>
		private ImportedItem AddChildElement(ImportedItem parent, ObservableCollection<ImportedItem> childs, IXFile rootElement)
		{
			var rootItem = new ImportedItem
								{
									Root = this,
									Parent = parent,
									Element = rootElement
								};
			childs.Add(rootItem);
			rootItem.ImageSource = GetBitmapSource(rootElement);

			var xprojectFile = rootElement as XProjectFile;
			if (xprojectFile != null)
			{
				foreach (XConfigurationFile child in xprojectFile.Configurations)
				{
					AddChildElement(rootItem, rootItem.Children, child);
				}
			}

			var xconfigurationFile = rootElement as XConfigurationFile;
			if (xconfigurationFile != null)
			{
				foreach (XResourceFile child in xconfigurationFile.Resources)
				{
					AddChildElement(rootItem, rootItem.Children, child);
				}
			}

			var xresourceFile = rootElement as XResourceFile;
			if (xresourceFile != null)
			{
				foreach (XPouFile child in xresourceFile.Pous)
				{
					AddChildElement(rootItem, rootItem.Children, child);
				}
			}
			return rootItem;
		}

		/// <summary>
		/// Closes this instance.
		/// </summary>
		internal void Close()
		{
			// Parent must be non-null here; Import checks Parent before calling.
			Parent.Close();
		}

		/// <summary>
		/// Imports this instance.
		/// </summary>
		/// <exception cref="System.InvalidOperationException"><paramref>
		///                                                       <name>Source</name>
		///                                                     </paramref>
		///   cannot be null.</exception>
		public void Import()
		{
			if (Source == null)
			{
				throw new InvalidOperationException("Source cannot be null.");
			}




			// Sorting by DependencyLevel deserializes lower levels first; OrderBy is stable, so
			// items on the same level keep tree order.
			var sequence = GetItemsToImport(RootItems)
				.OrderBy(i => i.DependencyLevel)
				.ToList();


			string message;
			// The same target check as CheckCanReplaceAll, but here a failure shows a message box
			// and aborts before anything is changed.
			if (!ValidateConfigurationTarget(sequence, out message))
			{
				ShowAcfMessageBox(message, MessageBoxImage.Error);
				return;
			}

			// Windows API call that stops the window from being replaced by a not-responding ghost
			// while the long import runs on the UI thread.
			NativeMethods.DisableProcessWindowsGhosting();
			try
			{

				VsOutput.PrintToOutputWindow(ImportExport.ImportSessionStart,true, ImportExport.OutputWindowPaneName);
                var stopWatch = new Stopwatch();
                stopWatch.Start();

				WaitCursorHelper.Show();
				// Set before the loop so destination changes made by event handlers during
				// deserialization cannot retarget remaining items.
				_isImporting = true; // lock Destination
				AdviseImportExportSessionChange(AcfImportExportStatus.ImportLaunched);
				Source.SaveHierarchy();
				bool importSuccess = true;
				foreach (var item in sequence)
				{
					// Both permissions are set per item, before deserializing it, because they
					// depend on the item's type and replace flag.
					AdjustPermissionForOnlineChangeRestrictedItem(item);
					AdjustPermissionDisplayOnWarningForItem(item);
					// Must be set before Deserialize, because the filter callbacks read it during
					// deserialization.
					_currentItem = item;
					var options = new AcfCorePortArguments
					{
						
						FilePath = GetItemFilePath(item)
						
					};
					
					// A failed version check marks the session unsuccessful but the loop continues
					// with the remaining items; the success line with elapsed time is then not
					// printed, only the end line.
					if (ValidateVersion(options))
					{
						IAcfCorePort corePort = FindOrCreateCorePort(item);
						options.ProjectFilePath = Source.FilePath;
						options.Recursive = true;
						
						// Variables-only items are appended rather than replaced, keep only
						// variable content for their destination, and skip the password prompt.
						if (item.OnlyVariables)
						{
							options.ContentFilterCallback = ContentFilterCallbackForVariablesOnly;
							options.IsAppend = true;
							options.SuspendPasswordForVariablesOnly = true;
						}
						else
						{
							options.ContentFilterCallback = ContentFilterCallback;
						}
						
						options.IsIncludingAnnex = true;
						options.PreserveIdentity = true;
						corePort.Deserialize(options);
					}
					else
					{
						importSuccess = false;
					}

				}
                
				stopWatch.Stop();
                if (importSuccess)
                {
                    VsOutput.PrintToOutputWindow(string.Format(ImportExport.ImportSessionSuccess, stopWatch.Elapsed), true, ImportExport.OutputWindowPaneName);
                }
				VsOutput.PrintToOutputWindow(ImportExport.ImportSessionEnd, true, ImportExport.OutputWindowPaneName);

				// Automatic closing happens only for a floating parent with the AutomaticClosing
				// option on, and only after all items were processed without an exception.
				if (Parent != null && Parent.IsFloating && IeOptions.Instance.AutomaticClosing)
				{
					Close();
				}

			}
			finally
			{
				// Restores both permissions to ReadWrite and the status to Idle even if an item
				// throws. _isImporting is cleared before applying the deferred destination so that
				// assignment is not deferred again.
				ControlRemoveOnlineChangeRestrictedFeature(true);
				ChangeDisplayWarningOnResetFeaturePermission(true);
				AdviseImportExportSessionChange(AcfImportExportStatus.Idle);
				_isImporting = false;
				// if selected destination changes during import, then it should be applied after import
				if (_afterImportDestination != null)
				{
					SelectedDestination = _afterImportDestination;
				}
				_afterImportDestination = null;
			}


		}



		/// <summary>
		/// Loads the item file, so a missing or malformed file throws. The version check runs only
		/// when options.ValidateVersion is true; otherwise the method returns true.
		/// </summary>
		private bool ValidateVersion(AcfCorePortArguments options)
		{
			var doc = XDocument.Load(options.FilePath);
			var xItem = new XVersionBasicElement {Element = doc.Root};
			if (options.ValidateVersion && !XVersionValidator.ValidateVersion(xItem, xItem.FileVersion, xItem.Name))
			{
				
				return false;
			}
			return true;
		}

		/// <summary>
		/// Applies only when exactly one item is selected and the option is on. A single item whose
		/// parent is a configuration is lifted to that configuration item; for example a lone
		/// resource checks its device. It then runs only for a replace with an Isa5Configuration
		/// destination found directly or among the selected element's thread elements.
		/// </summary>
		private bool ValidateConfigurationTarget(List<ImportedItem> items, out string message)
		{
			message = string.Empty;
			if (items.Count == 1 && IeOptions.Instance.ValidateConfigurationTarget)
			{
				ImportedItem importedItem = items.First();
				var configFile = importedItem.Element as XConfigurationFile;

				if (configFile == null && importedItem.Parent != null && importedItem.Parent.Element is XConfigurationFile)
				{
					importedItem = importedItem.Parent;
					configFile = importedItem.Element as XConfigurationFile;
				}

				var destRoot = SelectedDestination as Isa5Configuration;
				if (destRoot == null && SelectedDestination != null)
				{
					destRoot = SelectedDestination.GetThreadElements<Isa5Configuration>().FirstOrDefault(); // in case of selected device as destination
				}

				if (configFile != null && destRoot != null && importedItem.IsReplace)
				{
					var validator = destRoot.GetService(typeof(IIsa5XmlImportValidator)) as IIsa5XmlImportValidator;
					if (validator != null)
					{
						var results = validator.Validate(XFileExtension.GetTargetXmlElement(Source), destRoot);
                        // The local is true when at least one result is invalid, so the method
                        // returns false in that case; null results pass.
                        bool isValid = results != null && results.Any(result => !result.IsValid);
						return !isValid;
					}
				}

			}
			return true;
		}

		/// <summary>
		/// Fails only when both versions are known and the source is newer. Example: source 3.2
		/// against destination 3.1 gives CompareTo greater than zero, so false and, if requested,
		/// an error box. Equal or older versions, or a missing side, return true.
		/// </summary>
		private bool CheckDbVersionCompatibility(bool displayErrorMessage)
		{
			Version destDbVersion = null;
			Version sourceDbVersion = null;

			if (SelectedDestination != null)
			{
				var destRoot = SelectedDestination.GetThreadElements<IIsa5Library>().FirstOrDefault();
				if (destRoot != null)
				{
					destDbVersion = new Version(destRoot.DBVersion);
				}
			}

			if (Source != null && Source.Project != null)
			{
				sourceDbVersion = new Version(Source.Project.DbVersion);
			}
			if (destDbVersion != null && sourceDbVersion != null)
			{
				if (sourceDbVersion.CompareTo(destDbVersion) > 0)
				{
					if (displayErrorMessage)
					{
						ShowAcfMessageBox(ImportExport.MessageWarningMoreRecentVersion, MessageBoxImage.Error);
					}
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// True means skip. For the current item's destination only FILTER_VARIABLE content is kept
		/// and everything else is skipped; content for any other sender is never skipped.
		/// </summary>
		private bool ContentFilterCallbackForVariablesOnly(object sender, string flag)
		{
			if (sender == _currentItem.Destination)
			{
				if (flag == AcfCorePortArguments.FILTER_VARIABLE)
				{
					// apend variable
					return false;
				}
				// skip
				return true;
			}
			//do not skip
			return false;
		}

		/// <summary>
		/// FILTER_TARGET returns true unless the Import Target Mismatch permission is allowed, and
		/// FILTER_CLEAN_DATA_TYPES returns true only for a configuration item. Any exception, such
		/// as _currentItem being null when SetSource's options are used, yields false.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private bool ContentFilterCallback(object sender, string flag)
		{
			try
			{
				if (flag == AcfCorePortArguments.FILTER_TARGET)
				{
					IAcfFeaturePermission featurePermission = AcfFeatureMatrixUtility.GetFeaturePermission(AcfFeatureMatrixUtility.GlobalFeatureMatrix, Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, "Import Target Mismatch",
						AcfFeaturePermissionAccess.ReadOnly);
					return !featurePermission.IsAllowed();
				}

				if (flag == AcfCorePortArguments.FILTER_CLEAN_DATA_TYPES)
				{
					return _currentItem.Element is XConfigurationFile;
				}
			}
			catch (Exception)
			{ }
			return false;
		}

		/// <summary>
		/// Maps destination type plus element type to the port that receives the XML.
		/// Variables-only items and projects into a library reuse the destination. Configurations,
		/// resources and POUs are matched by name ignoring case and created when absent; any other
		/// combination throws ArgumentOutOfRangeException, which leaves Import through its finally
		/// block.
		/// </summary>
		private IAcfCorePort FindOrCreateCorePort(ImportedItem item)
		{
			if (item.OnlyVariables)
			{
				// when exporting only variables all selected IAcfCorePorts already exist
				return (IAcfCorePort)item.Destination;
			}
			if (item.Destination is Isa5Library && item.Element is XProjectFile)
			{
				return (IAcfCorePort) item.Destination;
			}

			if (item.Destination is Isa5Library && item.Element is XConfigurationFile)
			{
				var library = (Isa5Library)item.Destination;
				// Example: an existing configuration named Dev1 matches an item named dev1.
				var config = library.Configurations.FirstOrDefault(c => c.Name.Equals(item.Name, StringComparison.InvariantCultureIgnoreCase));
				
				// With MonoDeviceAndResource an unmatched name falls back to the first
				// configuration; First throws if the library has none.
				if (config == null && IeOptions.Instance.MonoDeviceAndResource)
				{
					config = library.Configurations.First();
				}

				if (config != null)
				{
					// With DeviceAsProject the configuration's root is the port, matching
					// GetItemFilePath, which then supplies the whole project file.
					if (IeOptions.Instance.DeviceAsProject)
					{
						return (IAcfCorePort)config.Root;
					}
					return (IAcfCorePort) config;
				}
				var newConfig = library.CreateConfiguration();
				newConfig.Name = item.Name;
				library.Configurations.Add(newConfig);
				return (IAcfCorePort)newConfig;
				
			}

			if (item.Destination is IAcfConfiguration && item.Element is XResourceFile)
			{
				var config = (IAcfConfiguration) item.Destination;
				var resource = config.Resources.FirstOrDefault(c => c.Name.Equals(item.Name, StringComparison.InvariantCultureIgnoreCase));
				if (resource != null)
				{
					return (IAcfCorePort)resource;
				}
				var newResource = config.CreateResource();
				newResource.Name = item.Name;
				config.Resources.Add(newResource);
				return (IAcfCorePort)newResource;
			}

			if (item.Destination is IAcfResource && item.Element is XPouFile)
			{
				// Checked as IAcfResource but cast to Isa5Resource, which its Pous collection and
				// CreateAndAddPou require.
				var resourceDest = (Isa5Resource) item.Destination;
				var pou = resourceDest.Pous.FirstOrDefault(c => c.Name.Equals(item.Name, StringComparison.InvariantCultureIgnoreCase));
				if (pou != null)
				{
					return (IAcfCorePort)pou;
				}
				var sourcePou = (XPouFile) item.Element;
				return (IAcfCorePort)sourcePou.PouRef.CreateAndAddPou(resourceDest);
			}
			throw new ArgumentOutOfRangeException("item");
		}

		private string GetItemFilePath(ImportedItem item)
		{
			// A configuration imported into a library under DeviceAsProject reads the whole
			// project file rather than the configuration's own file.
			if (item.Destination is IAcfLibrary && item.Element is XConfigurationFile)
			{
				// in case of library as destination device as project, than the whole project should be loaded
				if (IeOptions.Instance.DeviceAsProject)
				{
					
					return Source.FilePath;
				}
			}
			return item.Element.FilePath;
		}

		/// <summary>
		/// Gets the items to import.
		/// </summary>
		public IEnumerable<ImportedItem> GetItemsToImport(IEnumerable<ImportedItem> items)
		{
			foreach (var item in items)
			{
				if (item.Element is XProjectFile && item.IsCheckBoxEnabled && item.IsImporting)
				{
					// special case with single project
					yield return item;
				}
				else if (!item.IsImporting && (item.Element is XConfigurationFile || item.Element is XResourceFile) && IeOptions.Instance.MonoDeviceAndResource)
				{
					// when devices or resource not to be imported and device as project or resource as project appears, than the content of project be stored
					foreach (ImportedItem childItem in GetItemsToImport(item.Children))
					{
                        yield return childItem;
					}
				}				
				else if (!(item.Element is XProjectFile) && item.IsCheckBoxEnabled)
				{
					if (item.IsImporting)
					{
						yield return item;
					}

					// has program variables or program
					var xPouFile = item.Element as XPouFile;
					if (xPouFile != null && xPouFile.ResourceFile != null)
					{
						foreach (var dependent in item.Children)
						{
							if (dependent.IsImporting)
							{
								yield return dependent;
							}
						}
					}
				}
				else
				{
					foreach (ImportedItem childItem in GetItemsToImport(item.Children))
						yield return childItem;
				}
			}


		}

		/// <summary>
		/// With no parent the status change is silently dropped.
		/// </summary>
		private void AdviseImportExportSessionChange(AcfImportExportStatus status)
		{
			if (Parent != null)
			{
				Parent.ImportExportStatus = status;
			}
		}

		/// <summary>
		/// Only a configuration replaced under DeviceAsProject gets NoAccess; every other item
		/// resets the permission to ReadWrite.
		/// </summary>
		private static void AdjustPermissionForOnlineChangeRestrictedItem(ImportedItem item)
		{
			if (item.Element is XConfigurationFile && IeOptions.Instance.DeviceAsProject)
			{
				ControlRemoveOnlineChangeRestrictedFeature(!item.IsReplace);
				return;
			}
			ControlRemoveOnlineChangeRestrictedFeature(true);
		}

		private static void ControlRemoveOnlineChangeRestrictedFeature(bool enable)
		{
			RemoveOnlineChangeRestrictedFeaturePermission.FeaturePermissionAccess = enable ? AcfFeaturePermissionAccess.ReadWrite : AcfFeaturePermissionAccess.NoAccess;
		}



		/// <summary>
		/// Created once per process from the local feature matrix keyed by LocalFmGuid and reused
		/// by every instance afterwards.
		/// </summary>
		private static IAcfFeaturePermission RemoveOnlineChangeRestrictedFeaturePermission
		{
			get
			{

				if (_removeOnlineChangeRestrictedFeaturePermission == null)
				{
					IAcfGlobalFeatureMatrix globalFm = AcfFeatureMatrixUtility.GlobalFeatureMatrix;
					IAcfLocalFeatureMatrix localFm = globalFm.GetLocalFeatureMatrix(globalFm.New(LocalFmGuid));
					IAcfId featureId = localFm.New(Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, "Remove OnlineChangeRestricted During Import");
					_removeOnlineChangeRestrictedFeaturePermission = localFm.New(featureId);
				}
				return _removeOnlineChangeRestrictedFeaturePermission;
			}
		}



		/// <summary>
		/// Replacing a project, configuration or resource sets the reset-warning permission to
		/// NoAccess; all other items set it to ReadWrite.
		/// </summary>
		private static void AdjustPermissionDisplayOnWarningForItem(ImportedItem item)
		{
			if (item.Element is XProjectFile || item.Element is XConfigurationFile || item.Element is XResourceFile)
			{
				if (item.IsReplace)
				{
					ChangeDisplayWarningOnResetFeaturePermission(false);
					return;
				}
			}
			ChangeDisplayWarningOnResetFeaturePermission(true);
		}



		private static void ChangeDisplayWarningOnResetFeaturePermission(bool enable)
		{
			DisplayWarningOnResetPermission.FeaturePermissionAccess = enable ? AcfFeaturePermissionAccess.ReadWrite : AcfFeaturePermissionAccess.NoAccess;
		}



		/// <summary>
		/// Lazily created once per process, like RemoveOnlineChangeRestrictedFeaturePermission,
		/// from the same local feature matrix.
		/// </summary>
		private static IAcfFeaturePermission DisplayWarningOnResetPermission
		{
			get
			{

				if (_displayWarningOnResetFeaturePermission == null)
				{
					IAcfGlobalFeatureMatrix globalFm = AcfFeatureMatrixUtility.GlobalFeatureMatrix;
					IAcfLocalFeatureMatrix localFm = globalFm.GetLocalFeatureMatrix(globalFm.New(LocalFmGuid));
					IAcfId featureId = localFm.New(Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, "Warning On Reset InitialValue");
					_displayWarningOnResetFeaturePermission = localFm.New(featureId);
				}
				return _displayWarningOnResetFeaturePermission;
			}
		}

		/// <summary>
		/// When the message box service is unavailable this throws InvalidOperationException with
		/// the caller's exception as inner exception, so the catch handlers in SetSource can
		/// themselves throw.
		/// </summary>
		private static void ShowAcfMessageBox(string message, MessageBoxImage image, Exception e = null)
		{
			var messageBox = AcfShell.Shell.GetService(typeof(SAcfMessageBox)) as IAcfMessageBox;
			if (messageBox != null)
			{
				messageBox.Show(message, ImportExport.ToolWindowCaption, MessageBoxButton.OK, image);
				return;
			}
			throw new InvalidOperationException("Cannot obtain SAcfMessageBox service", e);
		}

		/// <summary>
		/// Releases the resources used by this instance.
		/// </summary>
		/// <param name="disposing">Signals if function called from Dispose function</param>
		protected virtual void Dispose(Boolean disposing)
		{
			UnRegisterFeaturePermissionAccessChanged();
		}

		/// <summary>
		/// Releases the resources used by this instance.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			// After explicit disposal the finalizer is skipped, so the handler is removed only
			// once.
			GC.SuppressFinalize(this);
		}
	}
}
