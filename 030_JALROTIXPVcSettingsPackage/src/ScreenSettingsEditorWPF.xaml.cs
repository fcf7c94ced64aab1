/*
 * A WPF editor for design-time defaults: font name, size and alignment, screen background color
 * and font color. Its DataContext is a VMDesignTimeSettingsService view model. A color change,
 * whether from a picker button or from an incoming DesigntimeSettings, is first sent to
 * IPVcSettingsManager through SetDesigntimeProperty. The view model is updated only when that call
 * succeeds; otherwise UpdateDesignTimeUI repaints the controls from the view model. The font list
 * comes from the global data service with an import entry added at the end. Choosing that entry
 * runs a font import, and FileImport.NewFontImport reloads the list.
 */
using Microsoft.VisualStudio.Shell;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using JALROTIX.PVcSettingsPackage.VM;
using JALROTIX.PVcBridgePackage.Interfaces;
using PVcBridgePackage.Interfaces;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Utility;
using JALROTIX.CommonLibrary.Runtime.SettingsManager;
using JALROTIX.PVcGlobalDataService.Interfaces;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.CommonLibrary.Designtime.FileImport;

namespace JALROTIX.PVcSettingsPackage
{
    /// <summary>
    /// Interaction logic for ScreenSettingsEditorWPF.xaml
    /// </summary>
    public partial class ScreenSettingsEditorWPF : UserControl
    {
        /// <summary>
        /// Taken from the bridge services. It is null when that service is missing or does not
        /// implement IPVcSettingsManager, and then every color write falls back to
        /// UpdateDesignTimeUI.
        /// </summary>
        private readonly IPVcSettingsManager m_Service;
        /// <summary>
        /// True only while UpdateDesignTimeUI writes view-model values into the controls. The color
        /// paths check it and skip the SetDesigntimeProperty write while it is set.
        /// </summary>
        private bool m_Initializing;

        private VMDesignTimeSettingsService vm_DesignTimeSettings;

        public ScreenSettingsEditorWPF()
        {
            InitializeComponent();
            m_Service = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcSettingsManager;
            vm_DesignTimeSettings = new VMDesignTimeSettingsService(new VisualStudioShellInstance());

            // LoadFontList never reads its argument. The parameter lets the same method be
            // subscribed to NewFontImport on the next line.
            this.LoadFontList(string.Empty);
            FileImport.NewFontImport += this.LoadFontList;

            // The alignment list offers every value of EnumAlignment.
            m_DefaultAlignmentList.ItemsSource = Enum.GetValues(typeof(EnumAlignment));
        }

        /// <summary>
        /// Returns without touching the list when the global data service is unavailable. Otherwise
        /// it replaces ItemsSource, so the import entry always comes last.
        /// </summary>
        public void LoadFontList(string fontName)
        {
            IPVcGlobalDataService gd = Package.GetGlobalService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
            if (gd == null)
                return;

            List<string> fontList;
            gd.GetFontList(out fontList);

            // This check runs before the import entry is added, so that entry can never become the
            // default. Example: with fonts {Arial, Tahoma} and a default of "Verdana", the default
            // becomes "Arial"; with no fonts, it becomes an empty string.
            if (!fontList.Contains(vm_DesignTimeSettings.DefaultFontName))
            {
                vm_DesignTimeSettings.DefaultFontName = fontList.Count > 0 ? fontList[0] : string.Empty;
            }

            fontList.Add(PVcSettingsPkgStrRes.ImportFont);

            m_DefaultFontNameList.ItemsSource = fontList;
        }

