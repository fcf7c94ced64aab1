/*
 * Shows and edits two groups of settings in a Windows Forms user control: design-time defaults for
 * screens and fonts, and runtime terminal overrides for display and key repeat. The constructor
 * gets the font list and the settings service from the Visual Studio global service provider, sets
 * control ranges and hooks the change handlers. InitializeEditor must be called next; it loads the
 * design-time values from the service and copies both groups into the controls. Each handler sends
 * one named property to the service and updates the in-memory copy only when the service accepts
 * it. Otherwise the matching Update...UI method restores the controls from that copy, and the
 * shared m_Initializing flag keeps those refreshes from feeding back into the handlers.
 */
using JALROTIX.CommonLibrary.Runtime.SettingsManager;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcGlobalDataService.Interfaces;
using PVcBridgePackage.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;

namespace JALROTIX.PVcSettingsPackage
{
    /// <summary>
    /// Places the design-time group in column 0 and the runtime group in column 1 of one table.
    /// Design-time values are cached in m_DesigntimeSettings, and runtime values in the
    /// ApplicationConfigService passed to the constructor.
    /// </summary>
    public class SettingsEditor : UserControl
    {
        #region Declarations
        /// <summary>
        /// Settings service registered under SPVcBridgeServices. It is null when that lookup yields
        /// nothing of this interface type, and every handler treats null the same as a rejected
        /// change.
        /// </summary>
        private readonly IPVcSettingsManager m_Service;
        /// <summary>
        /// Set while code, not the user, writes control values. Every handler returns at once when
        /// it is true, so constructor setup and the Update...UI refreshes do not send properties
        /// back to the service or re-enter a handler.
        /// </summary>
        private bool m_Initializing;
        /// <summary>
        /// Last design-time values the service accepted. InitializeEditor fills it, and
        /// UpdateDesignTimeUI uses it to restore controls after a rejected change.
        /// </summary>
        private DesigntimeSettings m_DesigntimeSettings;
        /// <summary>
        /// Runtime values shared with the caller. A null property means no override and shows as an
        /// unticked box; handlers write here only after the service accepts the change.
        /// </summary>
        private readonly ApplicationConfigService m_AppConfigService;

        /// <summary>
        /// Designer component container, released in Dispose when disposing is true.
        /// </summary>
        private IContainer components;
        private Panel m_MainPanel;
        private TableLayoutPanel m_TableLayoutPanel;
        private Panel m_RunTimePanel;
        private CheckBox m_SetRTOnFirstLoadChkBox;
        private Label label3;
        private GroupBox m_InputDevicesGrpBox;
        private CheckBox m_KeyRepeatDelayChkBox;
        private CheckBox m_KeyRepeatRateChkBox;
        private NumericUpDown m_KeyRepeatDelayValue;
        private NumericUpDown m_KeyRepeatRateValue;
        private Label label17;
        private Label label16;
        private GroupBox m_DisplayGrpBox;
        private CheckBox m_ScreenSaverTimeoutChkBox;
        private CheckBox m_ScreenSaverModeChkBox;
        private CheckBox m_ContrastChkBox;
        private CheckBox m_BrightnessChkBox;
        private NumericUpDown m_ScreenSaverTimeoutValue;
        private NumericUpDown m_ContrastValue;
        private NumericUpDown m_BrightnessValue;
        private ComboBox m_ScreenSaverModeList;
        private Label label15;
        private Label label14;
        private Label label13;
        private Label label12;
        private Label label2;
        private Panel m_DesignTimePanel;
        private GroupBox m_ScreenGrpBox;
        private ColorPickerControl m_DefaultFontColorPickerControl;
        private ColorPickerControl m_DefaultScreenBackgroundColorPickerControl;
        private NumericUpDown m_DefaultFontSizeValue;
        private CheckBox m_DefaultFontUnderlineChkBox;
        private CheckBox m_DefaultFontItalicChkBox;
        private CheckBox m_DefaultFontBoldChkBox;
        private ComboBox m_DefaultAlignmentList;
        private ComboBox m_DefaultFontNameList;
        private Label label11;
        private Label label10;
        private Label label9;
        private Label label8;
        private Label label7;
        private Label label6;
        private Label label5;
        private Label label4;
        private Label label1;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel3;
        #endregion

        #region Events

        #region Events\SettingsEditor

