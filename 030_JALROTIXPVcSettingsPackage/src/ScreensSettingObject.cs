/*
 * Shows the design-time default screen appearance (background, font, text colour, alignment) as an
 * object the Visual Studio property grid can edit. The constructor reads the current
 * DesigntimeSettings from the bridge service. Each property reads and writes one field of that
 * settings object. A real change is passed on to the handlers registered through SubscribeEvent.
 * OnPropertyChanged applies outside settings through the same setters and refreshes the grid,
 * while ReloadSettings re-reads from the service. The ICustomTypeDescriptor members fall back to
 * TypeDescriptor's default reflection on this class.
 */
#region Imports

using System;
using System.ComponentModel;
using System.Drawing.Design;
using ColorEditor = JALROTIX.PVcCommonLibrary.Designtime.ColorEditor;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using PVcBridgePackage.Interfaces;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.FileImport;
using JALROTIX.CommonLibrary.Utility;
using JALROTIX.PanelDeviceLibrary;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;
using JALROTIX.CommonLibrary.Runtime.SettingsManager;

#endregion
namespace JALROTIX.PVcSettingsPackage
{
    #region Enumerations

    #endregion

    #region Classes

    public class ScreensSettingObject : ICustomTypeDescriptor
    {
        #region Fields

        /// <summary>
        /// The settings object behind every property. It is passed by ref to the service, which may
        /// fill it in or assign another instance.
        /// </summary>
        DesigntimeSettings m_DesigntimeSettings;
        /// <summary>
        /// Multicast callback that receives the settings object after a stored change. It stays
        /// null until SubscribeEvent is called.
        /// </summary>
        PropertyEventHandler OnPropertyEventHandler;
        /// <summary>
        /// The bridge service cast to the settings manager. It is null when the service is missing
        /// or does not implement IPVcSettingsManager.
        /// </summary>
        IPVcSettingsManager m_service;

        #endregion

        #region Constructors