        public void InitializeEditor()
        {
            vm_DesignTimeSettings.ReloadSettings();
            // Setting DataContext to null and then back to the same instance makes every binding
            // read the reloaded values again.
            this.DataContext = null;
            this.DataContext = vm_DesignTimeSettings;

            try
            {
                // The color boxes are painted in code rather than bound. The stored uint becomes a
                // System.Drawing.Color and then a WPF Color channel by channel; if a conversion
                // fails, the previous brush stays.
                var color = ColorPalette.TranslateColor(this.vm_DesignTimeSettings.DefaultScreenBackgroundColor);
                this.m_BackgroudColorTB.Background = new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));
            }
            catch (Exception) { }
            try
            {
                var color = ColorPalette.TranslateColor(this.vm_DesignTimeSettings.DefaultFontColor);
                this.m_FontColorTB.Background = new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));
            }
            catch (Exception) { }

        }

        #region Design-time UI update
        /// <summary>
        /// Each control is set inside its own try block, so one failure does not stop the rest from
        /// refreshing.
        /// </summary>
        private void UpdateDesignTimeUI()
        {
            m_Initializing = true;
            // The cast to decimal matches the type of the numeric control's Value.
            try { this.m_DefaultFontSizeValue.Value = (decimal)this.vm_DesignTimeSettings.DefaultFontSize; } catch (Exception) { }
            try { this.m_DefaultFontNameList.SelectedItem = this.vm_DesignTimeSettings.DefaultFontName; } catch (Exception) { }
            try { this.m_DefaultAlignmentList.SelectedItem = this.vm_DesignTimeSettings.DefaultAlignment; } catch (Exception) { }

            try
            {
                System.Drawing.Color color = ColorPalette.TranslateColor(this.vm_DesignTimeSettings.DefaultScreenBackgroundColor);
                this.m_BackgroudColorTB.Background = new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));
            }
            catch (Exception) { }

            try
            {
                System.Drawing.Color color = ColorPalette.TranslateColor(this.vm_DesignTimeSettings.DefaultFontColor);
                this.m_FontColorTB.Background = new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));
            }
            catch (Exception) { }
            m_Initializing = false;
        }

        #region UI Events

        private void m_BackgroundColorBtn_Click(object sender, RoutedEventArgs e)
        {
            ColorPicker pickerWindow = new ColorPicker();
            // A false result from the picker ends the handler with no change to the preview or to
            // the settings.
            if (!pickerWindow.PopupColorPicker(ColorPalette.TranslateColor(this.vm_DesignTimeSettings.DefaultScreenBackgroundColor)))
            {
                return;
            }

            System.Drawing.Color color = pickerWindow.PickedColor;
            // The preview is painted before the write. If the write then fails, UpdateDesignTimeUI
            // repaints from the view model, which reverts this preview.
            this.m_BackgroudColorTB.Background = new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));
            if (m_Initializing)
                return;

            // Converts the picked color back to the uint form that the settings service and the
            // view model store.
            UInt32 uintColorValue = ColorPalette.TranslateColor(color);

            if (this.m_Service != null && this.m_Service.SetDesigntimeProperty("DefaultScreenBackgroundColor", uintColorValue))
            {
                this.vm_DesignTimeSettings.DefaultScreenBackgroundColor = uintColorValue;
            }
            else
            {
                UpdateDesignTimeUI();
            }
        }

        private void m_FontColorBtn_Click(object sender, RoutedEventArgs e)
        {
            var pickerWindow = new ColorPicker();

            if (!pickerWindow.PopupColorPicker(ColorPalette.TranslateColor(this.vm_DesignTimeSettings.DefaultFontColor)))
                return;

            System.Drawing.Color color = pickerWindow.PickedColor;
            this.m_FontColorTB.Background = new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));
            if (m_Initializing)
                return;

            UInt32 uintColorValue = ColorPalette.TranslateColor(color);

            if (this.m_Service != null && this.m_Service.SetDesigntimeProperty("DefaultFontColor", uintColorValue))
            {
                this.vm_DesignTimeSettings.DefaultFontColor = uintColorValue;
            }
            else
            {
                UpdateDesignTimeUI();
            }
        }

        private void m_DefaultFontNameList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var addItem = e.AddedItems.Count > 0 ? e.AddedItems[0].ToString() : string.Empty;
            var removedItem = e.RemovedItems.Count > 0 ? e.RemovedItems[0].ToString() : string.Empty;

            // Only a selection of the import entry is handled here; any other selection returns
            // straight away.
            if (string.IsNullOrEmpty(addItem) || !addItem.Equals(PVcSettingsPkgStrRes.ImportFont))
                return;

            // After the import the list is refreshed, and the selection moves to the imported font
            // or back to the previous one. Example: with "Arial" selected, choosing import and
            // getting an empty result reselects "Arial".
            var lastFontName = FileImport.TryImportFont();

            m_DefaultFontNameList.Items.Refresh();
            m_DefaultFontNameList.SelectedValue = string.IsNullOrEmpty(lastFontName) ? removedItem : lastFontName;
        }
        #endregion

        #endregion
        #region Connection management

        /// <summary>
        /// Attaches the handler to the view model's property event. The container uses this to
        /// forward editor changes to its settings object.
        /// </summary>
        public void SubscribeEvent(PropertyEventHandler eventHandler)
        {
            this.vm_DesignTimeSettings.OnPropertyEventHandler += eventHandler;
        }

        public void OnPropertyChanged(DesigntimeSettings designtimeSettings)
        {
            UpdatePropertyValue(designtimeSettings);
        }

        /// <summary>
        /// Update the value to the backup store and store converted type to local variable
        /// </summary>
        private void UpdatePropertyValue(DesigntimeSettings designtimeSettings)
        {
            UpdateScreenBackgourdColor(designtimeSettings.DefaultScreenBackgroundColor);
            this.vm_DesignTimeSettings.DefaultFontName = designtimeSettings.DefaultFontName;
            this.vm_DesignTimeSettings.DefaultFontSize = designtimeSettings.DefaultFontSize;
            this.vm_DesignTimeSettings.DefaultFontBold = designtimeSettings.DefaultFontBold;
            this.vm_DesignTimeSettings.DefaultFontItalic = designtimeSettings.DefaultFontItalic;
            this.vm_DesignTimeSettings.DefaultFontUnderline = designtimeSettings.DefaultFontUnderline;
            UpdateFontColor(designtimeSettings.DefaultFontColor);
            this.vm_DesignTimeSettings.DefaultAlignment = designtimeSettings.DefaultAlignment;
        }

        /// <summary>
        /// Returns early when the value is unchanged, so repeated incoming settings cause no
        /// service write. Otherwise it paints the box, writes to the service unless m_Initializing
        /// is set, and keeps or reverts the change as the color handlers do.
        /// </summary>
        private void UpdateScreenBackgourdColor(UInt32 colorValue)
        {
            //Comparing Int value is faster
            if (this.vm_DesignTimeSettings.DefaultScreenBackgroundColor == colorValue)
                return;

            var color = ColorPalette.TranslateColor(colorValue);
            this.m_BackgroudColorTB.Background = new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));

            if (m_Initializing)
                return;

            if (this.m_Service != null && this.m_Service.SetDesigntimeProperty("DefaultScreenBackgroundColor", colorValue))
            {
                this.vm_DesignTimeSettings.DefaultScreenBackgroundColor = colorValue;
            }
            else
            {
                UpdateDesignTimeUI();
            }
        }

        /// <summary>
        /// Works the same way as UpdateScreenBackgourdColor, but for the font color box and the
        /// "DefaultFontColor" property.
        /// </summary>
        private void UpdateFontColor(UInt32 colorValue)
        {
            //Comparing Int value is faster
            if (this.vm_DesignTimeSettings.DefaultFontColor == colorValue)
                return;

            var color = ColorPalette.TranslateColor(colorValue);
            this.m_FontColorTB.Background = new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));

            if (m_Initializing)
                return;

            if (this.m_Service != null && this.m_Service.SetDesigntimeProperty("DefaultFontColor", colorValue))
            {
                this.vm_DesignTimeSettings.DefaultFontColor = colorValue;
            }
            else
            {
                UpdateDesignTimeUI();
            }
        }

        #endregion
    }
}
