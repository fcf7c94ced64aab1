/*
 * Serves as the COM-visible client site that an external logic editor calls back into. It answers
 * the editor's queries from an owner client and a progress dialog, both held through weak
 * references. Most callbacks first try to resolve the owner and fall back to
 * ReferencedObjectDisposed or an empty answer when it is gone. Editor open and close notices
 * either reset the dirty flag or tell the owner its editor closed, and then raise an event, while
 * UpdateData marks the program dirty. The JSON callbacks move the tag list both ways: the software
 * JSON is exported as UTF-8 and rebuilt from the tag editor, and the firmware JSON is parsed from
 * bytes the editor passes in, each write going through an UpdatedDataSet scope on the node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Compression;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.CIP;
using LORLEVEX.Utilities.ComMfc;
using LORLEVEX.Utilities.DeviceLogix;
using System.IO;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.BasicParameters;
using System.Globalization;
using System.Xml.Serialization;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM callers reach this
    /// object only through the interfaces it implements.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("163FF7DC-19FB-4aaf-8757-774A6FE9A376")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    internal class DpiDlxClientSite : IDlxIdfClientSite, IDlxPlugInSite4
	{
		/// <summary>
		/// Set by UpdateData when the editor reports a positive dirty value, and cleared only when
		/// EditorLaunched reports the editor opened.
		/// </summary>
		bool m_isDirty;
		/// <summary>
		/// Gets a value indicating whether the user has made any changes to the program, but not download the changes to the device
		/// </summary>
		public bool UserProgramDirty
		{
			get { return m_isDirty; }
		}

		/// <summary>
		/// Weak references keep this site from holding the owner and dialog alive, so every
		/// callback must cope with TryGetTarget failing.
		/// </summary>
		readonly WeakReference<IDpiDeviceLogixClient> m_owner;
		readonly WeakReference<IDlxProgressDlg> m_progress;
        /// <summary>
        /// Subscribers added through EditorOpenChanged are kept here, and EditorLaunched raises it
        /// on every open or close notice.
        /// </summary>
        readonly WeakEvent<DlxOpenEventArgs> m_editorOpenEvent = new WeakEvent<DlxOpenEventArgs>();

		internal DpiDlxClientSite(IDpiDeviceLogixClient owner, IDlxProgressDlg progress)
		{
			m_owner = new WeakReference<IDpiDeviceLogixClient>(owner);
			m_progress = new WeakReference<IDlxProgressDlg>(progress);
		}

		#region Required for MFC support
		public HResult ApplyOnlineEdit()
		{
			//not supported inpi
            return HResult.NotImplemented;
        }
		public HResult ApplyPropPageChanges()
        {
            return HResult.NotImplemented;
        }
		public HResult DownloadChanges()
        {
            return HResult.NotImplemented;
        }
		/// <summary>
		/// DownloadDevice and UploadDevice report success without doing anything, unlike the
		/// NotImplemented results above.
		/// </summary>
		public HResult DownloadDevice()
        {
            return HResult.Ok;
		}

		public event EventHandler<DlxOpenEventArgs> EditorOpenChanged
		{
			add { m_editorOpenEvent.Add(value); }
			remove { m_editorOpenEvent.Remove(value); }
		}

		/// <summary>
		/// A nonzero status means opened: status 1 clears the dirty flag, while status 0 sets
		/// MyEditorWasClosed on the owner if it still exists. The event fires in both cases, even
		/// when the owner is gone.
		/// </summary>
		public HResult EditorLaunched(int status)
		{
            bool opened = status != 0;

			if (opened)
			{
				m_isDirty = false;
			}
			else
			{
				IDpiDeviceLogixClient owner;
                if (m_owner.TryGetTarget(out owner))
                {
                    owner.MyEditorWasClosed = true;
                }
			}
		    
            m_editorOpenEvent.Invoke(this, new DlxOpenEventArgs(opened));
		    return HResult.Ok;
		}

		/// <summary>
		/// Reports zero-length config data and never touches the caller's buffer.
		/// </summary>
		public HResult GetConfigParamData(out uint length, IntPtr configParamData)
		{
			_ = configParamData;
			length = 0;
            return HResult.Ok;
		}
		/// <summary>
		/// Returns Ok even when the owner is gone, with an empty name in that case.
		/// </summary>
		public HResult GetDeviceContext(out string name)
		{
			IDpiDeviceLogixClient owner;
			if (m_owner.TryGetTarget(out owner))
			{
				name = owner.Description;
				return HResult.Ok;
			}

			name = string.Empty;
            return HResult.Ok;
		}
		/// <summary>
		/// As with the context name, a collected owner still yields Ok, here with a default key.
		/// </summary>
		public HResult GetDeviceKey(out AsaKey deviceKey)
		{
			IDpiDeviceLogixClient owner;
			if (m_owner.TryGetTarget(out owner))
			{
				deviceKey = owner.Key;
				return HResult.Ok;
			}

			deviceKey = default(AsaKey);
            return HResult.Ok;
		}
		public HResult GetLocale(out int lcid)
		{
            //Apparently not supported in PI
			lcid = 0;
            return HResult.NotImplemented;
		}

		/// <summary>
		/// On failure TryGetTarget leaves progressDlg null, which the caller receives along with
		/// ReferencedObjectDisposed.
		/// </summary>
		public HResult GetProgressDlg(out IDlxProgressDlg progressDlg)
		{
			if (m_progress.TryGetTarget(out progressDlg))
				return HResult.Ok;
			return HResult.ReferencedObjectDisposed;
		}

		public HResult PromptForReadOnly(IntPtr parentHwnd)
		{
			_ = parentHwnd;
            //Apparently not supported in PI
            return HResult.NotImplemented;
		}
		public HResult ReadIOAssemblyInfo(out short cnbSize, out short pnbSize)
		{
            cnbSize = 0;
            pnbSize = 0;
			//Apparently not supported in PI
            return HResult.NotImplemented;
		}
		/// <summary>
		/// Only positive values set the flag; zero or negative leaves it as it was, so this call
		/// never clears it.
		/// </summary>
		public HResult UpdateData(int dirty)
		{
			if (dirty > 0)
			{
				m_isDirty = true;
			}

			return HResult.Ok;
		}
		public HResult UploadDevice()
		{
            return HResult.Ok;
		}
		#endregion

        #region IDlxClientSite4 Members

        /// <summary>
        /// enumFields is always null here; the result code only tells the editor whether the
        /// capabilities blob is missing or present.
        /// </summary>
        public HResult GetDeviceLogixCapabilities(string section, string keyword, out IEnumString enumFields)
        {
            enumFields = null;
            IDpiDeviceLogixClient owner;
            if (m_owner.TryGetTarget(out owner))
            {
                //returns
                //Edit-time data structures not found in the device (E_DPIDLX_EDIT_TIME_DATA_NOT_AVAIL)
                if(owner.DeviceLogixCapabilities == null)
                    return HResult.DeviceLogixEditTimeDataNotAvailable;
                else
                    return HResult.DeviceLogixDataIncomplete;
            }

            return HResult.ReferencedObjectDisposed;
        }

        public HResult GetDeviceLogixCapabilitiesBlob(out uint length, out byte[] dlxCapablilities)
        {
            IDpiDeviceLogixClient owner;
            if (m_owner.TryGetTarget(out owner))
            {
                dlxCapablilities = owner.DeviceLogixCapabilities;
                // A null blob passes through with length 0 and Ok, whereas a collected owner
                // yields an empty array and ReferencedObjectDisposed.
                length = (uint)(dlxCapablilities.IsNotNull() ? dlxCapablilities.Length : 0);
                return HResult.Ok;
            }

            length = 0;
            dlxCapablilities = new byte[0];
            return HResult.ReferencedObjectDisposed;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public HResult LogicEnabledChanged(LogicEnabledStatus enableStatus)
        {
            //We don't need to make any changes based on a chnage of this flag for DPI
            return HResult.Ok;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public HResult EditorExitAnimationMode(ReasonForExitingAnimationMode reason, out EditorOperation editorOperation)
        {
            // The reason is ignored and the editor gets a default operation with Ok.
            _ = reason;
            //This has to do with clearing the force flags on a device.
            //DPI may not support this, but we can return that.
            editorOperation = default(EditorOperation);
            return HResult.Ok;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public HResult GetSWJSONFile(out int length, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, SizeParamIndex = 0)] out byte[] jsonFile)
        {
            IDpiDeviceLogixClient owner;
            if (!m_owner.TryGetTarget(out owner))
            {
                length = 0;
                jsonFile = new byte[0];
                return HResult.ReferencedObjectDisposed;
            }

            //Get the current json software structure, export it
            var data = owner.DeviceLogixClass.SoftwareJson.Data.Value;
            string json = data.ToJson();

            // Length is the UTF-8 byte count, not the character count, so any character outside
            // ASCII adds more than one byte.
            jsonFile = Encoding.UTF8.GetBytes(json);
            length = jsonFile.Length;
                     
            return HResult.Ok;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public HResult LaunchTagEditor(IntPtr editorhandle)
        {
            IDpiDeviceLogixClient owner;
            if (!m_owner.TryGetTarget(out owner))
            {
                return HResult.ReferencedObjectDisposed;
            }

            // The node is used both to resolve tag paths to parameters and to show the
            // confirmation dialog below.
            var node = ((IDpiModuleData)owner.DeviceLogixClass).Node;

            // Catalog entries are matched by the module's id parts and a key of "G_" plus the hash
            // as eight uppercase hex digits, e.g. hash 0x1A2B gives "G_00001A2B"; only the first
            // match is used.
            var loadResult = ObjectCatalog.Default.GetObjects<IDpiDeviceLogixTagEditor>(((IDpiModuleData)owner.DeviceLogixClass).Owner.ModuleId.AllIdParts, (s, f) => s.Equals("G_" + f.Hash.ToString("X8", CultureInfo.InvariantCulture), StringComparison.Ordinal), "DlxTagEditor");

            if (loadResult.Result.IsSuccess() == false || loadResult.Data.Count == 0)
            {
                return HResult.ReferencedObjectDisposed;
            }

            var item = loadResult.Data[0].Item;
            var initData = new DpiDeviceLogixTagEditorInitData()
            {
                DeviceLogixClass = owner.DeviceLogixClass,
                MaxTags = owner.DeviceLogixClass.SoftwareJson.MaxTags,
                ParentWindow = editorhandle.ToInt32()
            };
            // Current tags resolved against the node are snapshotted here and copied into
            // initData.Tags, so the editor changes the copy and the snapshot stays available for
            // comparison.
            var customData = owner.DeviceLogixClass.SoftwareJson.Data.Value.Items.Select(a => a.Path.GetIndirect(node)).ToList();

            initData.Tags.AddRange(customData);

            item.Initialize(initData);

            // A declined dialog is reported as ReferencedObjectDisposed, with nothing written.
            if (node.UserConfirmation.RequestInput(item) == false)
                return HResult.ReferencedObjectDisposed;

            // SequenceEqual compares element by element in order, so reordering tags counts as a
            // change, while an identical list returns Cancelled without writing.
            if (customData.SequenceEqual(initData.Tags))
            {
                return HResult.Cancelled;
            }
            // Each edited indirect is turned back into a stored path against the same node before
            // it is saved.
            var newFirmwareJson = new SoftwareDlxJson(initData.Tags.Select(i => new SoftwareDlxJsonItem(SoftwareDlxJsonDpiPath.FromIndirect(i, node))));

            // SetData runs inside the updater's scope, which is disposed right after the write.
            using (var updater = new UpdatedDataSet(node))
            {
                owner.DeviceLogixClass.SoftwareJson.SetData(newFirmwareJson, DateTime.UtcNow, updater);
            }
            return HResult.Ok;
        }

        /// <summary>
        /// Gives the editor the name, data type and access of the tag at the index of the software
        /// JSON file: the parameter (or its bit) that the tag refers to on this node. The flag is
        /// 1 when the parameter can be written.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public HResult GetTagInfo(uint tagIndexInJSONFile, out string tagName, out CipDataType dataType, out byte readWriteFlag)
        {
            // Out values get defaults first, so every early return still hands the editor assigned
            // values.
            tagName = string.Empty;
            dataType = CipDataType.DINT;
            readWriteFlag = 0;

            IDpiDeviceLogixClient owner;
            if (!m_owner.TryGetTarget(out owner))
            {
                return HResult.ReferencedObjectDisposed;
            }

            var items = owner.DeviceLogixClass.SoftwareJson.Data.Value.Items;
            // The index is unsigned, so this single check rejects every out-of-range value with
            // E_UNEXPECTED.
            if (tagIndexInJSONFile >= items.Count)
            {
                return HResult.E_UNEXPECTED;
            }

            var path = items[(int)tagIndexInJSONFile].Path;
            var indirect = path.GetIndirect(((IDpiModuleData)owner.DeviceLogixClass).Node);
            // Tags whose target is not a basic parameter item cannot be described and fail with
            // E_UNEXPECTED.
            var parameter = indirect.ParameterItem as IDpiBasicParameterItem;
            if (parameter.IsNull())
            {
                return HResult.E_UNEXPECTED;
            }

            tagName = indirect.ToString();
            // Any nonzero BitCount makes the tag BOOL whatever the parameter's own type; for
            // example, one bit of a Bool_16 parameter is BOOL rather than WORD.
            if (path.BitCount != 0)
            {
                dataType = CipDataType.BOOL;
            }
            else
            {
                // Parameter types not listed below, including 32-bit integers, fall through to
                // DINT.
                switch (parameter.Descriptor.ParameterType())
                {
                    case DpiParameterType.Single: dataType = CipDataType.REAL; break;
                    case DpiParameterType.Int16: dataType = CipDataType.INT; break;
                    case DpiParameterType.Byte:
                    case DpiParameterType.Char: dataType = CipDataType.SINT; break;
                    case DpiParameterType.Bool_8: dataType = CipDataType.BYTE; break;
                    case DpiParameterType.Bool_16: dataType = CipDataType.WORD; break;
                    case DpiParameterType.Bool_32: dataType = CipDataType.DWORD; break;
                    default: dataType = CipDataType.DINT; break;
                }
            }
            // The flag is 1 only when InstanceValueCanWrite reports success, and 0 otherwise.
            readWriteFlag = (byte)(parameter.InstanceValueCanWrite.IsSuccess() ? 1 : 0);
            return HResult.Ok;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public HResult PassFWJSONFile(int fileSize, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, SizeParamIndex = 0)] byte[] jsonFile)
        {
            IDpiDeviceLogixClient owner;
            if (!m_owner.TryGetTarget(out owner))
            {
                return HResult.ReferencedObjectDisposed;
            }

            // A zero size clears the firmware JSON to an empty item list without reading jsonFile
            // at all.
            if (fileSize == 0)
            {
                using (var updater = new UpdatedDataSet(((IDpiModuleData)owner.DeviceLogixClass).Node))
                {
                    owner.DeviceLogixClass.FirmwareJson.SetData(new SoftwareDlxJson(Enumerable.Empty<SoftwareDlxJsonItem>()), DateTime.UtcNow, updater);
                    return HResult.Ok;
                }
            }

            // The whole array is decoded as UTF-8 and parsed, replacing the firmware JSON under an
            // update scope on the node.
            string json = Encoding.UTF8.GetString(jsonFile);
            using (var updater = new UpdatedDataSet(((IDpiModuleData)owner.DeviceLogixClass).Node))
            {
                owner.DeviceLogixClass.FirmwareJson.SetData(SoftwareDlxJson.ParseJson(json), DateTime.UtcNow, updater);
                return HResult.Ok;
            }
        }


        #endregion
    }
}