        /// <summary>
        /// When the service is unavailable, the properties show the values of a freshly constructed
        /// DesigntimeSettings.
        /// </summary>
        public ScreensSettingObject(IVisualStudioShell packageShell)
        {
            m_service =packageShell.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcSettingsManager;
            m_DesigntimeSettings = new DesigntimeSettings();
            if (m_service != null)
            {  
                m_service.GetDesigntimeProperties(ref m_DesigntimeSettings);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Hidden from the grid; it is only returned as the component name.
        /// </summary>
        [Browsable(false)]
        public string Name { get; set; }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        public uint BackColor
        {
            get { return m_DesigntimeSettings.DefaultScreenBackgroundColor; }
            // An equal value returns early, so assigning the current value never notifies
            // subscribers. Every setter below uses the same guard.
            set
            {
                if (m_DesigntimeSettings.DefaultScreenBackgroundColor == value) return;
                m_DesigntimeSettings.DefaultScreenBackgroundColor = value;
                NotifyPropertyChanged();
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontName")]
        [TypeConverter(typeof(FontNameConverter))]
        public string FontName
        {
            get { return m_DesigntimeSettings.DefaultFontName; }
            // Choosing the import-font entry runs the font import through PreSetValue. If no file
            // is chosen, the setter returns without storing anything or notifying.
            set
            {
                if (m_DesigntimeSettings.DefaultFontName == value) { return; }
                if (!PreSetValue(m_DesigntimeSettings.DefaultFontName, ref value, "FontName")) { return; }

                m_DesigntimeSettings.DefaultFontName = value;
                NotifyPropertyChanged();
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontSize")]
        public uint FontSize
        {
            get { return m_DesigntimeSettings.DefaultFontSize; }
            // Sizes outside 8 to 440 inclusive throw before anything is stored. For example, 500
            // leaves the old size in place and sends no notification.
            set
            {
                if (m_DesigntimeSettings.DefaultFontSize == value) return;
                ValidateWholeNumber<uint>(8, 440, value);
                m_DesigntimeSettings.DefaultFontSize = value;
                NotifyPropertyChanged();
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontBold")]
        [RuntimeProperty(Name = "Caption.Font.Bold")]
        [TypeConverter(typeof(BooleanStringConverter))]
        public bool FontBold
        {
            get { return m_DesigntimeSettings.DefaultFontBold; }
            set
            {
                if (m_DesigntimeSettings.DefaultFontBold == value) return;
                m_DesigntimeSettings.DefaultFontBold = value;
                NotifyPropertyChanged();
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontItalic")]
        [TypeConverter(typeof(BooleanStringConverter))]
        public bool FontItalic
        {
            get { return m_DesigntimeSettings.DefaultFontItalic; }
            set
            {
                if (m_DesigntimeSettings.DefaultFontItalic == value) return;
                m_DesigntimeSettings.DefaultFontItalic = value;
                NotifyPropertyChanged();
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontUnderline")]
        [TypeConverter(typeof(BooleanStringConverter))]
        public bool FontUnderline
        {
            get { return m_DesigntimeSettings.DefaultFontUnderline; }
            set
            {
                if (m_DesigntimeSettings.DefaultFontUnderline == value) return;
                m_DesigntimeSettings.DefaultFontUnderline = value;
                NotifyPropertyChanged();
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "TextColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        public uint TextColor
        {
            get { return m_DesigntimeSettings.DefaultFontColor; }
            set
            {
                if (m_DesigntimeSettings.DefaultFontColor == value) return;
                m_DesigntimeSettings.DefaultFontColor = value;
                NotifyPropertyChanged();
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Alignment")]
        [RuntimeProperty(Name = "TextVE.Alignment")]
        public EnumAlignment Alignment
        {
            get { return m_DesigntimeSettings.DefaultAlignment; }
            set
            {
                if (m_DesigntimeSettings.DefaultAlignment == value) return;
                m_DesigntimeSettings.DefaultAlignment = value;
                NotifyPropertyChanged();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Assigns through the public setters rather than the fields, so each differing value is
        /// validated and fires its own notification. A FontSize outside 8 to 440 throws partway
        /// through: BackColor and FontName are already applied, and the later values stay as they
        /// were. A FontName equal to the import-font text would start the font import.
        /// </summary>
        private void UpdatePropertyValue(DesigntimeSettings designtimeSettings)
        {
            BackColor = designtimeSettings.DefaultScreenBackgroundColor;
            FontName = designtimeSettings.DefaultFontName;
            FontSize = designtimeSettings.DefaultFontSize;
            FontBold = designtimeSettings.DefaultFontBold;
            FontItalic = designtimeSettings.DefaultFontItalic;
            FontUnderline = designtimeSettings.DefaultFontUnderline;
            TextColor = designtimeSettings.DefaultFontColor;
            Alignment = designtimeSettings.DefaultAlignment;
        }

        /// <summary>
        /// Runs after each stored change and does nothing when nobody has subscribed.
        /// </summary>
        private void NotifyPropertyChanged()
        {
            if (OnPropertyEventHandler == null) return;
            OnPropertyEventHandler(m_DesigntimeSettings);
        }

        /// <summary>
        /// Re-reads the settings from the service and refreshes the grid, without notifying
        /// subscribers.
        /// </summary>
        public void ReloadSettings()
        {
            m_service.GetDesigntimeProperties(ref m_DesigntimeSettings);
            RefreshPropertyBrowser();
        }

        /// <summary>
        /// Does nothing when the shell service cannot be obtained.
        /// </summary>
        public virtual void RefreshPropertyBrowser()
        {
            var shell = Package.GetGlobalService(typeof(SVsUIShell)) as IVsUIShell;
            if (shell != null)
            {
                shell.RefreshPropertyBrowser(0);
            }
        }

        /// <summary>
        /// Handlers accumulate, so subscribing the same handler twice makes it run twice for each
        /// change.
        /// </summary>
        public void SubscribeEvent(PropertyEventHandler eventHandler)
        {
            OnPropertyEventHandler += eventHandler;
        }

        /// <summary>
        /// Applies settings changed elsewhere through the setters, then refreshes the grid so it
        /// shows the new values.
        /// </summary>
        public void OnPropertyChanged(DesigntimeSettings designtimeSettings)
        {
            UpdatePropertyValue(designtimeSettings);
            RefreshPropertyBrowser();
        }

        /// <summary>
        /// Bounds are inclusive: with min 8 and max 440, both 8 and 440 pass, while 7 or 441 throws
        /// an Exception whose message names the value and the range.
        /// </summary>
        protected void ValidateWholeNumber<T>(T min, T max, T value) where T : IComparable
        {
            if ((value.CompareTo(min) < 0) || (value.CompareTo(max) > 0))
            {
                string message = string.Format(PVcPanelDeviceLibStrRes.InvalidWholeNumber, value, min, max);
                throw new Exception(message);
            }
        }

        /// <summary>
        /// Throws when the palette does not accept the translated colour value.
        /// </summary>
        protected void ValidateColor(uint color)
        {
            if (!ColorPalette.IsValidColor(ColorPalette.TranslateColor(color)))
            {
                throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Handles only the FontName property with the import-font entry; any other property or
        /// value passes through unchanged and returns true. In the import case, a chosen file name
        /// replaces value. An empty result restores the old value and returns false, so the setter
        /// stops.
        /// </summary>
        protected bool PreSetValue<T>(T property, ref T value, string propName)
        {
            bool isNeedContinue = true;

            if (propName.Equals("FontName", StringComparison.OrdinalIgnoreCase)
                &&(value as string == PVcPanelDeviceLibStrRes.ImportFont))
            {
                string fileName = FileImport.TryImportFont();
                if (string.IsNullOrEmpty(fileName))
                {
                    value = property;
                    isNeedContinue = false;
                }
                else
                {
                    value = (T)(object)fileName;
                }
            }
            return isNeedContinue;
        }

        /// <summary>
        /// Returns Name, which is null until it is set.
        /// </summary>
        public virtual string GetComponentName()
        {
            return Name;
        }
        /// <summary>
        /// Passing true makes TypeDescriptor skip this object's own ICustomTypeDescriptor, so it
        /// reflects over the class instead of calling back into these methods. The TypeDescriptor
        /// calls below pass true for the same reason.
        /// </summary>
        public virtual AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }
        /// <summary>
        /// Reports an empty class name to the grid instead of the type name.
        /// </summary>
        public virtual string GetClassName()
        {
            return string.Empty;
        }
        public virtual TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }
        public virtual EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }
        public virtual PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }
        public virtual object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }
        public virtual EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }
        public virtual EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }
        /// <summary>
        /// The attribute filter is passed through, so a filter such as Browsable(true) drops Name
        /// from the properties returned.
        /// </summary>
        public virtual PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(this, attributes, true);
        }
        public virtual PropertyDescriptorCollection GetProperties()
        {
            return TypeDescriptor.GetProperties(this, true);
        }
        /// <summary>
        /// The grid reads and writes property values on this object itself.
        /// </summary>
        public virtual object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
        #endregion   
    }

    #endregion
}