        /// <summary>
        /// Builds the controls, then hooks each handler only after its control's range or list
        /// source is set. Values are not loaded here; InitializeEditor does that.
        /// </summary>
        public SettingsEditor(ref ApplicationConfigService appConfigService)
        {
            // Set before InitializeComponent so that any change event raised while the controls
            // are built and configured is ignored by the handlers.
            m_Initializing = true;
            InitializeComponent();

            // The global data service supplies the font list. Without it the constructor stops
            // here, before the service, the caches or any handler is assigned.
            IPVcGlobalDataService globalServices =
                Package.GetGlobalService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
            if (globalServices == null)
            {
                return;
            }

            // The bridge service is used through its IPVcSettingsManager interface; the 'as' cast
            // yields null if it does not implement that interface.
            m_Service =
                Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcSettingsManager;
            // Starts empty until InitializeEditor asks the service to fill it.
            m_DesigntimeSettings = new DesigntimeSettings();
            m_AppConfigService = appConfigService;

            #region DesignTime

            // Range for the font size spinner. UpdateDesignTimeUI relies on it: a stored size
            // outside 8..440 makes the Value setter throw, and that value is skipped.
            m_DefaultFontSizeValue.Minimum = 8;
            m_DefaultFontSizeValue.Maximum = 440;

            m_DefaultFontSizeValue.ValueChanged += m_DefaultFontSizeValue_ValueChanged;

            // GetFontList returns the names through the out parameter. Binding them as the
            // DataSource makes the combo box items plain strings, which the name handler casts
            // back to string.
            List<string> fontNames;
            globalServices.GetFontList(out fontNames);
            m_DefaultFontNameList.DataSource = fontNames;

            m_DefaultFontNameList.SelectedValueChanged += m_DefaultFontNameList_SelectedValueChanged;

            // Bound to every EnumAlignment value, so SelectedItem is a boxed enum member. The
            // handler unboxes it, and UpdateDesignTimeUI can assign the cached value directly.
            m_DefaultAlignmentList.DataSource = Enum.GetValues(typeof(EnumAlignment));

            m_DefaultAlignmentList.SelectedValueChanged += m_DefaultAlignmentList_SelectedValueChanged;

            m_DefaultFontBoldChkBox.CheckedChanged += m_DefaultFontBoldChkBox_CheckedChanged;

            m_DefaultFontItalicChkBox.CheckedChanged += m_DefaultFontItalicChkBox_CheckedChanged;

            m_DefaultFontUnderlineChkBox.CheckedChanged += m_DefaultFontUnderlineChkBox_CheckedChanged;

            m_DefaultFontColorPickerControl.ValueChanged += m_DefaultFontColorPickerControl_ValueChanged;

            m_DefaultScreenBackgroundColorPickerControl.ValueChanged +=
                m_DefaultScreenBackgroundColorPickerControl_ValueChanged;

            #endregion

            #region RunTime

            // The first-load box gates the six override boxes; UpdateRunTimeUI enables them only
            // while it is ticked.
            m_SetRTOnFirstLoadChkBox.CheckedChanged += m_SetRTOnFirstLoadChkBox_CheckedChanged;

            // Runtime spinner ranges are: brightness and contrast 1..100, timeout 1..3600, key
            // repeat rate 0..20, and key repeat delay 200..2000. The fallbacks shown and stored
            // when a box is ticked (100, 100, 600, 0 and 375) each lie inside their range.
            m_BrightnessValue.Minimum = 1;
            m_BrightnessValue.Maximum = 100;

            m_BrightnessValue.ValueChanged += m_BrightnessValue_ValueChanged;

            m_ContrastValue.Minimum = 1;
            m_ContrastValue.Maximum = 100;

            m_ContrastValue.ValueChanged += m_ContrastValue_ValueChanged;

            // Bound to every EnumScreenSaverMode value, so the list holds the enum members
            // themselves, matching the casts in the mode handlers.
            m_ScreenSaverModeList.DataSource = Enum.GetValues(typeof(EnumScreenSaverMode));

            m_ScreenSaverModeList.SelectedValueChanged += m_ScreenSaverModeList_SelectedValueChanged;

            m_ScreenSaverTimeoutValue.Minimum = 1;
            m_ScreenSaverTimeoutValue.Maximum = 3600;

            m_ScreenSaverTimeoutValue.ValueChanged += m_ScreenSaverTimeoutValue_ValueChanged;

            m_KeyRepeatRateValue.Minimum = 0;
            m_KeyRepeatRateValue.Maximum = 20;

            m_KeyRepeatRateValue.ValueChanged += m_KeyRepeatRateValue_ValueChanged;

            m_KeyRepeatDelayValue.Minimum = 200;
            m_KeyRepeatDelayValue.Maximum = 2000;

            m_KeyRepeatDelayValue.ValueChanged += m_KeyRepeatDelayValue_ValueChanged;

            m_BrightnessChkBox.CheckedChanged += m_BrightnessChkBox_CheckedChanged;

            m_ContrastChkBox.CheckedChanged += m_ContrastChkBox_CheckedChanged;

            m_ScreenSaverModeChkBox.CheckedChanged += m_ScreenSaverModeChkBox_CheckedChanged;

            m_ScreenSaverTimeoutChkBox.CheckedChanged += m_ScreenSaverTimeoutChkBox_CheckedChanged;

            m_KeyRepeatDelayChkBox.CheckedChanged += m_KeyRepeatDelayChkBox_CheckedChanged;

            m_KeyRepeatRateChkBox.CheckedChanged += m_KeyRepeatRateChkBox_CheckedChanged;

            #endregion

            // Cleared only at the end, so all of the setup above stays silent.
            m_Initializing = false;
        }

        /// <summary>
        /// Sends the picked background color as a palette value. ColorPalette.TranslateColor turns
        /// the picker's Color into the stored uint, and UpdateDesignTimeUI uses the reverse
        /// conversion.
        /// </summary>
        private void m_DefaultScreenBackgroundColorPickerControl_ValueChanged(object sender, EventArgs e)
        {
            if (m_Initializing)
            {
                return;
            }

            uint value = ColorPalette.TranslateColor(m_DefaultScreenBackgroundColorPickerControl.ColorValue);
            // Only an accepted write updates the cache. With no service or a rejection, the
            // refresh restores the picker from the cache under m_Initializing, so this handler is
            // not re-entered.
            if (m_Service != null && m_Service.SetDesigntimeProperty("DefaultScreenBackgroundColor", value))
            {
                m_DesigntimeSettings.DefaultScreenBackgroundColor = value;
            }
            else
            {
                UpdateDesignTimeUI();
            }
        }

        /// <summary>
        /// Same accept-or-restore flow as the background color handler, applied to the default font
        /// color.
        /// </summary>
        private void m_DefaultFontColorPickerControl_ValueChanged(object sender, EventArgs e)
        {
            if (m_Initializing)
            {
                return;
            }

            uint value = ColorPalette.TranslateColor(m_DefaultFontColorPickerControl.ColorValue);
            if (m_Service != null && m_Service.SetDesigntimeProperty("DefaultFontColor", value))
            {
                m_DesigntimeSettings.DefaultFontColor = value;
            }
            else
            {
                UpdateDesignTimeUI();
            }
        }

        /// <summary>
        /// Call after construction and before the editor is used. It pulls the design-time values
        /// into the cache when a service exists, then copies both caches into the controls. Runtime
        /// values are read from the ApplicationConfigService as it stands, not from the service.
        /// </summary>
        public void InitializeEditor()
        {
            if (m_Service != null)
            {
                // The cache is passed by reference, so the service may fill it in place or replace
                // it with another instance.
                m_Service.GetDesigntimeProperties(ref m_DesigntimeSettings);
            }

            UpdateDesignTimeUI();
            UpdateRunTimeUI();
        }

        /// <summary>
        /// Copies the design-time cache into the controls under m_Initializing, so the resulting
        /// change events are ignored. It is also the revert path for every rejected design-time
        /// edit.
        /// </summary>
        private void UpdateDesignTimeUI()
        {
            m_Initializing = true;

            // Each assignment has its own try block. One bad value, such as a font size of 4 below
            // the minimum of 8, leaves that control unchanged while the later ones still load.
            try
            {
                m_DefaultFontSizeValue.Value = m_DesigntimeSettings.DefaultFontSize;
            }
            catch (Exception)
            {
                //
                // Exception must be ignored in oder not 
                // to log PVcMessage for each number changed 
                //
            }

            try
            {
                // A name absent from the bound font list is not selected, and the combo box keeps
                // its previous item.
                m_DefaultFontNameList.SelectedItem = m_DesigntimeSettings.DefaultFontName;
            }
            catch (Exception)
            {
                //
                // Exception must be ignored in oder not 
                // to log PVcMessage for each number changed 
                //
            }

            try
            {
                m_DefaultAlignmentList.SelectedItem = m_DesigntimeSettings.DefaultAlignment;
            }
            catch (Exception)
            {
                //
                // Exception must be ignored in oder not 
                // to log PVcMessage for each number changed 
                //
            }

            try
            {
                // The stored uint is converted back into a Color for the picker. If the conversion
                // throws, the picker keeps its current color.
                m_DefaultScreenBackgroundColorPickerControl.ColorValue =
                    ColorPalette.TranslateColor(m_DesigntimeSettings.DefaultScreenBackgroundColor);
            }
            catch (Exception)
            {
                //
                // Exception must be ignored in oder not 
                // to log PVcMessage for each number changed 
                //
            }

            try
            {
                m_DefaultFontColorPickerControl.ColorValue =
                    ColorPalette.TranslateColor(m_DesigntimeSettings.DefaultFontColor);
            }
            catch (Exception)
            {
                //
                // Exception must be ignored in oder not 
                // to log PVcMessage for each number changed 
                //
            }

            // Plain bool assignments cannot fail, so these three need no try block.
            m_DefaultFontBoldChkBox.Checked = m_DesigntimeSettings.DefaultFontBold;
            m_DefaultFontItalicChkBox.Checked = m_DesigntimeSettings.DefaultFontItalic;
            m_DefaultFontUnderlineChkBox.Checked = m_DesigntimeSettings.DefaultFontUnderline;

            m_Initializing = false;
        }

