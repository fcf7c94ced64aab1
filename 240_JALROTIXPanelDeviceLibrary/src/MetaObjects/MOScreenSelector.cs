/*
 * Screen-selector meta object whose design-time properties are backed by a States list.
 * InitMyStates must run before Name or CurrentDisplayedState is used, because both read or write
 * through States. Renaming the selector copies the new name into States.DeviceName. The displayed
 * screen index is read from States.CurrentItemIndex and is written back only after SetValue
 * accepts it. ShowEditor opens a states dialog and, on OK, replaces States with the dialog's
 * result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using PVcCommonLib = JALROTIX.PVcCommonLibrary;

using PVcPanelDevLib = JALROTIX.PanelDeviceLibrary;
using PVcPanelDevLibDTEnv = JALROTIX.PanelDeviceLibrary.Designtime;
using PVcPanelDevLibTypeConv = JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;

using PVcCommonDTEnvCompMod = JALROTIX.CommonLibrary.Designtime.ComponentModel;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class MOScreenSelector : Selector
    {
    #region "Public Properties"

        [PVcCommonDTEnvCompMod.DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "Screens")]
        [PVcCommonDTEnvCompMod.CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "List")]
        public States States { get; set; }

    #endregion

    #region "Constructor(s)"
        public MOScreenSelector(UserControl device)
            : base(device)
        {
        }
    #endregion

    #region "Public Runtime Properties"
        [PVcCommonDTEnvCompMod.DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "Name")]
        [PVcCommonDTEnvCompMod.CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Common")]
        [MergableProperty(false)]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "Name")]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
                // Keeps the name held by States in step with the device name; if States has not
                // been created yet, this line throws a NullReferenceException.
                States.DeviceName = base.Name;
            }
        }

        [PVcCommonDTEnvCompMod.CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "List")]
        [PVcCommonDTEnvCompMod.DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "DisplayScreen")]
        [TypeConverter(typeof(PVcPanelDevLibTypeConv.CurrentDisplayedStateConverter))]
        [MergableProperty(false)]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "StateDisplay.CurStateIndex")]
        public uint CurrentDisplayedState
        {
            get
            {
                return States.CurrentItemIndex;
            }
            set
            {
                // A property cannot be passed by ref, so SetValue gets a local copy. States is
                // updated only when SetValue reports success; otherwise the setter throws and the
                // index stays as it was.
                uint currentValue = States.CurrentItemIndex;
                if (!SetValue(ref currentValue, value, "CurrentDisplayedState"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
                else
                {
                    States.CurrentItemIndex = value;
                }
            }
        }
    #endregion

    #region "Public Methods"
        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.MOScreenSelector;
        }

        public override void InitMyStates()
        {
            base.InitMyStates();

            // Builds a new States for the screen-selector device type from the id, services and
            // device held by this object, replacing any earlier list.
            States = new States(
                PVcPanelDevLib.DeviceManager.EnumPanelDeviceType.ScreenSelector,
                m_DeviceId, 
                true, 
                m_DevDataSvc, 
                m_Device, 
                m_GlobalDataSvc);
        }

        public override void ShowEditor()
        {
            PVcPanelDevLibDTEnv.StatesEditorDialog stateEditor = new PVcPanelDevLibDTEnv.StatesEditorDialog(States);
            if (stateEditor.ShowDialog() == DialogResult.OK)
            {
                // On any result other than OK, States is left as it was.
                States = stateEditor.m_DeviceStates;
            }
        }
    #endregion
    }
}
