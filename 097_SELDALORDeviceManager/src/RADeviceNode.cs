namespace SELDALOR.DeviceManager
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Runtime.Serialization;
	using System.Windows.Controls;
	using System.Windows.Media.Imaging;
	using System.Xml;
	using System.Xml.Serialization;
	using ZalveLia.Acf;
	using ZalveLia.Acf.Control;
	using ZalveLia.Acf.Control.Iec61131;
	using ZalveLia.Acf.Control.Network;
	using ZalveLia.Acf.Core.Authoring;
	using ZalveLia.Acf.Core.DistributedComponents;
	using LORLEVEX.Model.Core;
	using LORLEVEX.Model.Core.Iuxml;
	using LORLEVEX.Utilities;
	using LORLEVEX.Utilities.WPF;

	/// <summary>
	/// This class represents a device in the CCW project tree. It is derived from
	/// the AcfTreeNode class.
	/// </summary>
	[Serializable]
	public class RADeviceNode : AcfTreeNode, IAcfDeviceNode, IAcfSymbolicElement, IAcfElement, IAcfVerifiablePart, IAcfPart, IAcfCommentedPart, IAcfNotifyChange, INotifyPropertyChanging, INotifyPropertyChanged, IAcfViewpointProvider, IAcfNamedPart, IAcfDeviceInfo, IAcfConfiguration, IAcfScope, IAcfServiceProviderElement, IServiceProvider, IAcfVariableCollectionProvider, IAcfCollectionProvider, IAcfPartFactory, IAcfFactory, IAcfResourceCollectionProvider, ISerializable
	{
		/// <summary>
		/// Set only by PostInitialize; until then every member that dereferences it without a check
		/// throws.
		/// </summary>
		private IAcfElement m_localElement = null;
		/// <summary>
		/// Becomes true only after a successful pass through OnDocumentSaved, and Status uses it to
		/// tell new devices from saved ones.
		/// </summary>
		private bool m_deviceSaved = false;

		/// <summary>
		/// All device data lives in the selection tag, so every member that reads this throws if
		/// the tag is not an RADeviceNodeInfo.
		/// </summary>
		public RADeviceNodeInfo DeviceNodeInfo
		{
			get
			{
				return Selection.Tag as RADeviceNodeInfo;
			}
		}

		public RADeviceNode()
		{
			m_localElement = null;
		}

		/// <summary>
		/// Serialization constructor; no state is restored, matching the empty GetObjectData.
		/// </summary>
		protected RADeviceNode(SerializationInfo info, StreamingContext context)
		{
			m_localElement = null;
		}

		#region IAcfDeviceNode Members

		/// <summary>
		/// The node itself serves as its device info, and the setter ignores assignments.
		/// </summary>
		public IAcfDeviceInfo Info
		{
			get
			{
				return this;			
			}

			set
			{
			}
		}

		/// <summary>
		/// The parent's edit label joined to the device name with a dot, e.g. "Project1" and
		/// "Drive1" give "Project1.Drive1".
		/// </summary>
		public string FullName
		{
			get
			{
				string returnValue = base.Parent.GetEditLabel() + "." + this.Name;
				return returnValue;
			}
		}

		#endregion

		#region IAcfDeviceInfo Members

		/// <summary>
		/// Setter does nothing; renaming goes through SetEditLabel instead.
		/// </summary>
		public string Name
		{
			get
			{
				return DeviceNodeInfo.Name;
			}

			set
			{
			}
		}

		/// <summary>
		/// Returns the name, so description and name are always equal.
		/// </summary>
		public string Description
		{
			get { return DeviceNodeInfo.Name; }
		}

		#endregion

		#region IAcfElement Members

		/// <summary>
		/// Gets the document to which the current element is associated.
		/// </summary>
		/// <value>The document.</value>
		public IAcfDocument Document
		{
			get { return m_localElement.Document; }
		}

		/// <summary>
		/// Gets the identifier of the element.
		/// </summary>
		/// <value>The id of the element.</value>
		public ZalveLia.Acf.IAcfId Id
		{
			get { return m_localElement.Id; }
		}

		/// <summary>
		/// Gets or sets the parent of the current element.
		/// </summary>
		/// <remarks>
		/// The parent should be set to null to remove the element from the tree.
		/// </remarks>
		public ZalveLia.Acf.IAcfElement Parent
		{
			get { return m_localElement.Parent; }
			// Assignments before PostInitialize are dropped silently instead of throwing.
			set
			{
				if (m_localElement != null)
				{
					m_localElement.Parent = value;
				}
			}
		}

		/// <summary>
		/// Gets the symbolic element that will be used as the base from which to locate symbolic elements
		/// referenced by the current element.
		/// </summary>
		/// <value>The parent symbolic element.</value>
		public ZalveLia.Acf.IAcfSymbolicElement ParentSymbolicElement
		{
			get { return m_localElement.ParentSymbolicElement; }
		}

		/// <summary>
		/// Gets the top level element in the document tree.
		/// </summary>
		/// <value>The document root.</value>
		public ZalveLia.Acf.IAcfElement Root
		{
			get { return m_localElement.Root; }
		}

		/// <summary>
		/// Gets or sets the variable that contains all the scope variables from
		/// the scope map.
		/// </summary>
		/// <value>The scope variables.</value>
		[Obsolete("ScopeVariables has been replaced by CreateSymbolicElementTable.")]
		public IEnumerable<ZalveLia.Acf.Control.IAcfVariable> ScopeVariables
		{
			get { return null; }
		}

		/// <summary>
		/// Gets the status of this element.
		/// </summary>
		/// <value>The status.</value>
		public AcfElementStatus Status
		{
			// Four states from dirty and saved flags: dirty and never saved gives Modified and New,
			// dirty and saved gives Modified, clean and never saved gives New, clean and saved gives
			// None. A null root node counts as clean.
			get
			{
				if (DeviceNodeInfo.RootNode.IsNotNull() && DeviceNodeInfo.RootNode.IsDirty)
				{
					// Contents are unsaved
					if (!m_deviceSaved)
					{
						// Device is new, no file saved
						return AcfElementStatus.Modified | AcfElementStatus.New;
					}
					else
					{
						// Device is previously saved file
						return AcfElementStatus.Modified;
					}
				}
				else
				{
					// Contents are saved
					if (!m_deviceSaved)
					{
						// Device is new, no file saved
						return AcfElementStatus.New;
					}
					else
					{
						// Device is previously saved file
						return AcfElementStatus.None;
					}
				}
			}
		}

		/// <summary>
		/// Creates a symbolic element table rooted at the current element.
		/// </summary>
		/// <returns>Symbolic element table.</returns>
		public ZalveLia.Acf.IAcfSymbolicElementTable CreateSymbolicElementTable()
		{
			return new AcfSymbolicElementTable(this.Selection.Element);
		}

		/// <summary>
		/// Gets an enumeration of the collections available in this element.
		/// </summary>
		/// <returns>A collection of <see cref="IAcfCollection" />.</returns>
		public IEnumerable<ZalveLia.Acf.IAcfCollection> GetCollections()
		{
			return m_localElement.GetCollections();
		}

		/// <summary>
		/// Gets the collections items.
		/// </summary>
		/// <typeparam name="T">The type of collection.</typeparam>
		/// <returns>
		/// Elements in the collections.
		/// </returns>
		public IEnumerable<T> GetCollectionsItems<T>() where T : ZalveLia.Acf.IAcfElement
		{
			// Unlike the neighbouring members this one returns null before PostInitialize instead
			// of throwing.
			if (m_localElement != null)
			{
				return m_localElement.GetCollectionsItems<T>();
			}

			return null;
		}

		/// <summary>
		/// Gets the thread elements.
		/// </summary>
		/// <typeparam name="T">The type of collection.</typeparam>
		/// <returns>Elements in the collections.</returns>
		public IEnumerable<T> GetThreadElements<T>() where T : ZalveLia.Acf.IAcfElement
		{
			return m_localElement.GetThreadElements<T>();
		}

		#endregion

		#region IAcfCommentedPart Members

		/// <summary>
		/// Gets or sets a comment attached to this element.
		/// </summary>
		/// <value>The comment.</value>
		public string Comment
		{
			get { return ((IAcfCommentedPart)m_localElement).Comment; }
			set { ((IAcfCommentedPart)m_localElement).Comment = value; }
		}

		#endregion

		#region IAcfVerifiablePart Members

		/// <summary>
		/// Gets an interface to perform element verification.
		/// </summary>
		/// <value>The validator.</value>
		public IAcfValidator Validator
		{
			get { return ((IAcfVerifiablePart)m_localElement).Validator; }
		}

		#endregion

		#region IAcfViewpointProvider Members

		/// <summary>
		/// Get the Acf viewpoint specified.
		/// </summary>
		/// <param name="viewpoint">Acf viewpoint requested.</param>
		/// <returns>Acf viewpoint of the element.</returns>
		public object GetViewpoint(Guid viewpoint)
		{
			return ((IAcfViewpointProvider)m_localElement).GetViewpoint(viewpoint);
		}

		/// <summary>
		/// Determines whether the specified Acf viewpoint is supported.
		/// </summary>
		/// <param name="viewpoint">Acf viewpoint guid to check for support.</param>
		/// <returns>
		/// True if the viewpoint is supported, false otherwise.
		/// </returns>
		public bool HasViewpoint(Guid viewpoint)
		{
			return ((IAcfViewpointProvider)m_localElement).HasViewpoint(viewpoint);
		}

		#endregion

		#region IAcfValidationProvider Members

		/// <summary>
		/// Notify of list changed.
		/// </summary>
		public event ListChangedEventHandler ListChanged;

		#endregion

		#region IAcfPartFactory Members

		/// <summary>
		/// Only the owner is kept; the change handlers passed in are not attached.
		/// </summary>
		public void PostInitialize(IAcfElement owner, PropertyChangingEventHandler onPropertyChanging, PropertyChangedEventHandler onPropertyChanged, ListChangedEventHandler onListChanged)
		{
			m_localElement = owner;
		}

		#endregion

		#region IAcfNotifyChange Members

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion	

		#region IAcfDeviceInfo Members

		/// <summary>
		/// Zero stands for standard alignment; the setter ignores assignments.
		/// </summary>
		public int Alignment
		{
			get { return 0; }		// Standard
			set { }
		}

		public System.Windows.Media.Imaging.BitmapSource Image
		{
			get
			{
				return null;			// no need for a custom icon if we are displaying a WPF View
			}
		}

		public bool IsBigEndian
		{
			get
			{
				return false;
			}

			set
			{
			}
		}

		/// <summary>
		/// Gets the variables.
		/// </summary>
		/// <value>The variables.</value>
		public IAcfCollection<IAcfVariable> Variables
		{
			// Each get returns a new empty collection, so items added to it are not kept.
			get
			{
				return new AcfCollection<IAcfVariable>();
			}
		}

		/// <summary>
		/// A drive has no variable groups: an empty collection.
		/// </summary>
		public IAcfCollection<IAcfGroup> Groups
		{
			get
			{
				return new AcfCollection<IAcfGroup>();
			}
		}

		/// <summary>
		/// A drive holds no controller resources to initialize.
		/// </summary>
		public bool IsResourcesInitialized()
		{
			return false;
		}

		/// <summary>
		/// Creates the access path.
		/// </summary>
		/// <returns>AcfAccessPath.</returns>
		public IAcfAccessPath CreateAccessPath()
		{
			return null;
		}

		/// <summary>
		/// Creates the variable.
		/// </summary>
		/// <returns>AcfVariable.</returns>
		public IAcfVariable CreateVariable()
		{
			return null;
		}
		#endregion

		#region IAcfResourceCollectionProvider Members

		/// <summary>
		/// Gets the resource collection.
		/// </summary>
		/// <value>The resource collection.</value>
		public IAcfCollection<IAcfResource> Resources
		{
			get
			{
				// Each get returns a new empty collection, so items added to it are not kept.
				return new AcfCollection<IAcfResource>();
			}
		}

		/// <summary>
		/// Creates the resource.
		/// </summary>
		/// <returns>AcfResource.</returns>
		public IAcfResource CreateResource()
		{
			return null;
		}

		#endregion

		#region IAcfPartFactory Members

		/// <summary>
		/// Returns null for every type, consistent with IsAllowCreatePart returning false.
		/// </summary>
		public IAcfPart CreatePart(System.Type objectType)
		{
			return null;
		}

		public bool IsAllowCreatePart(System.Type objectType)
		{
			return false;
		}

		#endregion

		#region AcfTreeNodeClass

		// Called when the serializer is serializing the object
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
		}

		public override string Caption
		{
			// Caption and edit label both come from the device info, so renaming changes what the
			// tree shows.
			get { return DeviceNodeInfo.Caption; }
		}

		/// <summary>
		/// Gets the unique id.
		/// This is used when constructing the file to save the data into.
		/// </summary>
		/// <value>The unique id.</value>
		public override string UniqueId
		{
			get { return DeviceNodeInfo.UniqueID; }
		}

		/// <summary>
		/// Gets the edit label for this node.
		/// </summary>
		/// <returns>The edit label.</returns>
		public override string GetEditLabel()
		{
			return DeviceNodeInfo.Name;
		}

		/// <summary>
		/// Sets the edit label.
		/// </summary>
		/// <param name="label">The label.</param>
		public override void SetEditLabel(string label)
		{
			// this is the  opposite of GetCaption, in that it sets back to the node from the display
			DeviceNodeInfo.Name = label;

		}

		public override int ImageIndex
		{
			get { return GetImageIndex(DeviceNodeInfo.ImageGuid); }
		}

		/// <summary>
		/// Temporary devices cannot be copied; cutting is refused for every device below.
		/// </summary>
		protected override bool CopyQuery()
		{
			var node = DeviceNodeInfo;
			// Do not allow copying of Temporary devices.
			return !node.IsTemporaryDevice;
		}

		protected override bool CutQuery()
		{
			return false;	// This is controlled under devices folder
		}

		/// <summary>
		/// CCW invokes this method when copying is accepted for the object under concern
		/// </summary>
		/// <param name="session">An object that holds all the Export Session properties</param>
		protected override void CopyInvoke(IAcfExportSession session)
		{
			// Only a device data envelope is filled; any other envelope type leaves the session
			// unchanged.
			if (session.Envelope.GetType() != typeof(RADeviceDataBox))
			{
				return;
			}
			RADeviceNodeInfo node = DeviceNodeInfo;
			if (node.RootNode == null)
			{
				return;
			}
			// The application name is aligned with the current node name before export, so the
			// copied data carries the name shown in the tree.
			node.RootNode.ApplicationName = node.Name;
			byte[] nodeData;
			using (var ms = new MemoryStream())
			{
				IuuxExport iuuxEngine = new IuuxExport();
				// The stream is converted to an array inside the using block, because the stream
				// is disposed when the block ends.
				iuuxEngine.SaveToMemStream(ms, node.RootNode, "ArbitraryString");
				nodeData = ms.ToArray();
			}
			var iData = session.Envelope as RADeviceDataBox;
			iData.IDFNodeData = nodeData;
		}

		#endregion

		#region RANodeClass

		public override object GetPropertyObject()
		{
			return null;
		}

		public override void PostInit()
		{
			// Do this first, it sets up the Selection.CamProject property
			base.PostInit();

			// The base call above must run first. The handlers below are removed again in Delete,
			// and a second PostInit would attach them twice.
			DeviceNodeInfo.PropertyChanged += new PropertyChangedEventHandler(DeviceNodeInfo_PropertyChanged);
			var doc = Selection.Library as IAcfDocument;
			doc.DocumentSaving += OnDocumentSaving;
			doc.DocumentSaved += OnDocumentSaved;
		}

		// handle changes in device name
		private void DeviceNodeInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				// A rename marks the contents dirty so the next save writes the file under the new
				// name.
				case "Name":        // handle changes to node name
					if (DeviceNodeInfo.RootNode.IsNotNull())
					{
						if (!DeviceNodeInfo.RootNode.IsDirty)
						{
							DeviceNodeInfo.RootNode.IsDirty = true;
						}
					}
					break;
				case "Dirty":
					(Selection.Library as IdfCamLibrary).UpdateDirtyState();
					break;
				case "State":
					// Guarded because state changes can arrive when the selection or library is
					// absent.
					if (Selection.IsNotNull() && Selection.Library.IsNotNull())
					{
						(Selection.Library as IdfCamLibrary).UpdateDirtyState();
					}
					break;
				default:
					break;
			}
			// Every change, including unhandled names, refreshes the node and is forwarded to this
			// node's listeners.
			this.Refresh();
			NotifyPropertyChanged(e.PropertyName);
		}

		public void NotifyPropertyChanged(string propertyID)
		{
			var handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyID));
			}
		}

		public override bool CanDeleteItem()
		{
			return true;
		}

		/// <summary>
		/// Order matters: the device is removed from the container before the count check at the
		/// end, and the save handlers are detached so a later save does not write a deleted device.
		/// </summary>
		public override void Delete()
		{
			ProjectOwnedRADeviceNodes container = RADeviceNodeType.GetProjectOwnedRADeviceNodes(this);
			RADeviceNodeInfo deviceNodeInfo = this.DeviceNodeInfo;
			if (container != null && deviceNodeInfo != null)
			{
				// Remove from container
				container.RemoveDevice(deviceNodeInfo);
				IdfCamLibrary iCamLib = Selection.Library as IdfCamLibrary;
				iCamLib.UpdateDirtyState();

				// Manage handlers
				var doc = Selection.Library as IAcfDocument;
				doc.DocumentSaved -= OnDocumentSaved;
				doc.DocumentSaving -= OnDocumentSaving;

				// Close tool window
				IAcfTreeNode acfNode = this;
				RADeviceNodeType nodeType = acfNode.NodeType as RADeviceNodeType;
				nodeType.CloseDeviceToolWindow(this);

				// Delete existing file(s)
				if (deviceNodeInfo.LastSavedFileName != string.Empty)
				{
					// xml (.iuux)
					string xmlFilename = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(deviceNodeInfo.LastSavedFileName), System.IO.Path.GetFileNameWithoutExtension(deviceNodeInfo.LastSavedFileName) + ".iuux");
					FileInfo fi = new FileInfo(xmlFilename);
					if (fi.Exists)
					{
						fi.Delete();
					}
					xmlFilename = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(deviceNodeInfo.LastSavedFileName), System.IO.Path.GetFileNameWithoutExtension(deviceNodeInfo.LastSavedFileName) + ".iuux");
					fi = new FileInfo(xmlFilename);
					if (fi.Exists)
					{
						fi.Delete();
					}

					// Remove entry in device manifest
					FileInfo manifestFileInfo = iCamLib.FileInfo;
					if (manifestFileInfo.Exists)
					{
						iCamLib.RemoveDeviceFromManifest(manifestFileInfo, System.IO.Path.GetFileName(deviceNodeInfo.LastSavedFileName));
					}
				}
				DeviceNodeInfo.DisposeNodes();

				// Delete project if this node is the last in the project
				if (container.RADeviceNodes.Count == 0)
				{
					iCamLib.RemoveProject();
				}
			}
		}

		public override void Select()
		{
			base.Select();
		}

		/// <summary>
		/// Runs before the save and fixes the target directory, which OnDocumentSaved then uses to
		/// build the file name.
		/// </summary>
		private void OnDocumentSaving(object sender, AcfDocumentSavingEventArgs e)
		{
			if (Selection == null)
				return;
			IdfCamLibrary iCamLib = Selection.CamProject as IdfCamLibrary;
			DeviceNodeInfo.Saving = true;
			FileInfo fileInfo = iCamLib.FileInfo;
			DirectoryInfo dirInfo = fileInfo.Directory;
			if (dirInfo == null)
			{
				var result = new Result("Directory to save the file in is null.", SELDALOR.DeviceManager.Resources.FileListDirectoryNull, 890);
				Logger.Instance.Error(result, 891);
				var errorMessage = new ErrorMessage(result);
				BasicMessageHelper.ShowMessageBox(errorMessage);
				// Abort the save
				return;
			}
			// Update info so we know where it lives
			if (DeviceNodeInfo.RootNode.IsNotNull())
			{
				// The trailing separator is added because a bare directory name is passed here.
				DeviceNodeInfo.SetFileInfoFromFile(dirInfo.FullName +  @"\");
			}
		}

		/// <summary>
		/// Writes the device file outside a document save; the event sender and arguments are
		/// passed as null and are not read.
		/// </summary>
		internal void SaveUpgradedFile()
		{
			OnDocumentSaved(null, null);
		}

		private void OnDocumentSaved(object sender, AcfDocumentSavedEventArgs e)
		{
			if (Selection == null)
			{
				return;
			}

			RADeviceNodeInfo node = DeviceNodeInfo;
			if (node.RootNode != null)
			{
				INode rNode = node.RootNode;
				// Devices whose data failed to initialise, and temporary devices, are not written,
				// but the dirty flag below is cleared anyway.
				if (((IModuleNode)rNode).DataInitResult.Result.IsSuccess() && !node.IsTemporaryDevice)
				{
					RANodeTag3 tag = new RANodeTag3();
					tag.Name = node.Name;
					tag.UniqueId = node.UniqueID;
					XmlSerializer serializer = new XmlSerializer(tag.GetType());
					StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);
					serializer.Serialize(sw, tag);
					XmlDocument doc = new XmlDocument();
					// Only the serialized tag element is attached to the root node as its custom
					// XML.
					doc.LoadXml(sw.ToString());
					node.RootNode.CustomXmlTag = doc.LastChild;
					// XML Format (.iuux)
					string saveFileName = string.Format("{0}.iuux", node.FullFileNameNoExtension);
					// After a rename the old file is removed so that one device never leaves two
					// files behind.
					if (!string.IsNullOrEmpty(node.LastSavedFileName) && saveFileName != node.LastSavedFileName)
					{
						// xml (.iuux)
						string xmlFilename = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(node.LastSavedFileName), System.IO.Path.GetFileNameWithoutExtension(node.LastSavedFileName) + ".iuux");
						FileInfo fi = new FileInfo(xmlFilename);
						if (fi.Exists)
						{
							ProjectOwnedRADeviceNodes container = RADeviceNodeType.GetProjectOwnedRADeviceNodes(this);
							// Don't delete it if we have another node by the same name!
							if (!container.RADeviceNodeUniqueNames.Contains(System.IO.Path.GetFileNameWithoutExtension(node.LastSavedFileName)))
							{
								fi.Delete();
							}
						}
						xmlFilename = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(node.LastSavedFileName), System.IO.Path.GetFileNameWithoutExtension(node.LastSavedFileName) + ".iuux");
						fi = new FileInfo(xmlFilename);
						if (fi.Exists)
						{
							fi.Delete();
						}
					}

					IuuxExport iuuxEngine = new IuuxExport();
					iuuxEngine.Export(node.RootNode.PrimaryModule, FileCompatibility.Node, saveFileName);
					// Stored so the next rename or delete can find the file written here.
					node.LastSavedFileName = saveFileName;
				}
			}
			DeviceNodeInfo.Saving = false;
			if (DeviceNodeInfo.RootNode.IsNotNull())
			{
				DeviceNodeInfo.RootNode.IsDirty = false;
				m_deviceSaved = true;
			}
			Refresh();
		}
		#endregion

		public void ResetVariables() { }
	}

    /// <summary>
    /// Special tag to include in the detail tag xml, in order to create object
    /// that can be deserialized.
    /// </summary>
    [Serializable]
	public class RANodeTag
	{
		private string m_name;

		/// <summary>
		/// Gets or sets the name of the device.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}

		}
	}

    /// <summary>
    /// Special tag to include in the detail tag xml, in order to create object
    /// that can be deserialized.
    /// </summary>
    [Serializable]
	public class RANodeTag2
	{
		private string m_name;
		private string m_uniqueId;

		/// <summary>
		/// Gets or sets the name of the device.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}

		}

		/// <summary>
		/// Gets or sets the unique id.
		/// </summary>
		/// <value>The unused string.</value>
		public string UniqueId
		{
			get
			{
				return m_uniqueId;
			}
			set
			{
				m_uniqueId = value;
			}

		}
	}
}