        /// <summary>
        /// Rebuilds the runtime panel from the ApplicationConfigService. Each override box is
        /// enabled only while first-load is on and ticked only when its property has a value; each
        /// spinner or list is editable only when both hold. For example, first-load on with
        /// Brightness null gives an enabled, unticked brightness box and a disabled spinner showing
        /// 100.
        /// </summary>
        private void UpdateRunTimeUI()
        {
            m_Initializing = true;

            m_BrightnessChkBox.Enabled = m_AppConfigService.IsSetTerminalOnFirstLoad;
            m_BrightnessChkBox.Checked = m_AppConfigService.Brightness.HasValue;

            m_ContrastChkBox.Enabled = m_AppConfigService.IsSetTerminalOnFirstLoad;
            m_ContrastChkBox.Checked = m_AppConfigService.Contrast.HasValue;

            m_ScreenSaverModeChkBox.Enabled = m_AppConfigService.IsSetTerminalOnFirstLoad;
            m_ScreenSaverModeChkBox.Checked = m_AppConfigService.ScreenSaverMode.HasValue;

            m_ScreenSaverTimeoutChkBox.Enabled = m_AppConfigService.IsSetTerminalOnFirstLoad;
            m_ScreenSaverTimeoutChkBox.Checked = m_AppConfigService.ScreenSaverTimeout.HasValue;

            m_KeyRepeatDelayChkBox.Enabled = m_AppConfigService.IsSetTerminalOnFirstLoad;
            m_KeyRepeatDelayChkBox.Checked = m_AppConfigService.KeyRepeatDelay.HasValue;

            m_KeyRepeatRateChkBox.Enabled = m_AppConfigService.IsSetTerminalOnFirstLoad;
            m_KeyRepeatRateChkBox.Checked = m_AppConfigService.KeyRepeatRate.HasValue;

            // Reads back the Checked values set just above, so each value control follows its own
            // box.
            m_BrightnessValue.Enabled = m_AppConfigService.IsSetTerminalOnFirstLoad && m_BrightnessChkBox.Checked;
            m_ContrastValue.Enabled = m_AppConfigService.IsSetTerminalOnFirstLoad && m_ContrastChkBox.Checked;
            m_ScreenSaverModeList.Enabled = m_AppConfigService.IsSetTerminalOnFirstLoad && m_ScreenSaverModeChkBox.Checked;
            m_ScreenSaverTimeoutValue.Enabled = m_AppConfigService.IsSetTerminalOnFirstLoad && m_ScreenSaverTimeoutChkBox.Checked;
            m_KeyRepeatDelayValue.Enabled = m_AppConfigService.IsSetTerminalOnFirstLoad && m_KeyRepeatDelayChkBox.Checked;
            m_KeyRepeatRateValue.Enabled = m_AppConfigService.IsSetTerminalOnFirstLoad && m_KeyRepeatRateChkBox.Checked;
            
            // Values are written after the enabled and checked states. Because m_Initializing is
            // set, none of these assignments reaches a handler.
            m_SetRTOnFirstLoadChkBox.Checked = m_AppConfigService.IsSetTerminalOnFirstLoad;

            //
            // Properties are identified but unchecked, set default property values.
            //

            m_BrightnessValue.Value = m_AppConfigService.Brightness.HasValue ? m_AppConfigService.Brightness.Value : 100;
            m_ContrastValue.Value = m_AppConfigService.Contrast.HasValue ? m_AppConfigService.Contrast.Value : 100;

            m_ScreenSaverModeList.SelectedItem = m_AppConfigService.ScreenSaverMode.HasValue ?
                m_AppConfigService.ScreenSaverMode.Value : EnumScreenSaverMode.ENABLE_SS;

            // An absent timeout shows 600, the same value the timeout box stores when ticked, so
            // ticking a box does not visibly change its spinner.
            m_ScreenSaverTimeoutValue.Value = m_AppConfigService.ScreenSaverTimeout.HasValue ? m_AppConfigService.ScreenSaverTimeout.Value : 600;
            
            m_KeyRepeatRateValue.Value = m_AppConfigService.KeyRepeatRate.HasValue ? m_AppConfigService.KeyRepeatRate.Value : 0;
            
            m_KeyRepeatDelayValue.Value = m_AppConfigService.KeyRepeatDelay.HasValue ? m_AppConfigService.KeyRepeatDelay.Value : 375;

            m_Initializing = false;
        }

        /// <summary>
        /// The spinner's decimal is cast to uint, dropping any fraction; the 8..440 range keeps it
        /// positive.
        /// </summary>
        private void m_DefaultFontSizeValue_ValueChanged(object sender, EventArgs e)
        {
            if (m_Initializing)
            {
                return;
            }

            var value = (uint)m_DefaultFontSizeValue.Value;
            if (m_Service != null && m_Service.SetDesigntimeProperty("DefaultFontSize", value))
            {
                m_DesigntimeSettings.DefaultFontSize = value;
            }
            else
            {
                UpdateDesignTimeUI();
            }
        }

        /// <summary>
        /// The bound items are font name strings, so SelectedItem is cast straight to string. A
        /// rejection restores the previous name from the cache.
        /// </summary>
        private void m_DefaultFontNameList_SelectedValueChanged(object sender, EventArgs e)
        {
            if (m_Initializing)
            {
                return;
            }

            string value = ((string)m_DefaultFontNameList.SelectedItem);
            if (m_Service != null && m_Service.SetDesigntimeProperty("DefaultFontName", value))
            {
                m_DesigntimeSettings.DefaultFontName = value;
            }
            else
            {
                UpdateDesignTimeUI();
            }
        }

