/*
 * Wraps the State entries of one panel device as an ICollection, edited through StatesEditor and
 * shown through StatesTypeConverter. Assigning a list to Items pushes edits to the runtime through
 * the device data service. Entries flagged D are removed and deleted, new entries are added from
 * the back of the list forward, and entries flagged M are re-rendered and written. Every flag is
 * then reset to U. The object also listens for imported fonts, appending each one to FontList and
 * raising FontListChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.CommonLibrary.Designtime.FileImport;
using JALROTIX.PanelDeviceLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcGlobalDataService.Interfaces;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    /// <summary>
    /// MergableProperty(false) keeps the property out of a property grid when several objects are
    /// selected at once.
    /// </summary>
    [MergableProperty(false), Editor(typeof(StatesEditor), typeof(UITypeEditor)), TypeConverter(typeof(StatesTypeConverter))]
    public class States : ICollection
    {
        #region Data Members

        private List<State> m_States;
        /// <summary>
        /// May be null; every use except ScreenList checks for null before calling the service.
        /// </summary>
        protected IDeviceDataService m_DevDataSvc;
        private readonly int m_DeviceId;
        private readonly UserControl m_Device;
        private readonly IPVcGlobalDataService m_GlobalDataService;

        #endregion

        #region Constructors
        /// <summary>
        /// CurrentItemIndex starts at 1, matching the 1-based index that SaveModifiesToRuntime
        /// sends. The instance subscribes UpdateFontList to FileImport.NewFontImport here.
        /// </summary>
        public States(DeviceManager.EnumPanelDeviceType deviceType, int deviceId, bool canAddRemoveItems,
                      IDeviceDataService deviceDataSvc, UserControl device, IPVcGlobalDataService globalDataService)
        {
            m_States = new List<State>();
            CurrentItemIndex = 1;
            DeviceType = deviceType;
            CanAddRemoveItems = canAddRemoveItems;
            m_DevDataSvc = deviceDataSvc;
            m_GlobalDataService = globalDataService;
            m_DeviceId = deviceId;
            m_Device = device;
            FileImport.NewFontImport += UpdateFontList;
        }

        /// <summary>
        /// Removes the handler that the constructor added.
        /// </summary>
        ~States()
        {
            FileImport.NewFontImport -= UpdateFontList;
        }
        #endregion

        #region Public Properties
        public IPVcGlobalDataService GlobalDataService
        {
            get { return m_GlobalDataService; }
        }

        public List<State> Items
        {
            get { return m_States; }
            set
            {
                // The order matters. Deletion runs first and removes D entries from value, so the
                // later passes index only surviving entries. Both save passes read the N and M
                // flags, so the reset to U must come last. m_States is replaced only after the
                // runtime has been updated.
                DeleteStatesWithFlagD(value);
                SaveNewStatesToRuntime(value);
                SaveModifiesToRuntime(value);
                ResetAllStatesFlags(value);

                if (m_DevDataSvc != null)
                {
                    // SaveModifiesToRuntime may have moved the runtime's current index to each
                    // modified entry; this restores it to CurrentItemIndex.
                    m_DevDataSvc.SetRuntimeCurrentStateIndex(m_DeviceId, CurrentItemIndex);
                }

                m_States = value;
                m_Device.Refresh();
            }
        }

        private void ResetAllStatesFlags(List<State> value)
        {
            foreach (var state in value)
            {
                state.Flag = EditFlagEnum.U;
            }
        }


        private void SaveNewStatesToRuntime(List<State> value)
        {
            var totalItemCount = value.Count;
            // isListController is true for every device type except ListSelector, ListIndicator
            // and ScreenSelector. For those other types the final entry is left out of this pass.
            var isListController = !DeviceType.Equals(DeviceManager.EnumPanelDeviceType.ListSelector) &&
                                   !DeviceType.Equals(DeviceManager.EnumPanelDeviceType.ListIndicator) &&
                                   !DeviceType.Equals(DeviceManager.EnumPanelDeviceType.ScreenSelector);
            // not ListIndicator/ListSelector/ScreenSelector

            var adjustment = isListController ? totalItemCount - 2 : totalItemCount - 1;

            // Saving of each state must follow reverse order, starting from the end. Because the saving id for each state relies on the id of the state next to it
            if (isListController && totalItemCount < 2)
            {
                // With fewer than two entries, such a type has nothing before its excluded final
                // entry to save. For the three list types, an empty list gives an adjustment of
                // -1, so the loop below does not run.
                return;
            }

            // Without a data service there is nowhere to save, so nothing is done.
            if (m_DevDataSvc == null) return;

            // Example with 4 entries of a type outside the three list types: adjustment is 2.
            // Index 2 is saved with a null reference, then index 1 with the id of index 2, then
            // index 0 with the id of index 1. Index 3 is not saved here.
            for (var i = adjustment; i >= 0; i--)
            {
                var state = value[i];
                // stateId starts from the existing id, or 0, and is passed by reference so the
                // service can return the new id.
                var stateId = state.Id ?? 0;

                // Rget transient id to identify which items require saving to runtime temp table
                if (!state.Flag.Equals(EditFlagEnum.N) && state.Id != null)
                    continue;

                // Adding to runtime temp table
                // Since there is no items next to last item, last item saving id must be 0.
                // Otherwise use the saving id of its adjacent item
                if (i == (adjustment))
                {
                    //last item. 
                    m_DevDataSvc.NewRuntimeRecord(m_DeviceId, state, ref stateId, null, "States");
                    // The id returned through stateId is stored so the entry before this one can
                    // use it as its reference.
                    state.Id = stateId;
                    continue;
                }

                // If the following entry has no id, this entry stays unsaved. It then keeps a null
                // id if it had none, which in turn skips the entry before it.
                if (value[i + 1].Id == null) continue; //only save state if the state next to it exists

                var savingRefId = (int)value[i + 1].Id;
                m_DevDataSvc.NewRuntimeRecord(m_DeviceId, state, ref stateId, savingRefId, "States");
                state.Id = stateId;
            }
        }

        private void SaveModifiesToRuntime(List<State> value)
        {
            for (var i = 0; i < value.Count; i++)
            {
                var state = value[i];

                // Only M entries are written, and with no data service this pass does nothing.
                if (!state.Flag.Equals(EditFlagEnum.M) || m_DevDataSvc == null) continue;

                // Renderring current modified item to make live change
                var stateIndex = (uint)(i + 1);

                // The runtime current index is 1-based, so entry 0 is index 1. The index is set
                // and the device refreshed before the row is written.
                m_DevDataSvc.SetRuntimeCurrentStateIndex(m_DeviceId, stateIndex);

                m_Device.Refresh();

                m_DevDataSvc.SetRuntimeModifiedRow(m_DeviceId, state, "States");
            }
        }

        /// <summary>
        /// Copies every listed property, Id and Flag included, one by one from original to
        /// destination, which is taken by ref.
        /// </summary>
        private void CopyToDestination(State original, ref State destination)
        {
            destination.Alignment = original.Alignment;
            destination.Blink = original.Blink;
            destination.Color = original.Color;
            destination.FillColor = original.FillColor;
            destination.FillStyle = original.FillStyle;
            destination.FontBold = original.FontBold;
            destination.FontItalic = original.FontItalic;
            destination.FontName = original.FontName;
            destination.FontSize = original.FontSize;
            destination.FontUnderline = original.FontUnderline;
            destination.ImageAlignment = original.ImageAlignment;
            destination.ImageBackgroundColor = original.ImageBackgroundColor;
            destination.ImageForegroundColor = original.ImageForegroundColor;
            destination.ImageName = original.ImageName;
            destination.ImageStretchMode = original.ImageStretchMode;
            destination.Scroll = original.Scroll;
            destination.Text = original.Text;
            destination.TextColor = original.TextColor;
            destination.Value = original.Value;
            destination.WordWrap = original.WordWrap;
            destination.Id = original.Id;
            destination.Flag = original.Flag;
        }

        private void DeleteStatesWithFlagD(List<State> value)
        {
            var idDeleteList = new List<int>();

            for (var i = 0; i < value.Count; i++)
            {
                var state = value[i];

                // Only entries that have an id and flag D are collected and removed; a D entry
                // without an id stays in the list.
                if (!state.Id.HasValue || state.Flag != EditFlagEnum.D) continue;

                idDeleteList.Add(state.Id.Value);
                value.Remove(state);
                // Removing shifts later entries down one place, so i steps back to examine the
                // same index again.
                i--;
            }

            if (m_DevDataSvc != null && idDeleteList.Count > 0)
            {
                // All collected ids go to the service in one call. With no service, the entries
                // still leave the list but nothing is deleted at runtime.
                m_DevDataSvc.DeleteRuntimePanelDeviceT(m_DeviceId, idDeleteList, "States");
            }
        }

        /// <summary>
        /// Adds the name only when FontList exists, but raises FontListChanged whenever there are
        /// handlers, even if FontList is null. A name imported twice is added twice.
        /// </summary>
        public void UpdateFontList(string fontName)
        {
            if (FontList != null)
            {
                FontList.Add(fontName);
            }
            if (FontListChanged != null)
            {
                var e = new EventArgs();
                FontListChanged(this, e);
            }
        }

        public event EventHandler<EventArgs> FontListChanged;  //font list has been changed
        public List<string> FontList { get; set; }

        public DataTable ScreenList
        {
            // Calls the data service with no null check, so it needs a non-null service.
            get { return m_DevDataSvc.GetScreenList(m_DeviceId); }
        }
        #endregion

        #region Interface Properties
        /// <summary>
        /// Starts at 1 and is sent to the runtime each time Items is assigned.
        /// </summary>
        [RuntimePropertyAttribute(Name = "StateDisplay.CurStateIndex")]
        public uint CurrentItemIndex { get; set; }

        [RuntimePropertyAttribute(Name = "Name")]
        public string DeviceName { get; set; }

        #region Device Properties

        #endregion Device Properties

        #region CollectionEditor Properties
        public DeviceManager.EnumPanelDeviceType DeviceType
        {
            get;
            set;
        }

        public bool CanAddRemoveItems
        {
            get;
            set;
        }
        #endregion CollectionEditor Properties

        #region ICollection Interface Properties
        /// <summary>
        /// These ICollection members forward to the current m_States list. Because the Items setter
        /// replaces that list, Count and enumeration follow the latest assignment.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            ICollection list = m_States;
            list.CopyTo(array, index);
        }

        public int Count
        {
            get
            {
                ICollection list = m_States;
                return list.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                ICollection list = m_States;
                return list.IsSynchronized;
            }
        }

        public object SyncRoot
        {
            get
            {
                ICollection list = m_States;
                return list.SyncRoot;
            }
        }

        public IEnumerator GetEnumerator()
        {
            ICollection list = m_States;
            return list.GetEnumerator();
        }
        #endregion ICollection Interface Properties

        #endregion Interface Properties

        #region Type Converter Subclass
        /// <summary>
        /// Shows the localized Collection text when a States value is converted to a string,
        /// instead of listing its entries. Any other conversion goes to CollectionConverter.
        /// </summary>
        internal class StatesTypeConverter : CollectionConverter
        {
            public override object ConvertTo(ITypeDescriptorContext context,
                System.Globalization.CultureInfo culture, object value, Type destType)
            {
                if (destType == typeof(string) && value is States)
                {
                    return PVcPanelDeviceLibStrRes.Collection;
                }
                return base.ConvertTo(context, culture, value, destType);
            }
        }
        #endregion
    }
}
