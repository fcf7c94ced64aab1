/*
 * Describes a list selector meta-object. It keeps a States object holding the list items and the
 * current index, tag connections for writing, indication, notification and handshake, a timeout
 * and a write value type. InitMyStates must create States before Name or CurrentDisplayedState is
 * used, because both setters read or write it. ShowEditor can swap in a whole new States object
 * from the dialog. The string and enum connection properties are stored through SetValue with no
 * further check; only Timeout is range-checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;

using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

using JALROTIX.PanelDeviceLibrary.Designtime;

using DeviceMgr = JALROTIX.PanelDeviceLibrary.DeviceManager;



namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    /// <summary>
    /// META-OBJECT: List selector. 
    /// </summary>
    public class MOListSelector : Selector
    {
        #region Properties

        /// <summary>
        /// This is a plain auto-property. It stays null until InitMyStates or ShowEditor assigns
        /// it.
        /// </summary>
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "States"),
         CategoryEx(typeof(PVcPanelDeviceLibStrRes), "List")]
        public States States { get; set; }
        #endregion

        #region Fields

        /// <summary>
        /// The default of 4 lies inside the 1 to 60 range that the Timeout setter enforces.
        /// </summary>
        private uint m_Timeout = 4;
        private string m_WriteTag = string.Empty;
        /// <summary>
        /// Starts as WRITE_VALUE; the setter allows any enum value.
        /// </summary>
        private EnumWriteValueType m_WriteValueType = EnumWriteValueType.WRITE_VALUE;
        private string m_IndicatorTag = string.Empty;
        private string m_NotifyTag = string.Empty;
        private string m_HandshakeTag = string.Empty;

        #endregion
        /// <summary>
        /// Creates an instance of the meta-object.
        /// </summary>
        /// <param name="device">The panel device with which the meta-object is associated.</param>
        public MOListSelector(UserControl device)
            : base(device)
        {
        }

        /// <summary>
        /// MergableProperty(false) keeps this property out of the grid when several objects are
        /// selected at once.
        /// </summary>
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Name"),
         CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Common"),
         MergableProperty(false), RuntimeProperty(Name = "Name")]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                // The base name is set first and then read back, so States gets whatever the base
                // getter returns, not the raw value.
                base.Name = value;
                // This throws a NullReferenceException if States has not been created yet.
                States.DeviceName = base.Name;
            }
        }

        /// <summary>
        /// The value lives only in States.CurrentItemIndex and has no field of its own here; its
        /// TypeConverter handles how it is shown in the grid.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "List"),
         DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "CurrentDisplayedState"),
         TypeConverter(typeof(JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters.CurrentDisplayedStateConverter)),
         MergableProperty(false), RuntimeProperty(Name = "StateDisplay.CurStateIndex")]
        public uint CurrentDisplayedState
        {
            get
            {
                // Reads through States, so States must already exist.
                return States.CurrentItemIndex;
            }
            set
            {
                // SetValue works on this local copy, so the States index changes only after
                // SetValue has accepted the value.
                uint curValue = States.CurrentItemIndex;
                // A false result throws, and States keeps its old index.
                if (!SetValue(ref curValue, value, "CurrentDisplayedState"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
                else
                {
                    // No bounds check against the number of items happens here; the value goes
                    // straight to States.
                    States.CurrentItemIndex = value;
                }
            }
        }

        #region Connection Properties

        /// <summary>
        /// This is the tag the selector writes to, picked with TagListEditor and stored with no
        /// check.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Connections"),
         DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "WriteTag"),
         Editor(typeof(TagListEditor), typeof(System.Drawing.Design.UITypeEditor)),
         TypeConverter(typeof(JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters.TagConverter)), RuntimeProperty(Name = "WriteTag..src")]
        public string WriteTag
        {
            get
            {
                return m_WriteTag;
            }
            set
            {
                if (!SetValue(ref m_WriteTag, value, "WriteTag"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// The indicator tag is stored as given.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Connections"),
         DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "IndicatorTag"),
         Editor(typeof(TagListEditor), typeof(System.Drawing.Design.UITypeEditor)),
         TypeConverter(typeof(JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters.TagConverter)), RuntimeProperty(Name = "IndicatorTag..snk")]
        public string IndicatorTag
        {
            get
            {
                return m_IndicatorTag;
            }
            set
            {
                if (!SetValue(ref m_IndicatorTag, value, "IndicatorTag"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// The notify tag is stored as given.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Connections"),
         DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "NotifyTag"),
         Editor(typeof(TagListEditor), typeof(System.Drawing.Design.UITypeEditor)),
         TypeConverter(typeof(JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters.TagConverter)), RuntimeProperty(Name = "NotifyTag..src")]
        public string NotifyTag
        {
            get
            {
                return m_NotifyTag;
            }
            set
            {
                if (!SetValue(ref m_NotifyTag, value, "NotifyTag"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// The handshake tag is stored as given.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Connections"),
         DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "HandshakeTag"),
         Editor(typeof(TagListEditor), typeof(System.Drawing.Design.UITypeEditor)),
         TypeConverter(typeof(JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters.TagConverter)), RuntimeProperty(Name = "HandshakeTag..snk")]
        public string HandshakeTag
        {
            get
            {
                return m_HandshakeTag;
            }
            set
            {
                if (!SetValue(ref m_HandshakeTag, value, "HandshakeTag"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Maps to the runtime Timeout value.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Connections"),
         DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Timeout"),
         RuntimeProperty(Name = "Timeout")]
        public uint Timeout
        {
            get
            {
                return m_Timeout;
            }
            set
            {
                // The allowed range is 1 to 60 inclusive; 0 and 61 fall outside it.
                ValidateWholeNumber(1u, 60u, value);
                if (!SetValue(ref m_Timeout, value, "Timeout"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Selects how a value is written; it is stored through SetValue with no other check.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Connections"),
         DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "WriteValueType"),
         RuntimeProperty(Name = "WriteValueType")]
        public EnumWriteValueType WriteValueType
        {
            get
            {
                return m_WriteValueType;
            }
            set
            {
                if (!SetValue(ref m_WriteValueType, value, "WriteValueType"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        #endregion

        /// <summary>
        /// This methods gets the meta-object component name.
        /// </summary>
        /// <returns>The meta-object component name.</returns>
        public override string GetComponentName()
        {
            // Returns the localized resource name for the list selector component.
            return PVcPanelDeviceLibStrRes.MOListSelector; 
        }

        /// <summary>
        /// Creates a list selector specific instance of States class to handle 
        /// list states.
        /// </summary>
        public override void InitMyStates()
        {
            // The base setup runs first; the States constructor below then reads m_DeviceId,
            // m_DevDataSvc, m_Device and m_GlobalDataSvc.
            base.InitMyStates();

            // Creates a ListSelector-type States object with the flag set to true. Any earlier
            // States object is replaced.
            this.States = new States(DeviceMgr.EnumPanelDeviceType.ListSelector, this.m_DeviceId, true, this.m_DevDataSvc, this.m_Device, this.m_GlobalDataSvc);
        }

        /// <summary>
        /// Opens the States editor dialog
        /// </summary>
        public override void ShowEditor()
        {
            // The using block disposes the dialog whichever way it closes.
            using (StatesEditorDialog prompt = new StatesEditorDialog(this.States))
            {
                // Any result other than OK leaves the current States unchanged.
                if (prompt.ShowDialog() == DialogResult.OK)
                {
                    // The dialog's States object becomes the selector's own. The Name setter is
                    // not called here.
                    this.States = prompt.m_DeviceStates;
                }
            }
        }
    }
}