        /// <summary>
        /// Unboxes the selected EnumAlignment and sends it as DefaultAlignment.
        /// </summary>
        private void m_DefaultAlignmentList_SelectedValueChanged(object sender, EventArgs e)
        {
            if (m_Initializing)
            {
                return;
            }

            var value = (EnumAlignment)m_DefaultAlignmentList.SelectedItem;
            if (m_Service != null && m_Service.SetDesigntimeProperty("DefaultAlignment", value))
            {
                m_DesigntimeSettings.DefaultAlignment = value;
            }
            else
            {
                UpdateDesignTimeUI();
            }
        }

        /// <summary>
        /// The bold, italic and underline handlers each send one bool under its own property name
        /// and follow the same accept-or-restore flow.
        /// </summary>
        private void m_DefaultFontBoldChkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (m_Initializing)
            {
                return;
            }

            bool value = m_DefaultFontBoldChkBox.Checked;
            if (m_Service != null && m_Service.SetDesigntimeProperty("DefaultFontBold", value))
            {
                m_DesigntimeSettings.DefaultFontBold = value;
            }
            else
            {
                UpdateDesignTimeUI();
            }
        }

        private void m_DefaultFontItalicChkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (m_Initializing)
            {
                return;
            }

            bool value = m_DefaultFontItalicChkBox.Checked;
            if (m_Service != null && m_Service.SetDesigntimeProperty("DefaultFontItalic", value))
            {
                m_DesigntimeSettings.DefaultFontItalic = value;
            }
            else
            {
                UpdateDesignTimeUI();
            }
        }

        private void m_DefaultFontUnderlineChkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (m_Initializing)
            {
                return;
            }

            bool value = m_DefaultFontUnderlineChkBox.Checked;
            if (m_Service != null && m_Service.SetDesigntimeProperty("DefaultFontUnderline", value))
            {
                m_DesigntimeSettings.DefaultFontUnderline = value;
            }
            else
            {
                UpdateDesignTimeUI();
            }
        }

        /// <summary>
        /// Switches the runtime first-load override on or off. When the service accepts turning it
        /// off, every runtime property listed below is deleted by passing null, including network
        /// and IP properties that have no control in this editor. The panel is then refreshed and
        /// listeners are told, whether or not the service accepted the change.
        /// </summary>
        private void m_SetRTOnFirstLoadChkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (m_Initializing)
            {
                return;
            }

            bool value = m_SetRTOnFirstLoadChkBox.Checked;
            // Delete requests are sent only after the service accepts the new flag value; a
            // rejection skips them all.
            if (m_Service != null && m_Service.SetRuntimeProperty("IsSetTerminalOnFirstLoad", value))
            {
                m_AppConfigService.IsSetTerminalOnFirstLoad = value;

                // Turning the setting on deletes nothing, so existing overrides stay and become
                // editable again after the refresh.
                if (!value)
                {
                    //
                    // There must be a configuration property delete request in order to preserve
                    // in-memory and configuration consistency, i.e., applied by core.
                    //

                    if (m_Service.SetRuntimeProperty("Brightness", null))
                    {
                        // Each delete is checked separately. A rejected delete leaves its
                        // in-memory value in place, so after the refresh its box stays ticked but
                        // disabled.
                        m_AppConfigService.Brightness = null;
                    }

                    if (m_Service.SetRuntimeProperty("Contrast", null))
                    {
                        m_AppConfigService.Contrast = null;
                    }

                    if (m_Service.SetRuntimeProperty("ScreenSaverMode", null))
                    {
                        m_AppConfigService.ScreenSaverMode = null;

                    }

                    if (m_Service.SetRuntimeProperty("ScreenSaverTimeout", null))
                    {
                        m_AppConfigService.ScreenSaverTimeout = null;
                    }

                    if (m_Service.SetRuntimeProperty("KeyRepeatRate", null))
                    {
                        m_AppConfigService.KeyRepeatRate = null;
                    }

                    if (m_Service.SetRuntimeProperty("KeyRepeatDelay", null))
                    {
                        m_AppConfigService.KeyRepeatDelay = null;
                    }

                    if (m_Service.SetRuntimeProperty("NetworkDevName", null))
                    {
                        m_AppConfigService.NetworkDevName = null;
                    }


                    if (m_Service.SetRuntimeProperty("USBIPAddress", null))
                    {
                        m_AppConfigService.USBIPAddress = null;
                    }

                    if (m_Service.SetRuntimeProperty("USBIPSubnet", null))
                    {
                        m_AppConfigService.USBIPSubnet = null;
                    }

                    if (m_Service.SetRuntimeProperty("USBIPDefaultGateway", null))
                    {
                        m_AppConfigService.USBIPDefaultGateway = null;
                    }
                    if (m_Service.SetRuntimeProperty("StaticIPDhcp", null))
                    {
                        m_AppConfigService.StaticIPDhcp = null;
                    }

                    if (m_Service.SetRuntimeProperty("StaticIPAddress", null))
                    {
                        m_AppConfigService.StaticIPAddress = null;
                    }

                    if (m_Service.SetRuntimeProperty("StaticIPSubnet", null))
                    {
                        m_AppConfigService.StaticIPSubnet = null;
                    }


                    if (m_Service.SetRuntimeProperty("StaticIPDefaultGateway", null))
                    {
                        m_AppConfigService.StaticIPDefaultGateway = null;
                    }
                }
            }

            // Runs in every case. After acceptance it enables or greys out the override controls
            // to match; after rejection it returns the first-load box to the stored value.
            UpdateRunTimeUI();

            // Raised after the refresh even when the service rejected the change, so a listener
            // sees the state the panel now shows.
            if (IsSetTerminalOnFirstLoadValueChanged != null)
            {
                //
                // After adding or deleting from this list during the event,
                // GetInvocationList returns a new array, and the added or deleted
                // delegates will have no effect on the invoked list.
                //
                foreach (EventHandler eventHandler in IsSetTerminalOnFirstLoadValueChanged.GetInvocationList())
                {
                    try
                    {
                        eventHandler.Invoke(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                        //
                        // If any method in the list throws an exception, the CLR stops running the list
                        // and this method. To prevent the showing of the last error while we iterate the
                        // events handled, the exception is catched by empty statement.
                        //
                    }
                }
            }
        }

        /// <summary>
        /// Runtime value handlers follow the design-time pattern but restore from the
        /// ApplicationConfigService through UpdateRunTimeUI. The spinner is enabled only while its
        /// box is ticked, so a value sent here replaces an override that already exists.
        /// </summary>
        private void m_BrightnessValue_ValueChanged(object sender, EventArgs e)
        {
            if (m_Initializing)
            {
                return;
            }

            // Cast from decimal to uint; the 1..100 range keeps it in bounds.
            var value = (uint)m_BrightnessValue.Value;
            if (m_Service != null && m_Service.SetRuntimeProperty("Brightness", value))
            {
                m_AppConfigService.Brightness = value;
            }
            else
            {
                // On rejection the spinner returns to the stored brightness, or to 100 when none
                // is stored.
                UpdateRunTimeUI();
            }
        }

        private void m_ContrastValue_ValueChanged(object sender, EventArgs e)
        {
            if (m_Initializing)
            {
                return;
            }

            var value = (uint)m_ContrastValue.Value;
            if (m_Service != null && m_Service.SetRuntimeProperty("Contrast", value))
            {
                m_AppConfigService.Contrast = value;
            }
            else
            {
                UpdateRunTimeUI();
            }
        }

        /// <summary>
        /// Unboxes the selected EnumScreenSaverMode from the enum-bound list.
        /// </summary>
        private void m_ScreenSaverModeList_SelectedValueChanged(object sender, EventArgs e)
        {
            if (m_Initializing)
            {
                return;
            }

            var value = (EnumScreenSaverMode)m_ScreenSaverModeList.SelectedItem;
            if (m_Service != null && m_Service.SetRuntimeProperty("ScreenSaverMode", value))
            {
                m_AppConfigService.ScreenSaverMode = value;
            }
            else
            {
                UpdateRunTimeUI();
            }
        }

        /// <summary>
        /// The timeout lies in the 1..3600 range set in the constructor and is cast to uint.
        /// </summary>
        private void m_ScreenSaverTimeoutValue_ValueChanged(object sender, EventArgs e)
        {
            if (m_Initializing)
            {
                return;
            }

            var value = (uint)m_ScreenSaverTimeoutValue.Value;
            if (m_Service != null && m_Service.SetRuntimeProperty("ScreenSaverTimeout", value))
            {
                m_AppConfigService.ScreenSaverTimeout = value;
            }
            else
            {
                UpdateRunTimeUI();
            }
        }

        /// <summary>
        /// The rate may be 0, the lowest value of its 0..20 range and also the value stored when
        /// its box is ticked.
        /// </summary>
        private void m_KeyRepeatRateValue_ValueChanged(object sender, EventArgs e)
        {
            if (m_Initializing)
            {
                return;
            }

            var value = (uint)m_KeyRepeatRateValue.Value;
            if (m_Service != null && m_Service.SetRuntimeProperty("KeyRepeatRate", value))
            {
                m_AppConfigService.KeyRepeatRate = value;
            }
            else
            {
                UpdateRunTimeUI();
            }
        }

        /// <summary>
        /// The delay lies in the 200..2000 range. A rejection restores the stored delay, or 375
        /// when none is stored.
        /// </summary>
        private void m_KeyRepeatDelayValue_ValueChanged(object sender, EventArgs e)
        {
            if (m_Initializing)
            {
                return;
            }

            var value = (uint)m_KeyRepeatDelayValue.Value;
            if (m_Service != null && m_Service.SetRuntimeProperty("KeyRepeatDelay", value))
            {
                m_AppConfigService.KeyRepeatDelay = value;
            }
            else
            {
                UpdateRunTimeUI();
            }
        }

        /// <summary>
        /// Ticking the box stores 0 so that the override exists with a concrete value matching the
        /// displayed fallback. Unticking deletes the property. The in-memory value is changed only
        /// when the service accepts the change.
        /// </summary>
        private void m_KeyRepeatRateChkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (m_Initializing)
            {
                return;
            }

            //
            // To override the setting, a value must be given. Otherwise, the property is removed.
            //
            uint? value = null;
            if (m_KeyRepeatRateChkBox.Checked)
            {
                value = 0;
            }

            // Memory changes only when the service accepts the change; else the refresh below
            // puts the box back.
            if (m_Service != null && m_Service.SetRuntimeProperty("KeyRepeatRate", value))
            {
                m_AppConfigService.KeyRepeatRate = value;
            }

            UpdateRunTimeUI();
        }

        /// <summary>
        /// Ticking stores 375, the same delay UpdateRunTimeUI shows when none is stored, so the
        /// spinner value does not jump. Unticking deletes the override.
        /// </summary>
        private void m_KeyRepeatDelayChkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (m_Initializing)
            {
                return;
            }

            //
            // To override the setting, a value must be given. Otherwise, the property is removed.
            //
            uint? value = null;
            if (m_KeyRepeatDelayChkBox.Checked)
            {
                value = 375;
            }

            // Memory changes only when the service accepts the change; else the refresh below
            // puts the box back.
            if (m_Service != null && m_Service.SetRuntimeProperty("KeyRepeatDelay", value))
            {
                m_AppConfigService.KeyRepeatDelay = value;
            }

            UpdateRunTimeUI();
        }

        /// <summary>
        /// Ticking stores a 600 timeout, matching the displayed fallback; the refresh then enables
        /// the timeout spinner.
        /// </summary>
        private void m_ScreenSaverTimeoutChkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (m_Initializing)
            {
                return;
            }

            //
            // To override the setting, a value must be given. Otherwise, the property is removed.
            //
            uint? value = null;
            if (m_ScreenSaverTimeoutChkBox.Checked)
            {
                value = 600;
            }

            // Memory changes only when the service accepts the change; else the refresh below
            // puts the box back.
            if (m_Service != null && m_Service.SetRuntimeProperty("ScreenSaverTimeout", value))
            {
                m_AppConfigService.ScreenSaverTimeout = value;
            }

            UpdateRunTimeUI();
        }

        /// <summary>
        /// Ticking stores ENABLE_SS, the mode the list already shows when no mode is stored.
        /// Unticking deletes the mode override.
        /// </summary>
        private void m_ScreenSaverModeChkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (m_Initializing)
            {
                return;
            }

            //
            // To override the setting, a value must be given. Otherwise, the property is removed.
            //
            EnumScreenSaverMode? value = null;
            if (m_ScreenSaverModeChkBox.Checked)
            {
                value = EnumScreenSaverMode.ENABLE_SS;
            }

            // Memory changes only when the service accepts the change; else the refresh below
            // puts the box back.
            if (m_Service != null && m_Service.SetRuntimeProperty("ScreenSaverMode", value))
            {
                m_AppConfigService.ScreenSaverMode = value;
            }

            UpdateRunTimeUI();
        }

        /// <summary>
        /// Ticking stores contrast 100, the top of its 1..100 range and the displayed fallback.
        /// Unticking deletes the override.
        /// </summary>
        private void m_ContrastChkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (m_Initializing)
            {
                return;
            }

            //
            // To override the setting, a value must be given. Otherwise, the property is removed.
            //
            uint? value = null;
            if (m_ContrastChkBox.Checked)
            {
                value = 100;
            }

            // Memory changes only when the service accepts the change; else the refresh below
            // puts the box back.
            if (m_Service != null && m_Service.SetRuntimeProperty("Contrast", value))
            {
                m_AppConfigService.Contrast = value;
            }

            UpdateRunTimeUI();
        }

        /// <summary>
        /// Ticking stores brightness 100, matching the displayed fallback. Unticking sends null to
        /// delete the override.
        /// </summary>
        private void m_BrightnessChkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (m_Initializing)
            {
                return;
            }

            //
            // To override the setting, a value must be given. Otherwise, the property is removed.
            //
            uint? value = null;
            if (m_BrightnessChkBox.Checked)
            {
                value = 100;
            }

            // Memory changes only when the service accepts the change; else the refresh below
            // puts the box back.
            if (m_Service != null && m_Service.SetRuntimeProperty("Brightness", value))
            {
                m_AppConfigService.Brightness = value;
            }

            // Also runs after acceptance, so the brightness spinner is enabled or disabled to
            // follow the box.
            UpdateRunTimeUI();
        }

        #endregion

        #region Events\EventArgs

        /// <summary>
        /// Raised by the first-load handler after each user change of that box, once the panel is
        /// refreshed. Each subscriber is called separately with this editor as sender.
        /// </summary>
        public event EventHandler IsSetTerminalOnFirstLoadValueChanged;

        #endregion

        #endregion

        #region Component Designer

        /// <summary>
        /// Releases the designer container's components, then lets the base class dispose the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and arranges the controls, taking text, sizes and positions from the resource
        /// file. Layout is suspended while children are added, and numeric controls are wrapped in
        /// BeginInit and EndInit. No change handlers are attached here, and both color pickers
        /// start at red until values are loaded.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SettingsEditor));
            m_MainPanel = new Panel();
            m_TableLayoutPanel = new TableLayoutPanel();
            m_RunTimePanel = new Panel();
            m_SetRTOnFirstLoadChkBox = new CheckBox();
            label3 = new Label();
            m_InputDevicesGrpBox = new GroupBox();
            tableLayoutPanel3 = new TableLayoutPanel();
            m_KeyRepeatRateChkBox = new CheckBox();
            m_KeyRepeatDelayValue = new NumericUpDown();
            m_KeyRepeatDelayChkBox = new CheckBox();
            m_KeyRepeatRateValue = new NumericUpDown();
            label16 = new Label();
            label17 = new Label();
            m_DisplayGrpBox = new GroupBox();
            tableLayoutPanel2 = new TableLayoutPanel();
            m_ScreenSaverTimeoutValue = new NumericUpDown();
            m_ScreenSaverTimeoutChkBox = new CheckBox();
            m_ScreenSaverModeList = new ComboBox();
            m_ContrastValue = new NumericUpDown();
            m_BrightnessChkBox = new CheckBox();
            m_BrightnessValue = new NumericUpDown();
            m_ScreenSaverModeChkBox = new CheckBox();
            m_ContrastChkBox = new CheckBox();
            label15 = new Label();
            label12 = new Label();
            label14 = new Label();
            label13 = new Label();
            label2 = new Label();
            m_DesignTimePanel = new Panel();
            m_ScreenGrpBox = new GroupBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            label4 = new Label();
            m_DefaultFontColorPickerControl = new ColorPickerControl();
            m_DefaultFontSizeValue = new NumericUpDown();
            m_DefaultFontUnderlineChkBox = new CheckBox();
            m_DefaultScreenBackgroundColorPickerControl = new ColorPickerControl();
            m_DefaultFontItalicChkBox = new CheckBox();
            label5 = new Label();
            m_DefaultFontBoldChkBox = new CheckBox();
            label6 = new Label();
            m_DefaultAlignmentList = new ComboBox();
            label7 = new Label();
            m_DefaultFontNameList = new ComboBox();
            label8 = new Label();
            label11 = new Label();
            label9 = new Label();
            label10 = new Label();
            label1 = new Label();
            m_MainPanel.SuspendLayout();
            m_TableLayoutPanel.SuspendLayout();
            m_RunTimePanel.SuspendLayout();
            m_InputDevicesGrpBox.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            ((ISupportInitialize)m_KeyRepeatDelayValue).BeginInit();
            ((ISupportInitialize)m_KeyRepeatRateValue).BeginInit();
            m_DisplayGrpBox.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            ((ISupportInitialize)m_ScreenSaverTimeoutValue).BeginInit();
            ((ISupportInitialize)m_ContrastValue).BeginInit();
            ((ISupportInitialize)m_BrightnessValue).BeginInit();
            m_DesignTimePanel.SuspendLayout();
            m_ScreenGrpBox.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)m_DefaultFontSizeValue).BeginInit();
            SuspendLayout();
            //
            // m_MainPanel
            //
            m_MainPanel.Controls.Add(m_TableLayoutPanel);
            resources.ApplyResources(m_MainPanel, "m_MainPanel");
            m_MainPanel.Name = "m_MainPanel";
            //
            // m_TableLayoutPanel
            //
            resources.ApplyResources(m_TableLayoutPanel, "m_TableLayoutPanel");
            m_TableLayoutPanel.Controls.Add(m_RunTimePanel, 1, 0);
            m_TableLayoutPanel.Controls.Add(m_DesignTimePanel, 0, 0);
            m_TableLayoutPanel.Name = "m_TableLayoutPanel";
            //
            // m_RunTimePanel
            //
            resources.ApplyResources(m_RunTimePanel, "m_RunTimePanel");
            m_RunTimePanel.Controls.Add(m_SetRTOnFirstLoadChkBox);
            m_RunTimePanel.Controls.Add(label3);
            m_RunTimePanel.Controls.Add(m_InputDevicesGrpBox);
            m_RunTimePanel.Controls.Add(m_DisplayGrpBox);
            m_RunTimePanel.Controls.Add(label2);
            m_RunTimePanel.Name = "m_RunTimePanel";
            //
            // m_SetRTOnFirstLoadChkBox
            //
            resources.ApplyResources(m_SetRTOnFirstLoadChkBox, "m_SetRTOnFirstLoadChkBox");
            m_SetRTOnFirstLoadChkBox.Name = "m_SetRTOnFirstLoadChkBox";
            m_SetRTOnFirstLoadChkBox.UseVisualStyleBackColor = true;
            //
            // label3
            //
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            //
            // m_InputDevicesGrpBox
            //
            resources.ApplyResources(m_InputDevicesGrpBox, "m_InputDevicesGrpBox");
            m_InputDevicesGrpBox.Controls.Add(tableLayoutPanel3);
            m_InputDevicesGrpBox.Name = "m_InputDevicesGrpBox";
            m_InputDevicesGrpBox.TabStop = false;
            //
            // tableLayoutPanel3
            //
            resources.ApplyResources(tableLayoutPanel3, "tableLayoutPanel3");
            tableLayoutPanel3.Controls.Add(m_KeyRepeatRateChkBox, 0, 0);
            tableLayoutPanel3.Controls.Add(m_KeyRepeatDelayValue, 2, 1);
            tableLayoutPanel3.Controls.Add(m_KeyRepeatDelayChkBox, 0, 1);
            tableLayoutPanel3.Controls.Add(m_KeyRepeatRateValue, 2, 0);
            tableLayoutPanel3.Controls.Add(label16, 1, 0);
            tableLayoutPanel3.Controls.Add(label17, 1, 1);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            //
            // m_KeyRepeatRateChkBox
            //
            resources.ApplyResources(m_KeyRepeatRateChkBox, "m_KeyRepeatRateChkBox");
            m_KeyRepeatRateChkBox.Name = "m_KeyRepeatRateChkBox";
            m_KeyRepeatRateChkBox.UseVisualStyleBackColor = true;
            //
            // m_KeyRepeatDelayValue
            //
            resources.ApplyResources(m_KeyRepeatDelayValue, "m_KeyRepeatDelayValue");
            m_KeyRepeatDelayValue.Name = "m_KeyRepeatDelayValue";
            //
            // m_KeyRepeatDelayChkBox
            //
            resources.ApplyResources(m_KeyRepeatDelayChkBox, "m_KeyRepeatDelayChkBox");
            m_KeyRepeatDelayChkBox.Name = "m_KeyRepeatDelayChkBox";
            m_KeyRepeatDelayChkBox.UseVisualStyleBackColor = true;
            //
            // m_KeyRepeatRateValue
            //
            resources.ApplyResources(m_KeyRepeatRateValue, "m_KeyRepeatRateValue");
            m_KeyRepeatRateValue.Name = "m_KeyRepeatRateValue";
            //
            // label16
            //
            resources.ApplyResources(label16, "label16");
            label16.Name = "label16";
            //
            // label17
            //
            resources.ApplyResources(label17, "label17");
            label17.Name = "label17";
            //
            // m_DisplayGrpBox
            //
            resources.ApplyResources(m_DisplayGrpBox, "m_DisplayGrpBox");
            m_DisplayGrpBox.Controls.Add(tableLayoutPanel2);
            m_DisplayGrpBox.Name = "m_DisplayGrpBox";
            m_DisplayGrpBox.TabStop = false;
            //
            // tableLayoutPanel2
            //
            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel2.Controls.Add(m_ScreenSaverTimeoutValue, 2, 3);
            tableLayoutPanel2.Controls.Add(m_ScreenSaverTimeoutChkBox, 0, 3);
            tableLayoutPanel2.Controls.Add(m_ScreenSaverModeList, 2, 2);
            tableLayoutPanel2.Controls.Add(m_ContrastValue, 2, 1);
            tableLayoutPanel2.Controls.Add(m_BrightnessChkBox, 0, 0);
            tableLayoutPanel2.Controls.Add(m_BrightnessValue, 2, 0);
            tableLayoutPanel2.Controls.Add(m_ScreenSaverModeChkBox, 0, 2);
            tableLayoutPanel2.Controls.Add(m_ContrastChkBox, 0, 1);
            tableLayoutPanel2.Controls.Add(label15, 1, 3);
            tableLayoutPanel2.Controls.Add(label12, 1, 0);
            tableLayoutPanel2.Controls.Add(label14, 1, 2);
            tableLayoutPanel2.Controls.Add(label13, 1, 1);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            //
            // m_ScreenSaverTimeoutValue
            //
            resources.ApplyResources(m_ScreenSaverTimeoutValue, "m_ScreenSaverTimeoutValue");
            m_ScreenSaverTimeoutValue.Name = "m_ScreenSaverTimeoutValue";
            //
            // m_ScreenSaverTimeoutChkBox
            //
            resources.ApplyResources(m_ScreenSaverTimeoutChkBox, "m_ScreenSaverTimeoutChkBox");
            m_ScreenSaverTimeoutChkBox.Name = "m_ScreenSaverTimeoutChkBox";
            m_ScreenSaverTimeoutChkBox.UseVisualStyleBackColor = true;
            //
            // m_ScreenSaverModeList
            //
            resources.ApplyResources(m_ScreenSaverModeList, "m_ScreenSaverModeList");
            m_ScreenSaverModeList.DropDownStyle = ComboBoxStyle.DropDownList;
            m_ScreenSaverModeList.FormattingEnabled = true;
            m_ScreenSaverModeList.Name = "m_ScreenSaverModeList";
            //
            // m_ContrastValue
            //
            resources.ApplyResources(m_ContrastValue, "m_ContrastValue");
            m_ContrastValue.Name = "m_ContrastValue";
            //
            // m_BrightnessChkBox
            //
            resources.ApplyResources(m_BrightnessChkBox, "m_BrightnessChkBox");
            m_BrightnessChkBox.Name = "m_BrightnessChkBox";
            m_BrightnessChkBox.UseVisualStyleBackColor = true;
            //
            // m_BrightnessValue
            //
            resources.ApplyResources(m_BrightnessValue, "m_BrightnessValue");
            m_BrightnessValue.Name = "m_BrightnessValue";
            //
            // m_ScreenSaverModeChkBox
            //
            resources.ApplyResources(m_ScreenSaverModeChkBox, "m_ScreenSaverModeChkBox");
            m_ScreenSaverModeChkBox.Name = "m_ScreenSaverModeChkBox";
            m_ScreenSaverModeChkBox.UseVisualStyleBackColor = true;
            //
            // m_ContrastChkBox
            //
            resources.ApplyResources(m_ContrastChkBox, "m_ContrastChkBox");
            m_ContrastChkBox.Name = "m_ContrastChkBox";
            m_ContrastChkBox.UseVisualStyleBackColor = true;
            //
            // label15
            //
            resources.ApplyResources(label15, "label15");
            label15.Name = "label15";
            //
            // label12
            //
            resources.ApplyResources(label12, "label12");
            label12.Name = "label12";
            //
            // label14
            //
            resources.ApplyResources(label14, "label14");
            label14.Name = "label14";
            //
            // label13
            //
            resources.ApplyResources(label13, "label13");
            label13.Name = "label13";
            //
            // label2
            //
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            //
            // m_DesignTimePanel
            //
            resources.ApplyResources(m_DesignTimePanel, "m_DesignTimePanel");
            m_DesignTimePanel.Controls.Add(m_ScreenGrpBox);
            m_DesignTimePanel.Controls.Add(label1);
            m_DesignTimePanel.Name = "m_DesignTimePanel";
            //
            // m_ScreenGrpBox
            //
            resources.ApplyResources(m_ScreenGrpBox, "m_ScreenGrpBox");
            m_ScreenGrpBox.Controls.Add(tableLayoutPanel1);
            m_ScreenGrpBox.Name = "m_ScreenGrpBox";
            m_ScreenGrpBox.TabStop = false;
            //
            // tableLayoutPanel1
            //
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(label4, 0, 0);
            tableLayoutPanel1.Controls.Add(m_DefaultFontColorPickerControl, 1, 7);
            tableLayoutPanel1.Controls.Add(m_DefaultFontSizeValue, 1, 0);
            tableLayoutPanel1.Controls.Add(m_DefaultFontUnderlineChkBox, 1, 6);
            tableLayoutPanel1.Controls.Add(m_DefaultScreenBackgroundColorPickerControl, 1, 1);
            tableLayoutPanel1.Controls.Add(m_DefaultFontItalicChkBox, 1, 5);
            tableLayoutPanel1.Controls.Add(label5, 0, 1);
            tableLayoutPanel1.Controls.Add(m_DefaultFontBoldChkBox, 1, 4);
            tableLayoutPanel1.Controls.Add(label6, 0, 2);
            tableLayoutPanel1.Controls.Add(m_DefaultAlignmentList, 1, 3);
            tableLayoutPanel1.Controls.Add(label7, 0, 3);
            tableLayoutPanel1.Controls.Add(m_DefaultFontNameList, 1, 2);
            tableLayoutPanel1.Controls.Add(label8, 0, 4);
            tableLayoutPanel1.Controls.Add(label11, 0, 7);
            tableLayoutPanel1.Controls.Add(label9, 0, 5);
            tableLayoutPanel1.Controls.Add(label10, 0, 6);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            //
            // label4
            //
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            //
            // m_DefaultFontColorPickerControl
            //
            resources.ApplyResources(m_DefaultFontColorPickerControl, "m_DefaultFontColorPickerControl");
            m_DefaultFontColorPickerControl.BorderStyle = BorderStyle.Fixed3D;
            m_DefaultFontColorPickerControl.ColorValue = Color.Red;
            m_DefaultFontColorPickerControl.Name = "m_DefaultFontColorPickerControl";
            //
            // m_DefaultFontSizeValue
            //
            resources.ApplyResources(m_DefaultFontSizeValue, "m_DefaultFontSizeValue");
            m_DefaultFontSizeValue.Name = "m_DefaultFontSizeValue";
            //
            // m_DefaultFontUnderlineChkBox
            //
            resources.ApplyResources(m_DefaultFontUnderlineChkBox, "m_DefaultFontUnderlineChkBox");
            m_DefaultFontUnderlineChkBox.Name = "m_DefaultFontUnderlineChkBox";
            m_DefaultFontUnderlineChkBox.UseVisualStyleBackColor = true;
            //
            // m_DefaultScreenBackgroundColorPickerControl
            //
            resources.ApplyResources(m_DefaultScreenBackgroundColorPickerControl, "m_DefaultScreenBackgroundColorPickerControl");
            m_DefaultScreenBackgroundColorPickerControl.BorderStyle = BorderStyle.Fixed3D;
            m_DefaultScreenBackgroundColorPickerControl.ColorValue = Color.Red;
            m_DefaultScreenBackgroundColorPickerControl.Name = "m_DefaultScreenBackgroundColorPickerControl";
            //
            // m_DefaultFontItalicChkBox
            //
            resources.ApplyResources(m_DefaultFontItalicChkBox, "m_DefaultFontItalicChkBox");
            m_DefaultFontItalicChkBox.Name = "m_DefaultFontItalicChkBox";
            m_DefaultFontItalicChkBox.UseVisualStyleBackColor = true;
            //
            // label5
            //
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            //
            // m_DefaultFontBoldChkBox
            //
            resources.ApplyResources(m_DefaultFontBoldChkBox, "m_DefaultFontBoldChkBox");
            m_DefaultFontBoldChkBox.Name = "m_DefaultFontBoldChkBox";
            m_DefaultFontBoldChkBox.UseVisualStyleBackColor = true;
            //
            // label6
            //
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            //
            // m_DefaultAlignmentList
            //
            resources.ApplyResources(m_DefaultAlignmentList, "m_DefaultAlignmentList");
            m_DefaultAlignmentList.DropDownStyle = ComboBoxStyle.DropDownList;
            m_DefaultAlignmentList.FormattingEnabled = true;
            m_DefaultAlignmentList.Name = "m_DefaultAlignmentList";
            //
            // label7
            //
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            //
            // m_DefaultFontNameList
            //
            resources.ApplyResources(m_DefaultFontNameList, "m_DefaultFontNameList");
            m_DefaultFontNameList.DropDownStyle = ComboBoxStyle.DropDownList;
            m_DefaultFontNameList.FormattingEnabled = true;
            m_DefaultFontNameList.Name = "m_DefaultFontNameList";
            //
            // label8
            //
            resources.ApplyResources(label8, "label8");
            label8.Name = "label8";
            //
            // label11
            //
            resources.ApplyResources(label11, "label11");
            label11.Name = "label11";
            //
            // label9
            //
            resources.ApplyResources(label9, "label9");
            label9.Name = "label9";
            //
            // label10
            //
            resources.ApplyResources(label10, "label10");
            label10.Name = "label10";
            //
            // label1
            //
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            //
            // SettingsEditor
            //
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Controls.Add(m_MainPanel);
            MinimumSize = new Size(800, 500);
            Name = "SettingsEditor";
            m_MainPanel.ResumeLayout(false);
            m_TableLayoutPanel.ResumeLayout(false);
            m_RunTimePanel.ResumeLayout(false);
            m_RunTimePanel.PerformLayout();
            m_InputDevicesGrpBox.ResumeLayout(false);
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            ((ISupportInitialize)m_KeyRepeatDelayValue).EndInit();
            ((ISupportInitialize)m_KeyRepeatRateValue).EndInit();
            m_DisplayGrpBox.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            ((ISupportInitialize)m_ScreenSaverTimeoutValue).EndInit();
            ((ISupportInitialize)m_ContrastValue).EndInit();
            ((ISupportInitialize)m_BrightnessValue).EndInit();
            m_DesignTimePanel.ResumeLayout(false);
            m_DesignTimePanel.PerformLayout();
            m_ScreenGrpBox.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)m_DefaultFontSizeValue).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
