/*
 * Shows the device picture and turns its slot labels into hot spots. Each label's Tag is parsed as
 * a HotSpotCategory. A click writes that category to the active ConfigViewsFactory's
 * HotSpotSelection and sets the help keyword for the module in that slot; a right-click also
 * builds the slot's plug-in context menu from the factory; hovering only updates the help keyword.
 * The DeviceImage dependency property pushes each new image into the inner image element through
 * its change callback. The factory and the module manager are fetched from the services provider
 * on each use.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using TORLELIX.ContextHelper;
using TORLELIX.Logger;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModelInterface.View;
using TORLELIX.ModuleExtensionInterface;
using TORLELIX.ServicesProvider;

namespace TORLELIX.DeviceDetailsView
{
    /// <summary>
    /// Interaction logic for DeviceImageControl.xaml
    /// </summary>
    public partial class DeviceImageControl : UserControl
    {
        #region Public and Protected

        /// <summary>
        /// The dependancy property  devive image
        /// </summary>
        public static readonly DependencyProperty DeviceImageProperty =
            DependencyProperty.Register("DeviceImage", typeof(ImageSource), typeof(DeviceImageControl),
                                        new FrameworkPropertyMetadata(null,
                                            FrameworkPropertyMetadataOptions.AffectsRender,
                                            new PropertyChangedCallback(DeviceImagePropertyChangedCallback)));

        /// <summary>                   
        /// Gets or sets the device image source
        /// </summary>
        [System.ComponentModel.Category("Common Properties")]
        [System.ComponentModel.Description("Get or set the devive image")]
        public ImageSource DeviceImage
        {
            get
            {
                return (ImageSource)GetValue(DeviceImageProperty);
            }
            set
            {
                SetValue(DeviceImageProperty, value);
            }
        }

        #endregion

        #region construction
        /// <summary>
        /// Initializes a new instance of the DeviceImageControl class.
        /// </summary>
        public DeviceImageControl()
        {
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Handle the image source changed
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="arg">Event argument</param>
        private static void DeviceImagePropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
            // The callback is static, so the instance comes from sender; after the `is` check, the
            // `as` cast below cannot yield null.
            if (sender != null && sender is DeviceImageControl)
            {
                DeviceImageControl control = sender as DeviceImageControl;
                // A null value, or a value that is not an ImageSource, clears the displayed image.
                control.deviceImage.Source = arg.NewValue as ImageSource;
            }
        }

        private ConfigViewsFactory Factory
        {
            get
            {
                // This returns null when the manager is missing, when it has no active factory, or
                // when that factory is not a ConfigViewsFactory.
                IDeviceViewManager viewMgr = GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceViewManager)) as IDeviceViewManager;

                if (viewMgr != null)
                {
                    if (viewMgr.ActiveDeviceViewFactory != null)
                    {
                        return viewMgr.ActiveDeviceViewFactory as ConfigViewsFactory;
                    }
                }

                return null;
            }
        }
        private IModuleExtensionManager ModuleMgr
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IModuleExtensionManager)) as IModuleExtensionManager;
            }
        }

        private void Slot_Click(object sender, MouseButtonEventArgs e)
        {
            Label slot = sender as Label;
            if (slot != null)
            {
                HotSpotCategory category = SetSelectedHotSpot(slot.Tag);
                SetHelpKeyword(category);
            }
        }

        private void Slot_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            Label slot = sender as Label;
            if (slot != null)
            {
                // The right-click also selects the slot and updates help before the menu is built,
                // just as a left click does.
                HotSpotCategory category = SetSelectedHotSpot(slot.Tag);
                SetHelpKeyword(category);
                // Slot tags are enum names such as "PluginSlot1", and Slot_MouseRightButtonDown
                // relies on them parsing to a category.
                List<Control> items = null;

                // Hot-spot categories are mapped to zero-based slot indexes, so PluginSlot1 gives
                // 0 and PluginSlot2 gives 1.
                switch (category)
                {
                    case HotSpotCategory.PluginSlot1:
                        items = Factory.GetPluginContextMenuList(0);
                        break;
                    case HotSpotCategory.PluginSlot2:
                        items = Factory.GetPluginContextMenuList(1);
                        break;
                    default:
                        // Any other hot spot returns early and keeps whatever ContextMenu the
                        // label already had.
                        return;
                }

                // A null or empty list removes the menu rather than showing an empty one.
                if (items != null && items.Count > 0)
                {
                    slot.ContextMenu = new ContextMenu();
                    slot.ContextMenu.ItemsSource = items;
                }
                else
                {
                    slot.ContextMenu = null;
                }
            }
        }

        private void Slot_OnMouseEnter(object sender, MouseEventArgs e)
        {
            Label slot = sender as Label;
            if (slot != null)
            {
                HotSpotCategory category;
                // A Tag that does not parse leaves the help keyword unchanged.
                if (Enum.TryParse(slot.Tag.ToString(), out category))
                {
                    SetHelpKeyword(category);
                }
            }
        }

        private void SetHelpKeyword(HotSpotCategory category)
        {
            // Categories other than the two plug-in slots leave the help keyword as it is.
            if (category == HotSpotCategory.PluginSlot1 || category == HotSpotCategory.PluginSlot2)
            {
                // The enum value minus one gives the module index, so PluginSlot1 must have the
                // value 1 and PluginSlot2 the value 2.
                int index = (int)category - 1;
                // For example, PluginSlot2 gives index 1, which is the second module in the active
                // configuration.
                IModule mod = ModuleMgr.ActiveConfig.GetModule(index);

                if (mod != null && PluginKeywordsMapping.PluginKeywordsMappingDict.ContainsKey(mod.Identity.ModuleID))
                {
                    GSRContextHelper.SetHelpKeyword(PluginKeywordsMapping.PluginKeywordsMappingDict[mod.Identity.ModuleID]);
                }
                else
                {
                    GSRContextHelper.SetHelpKeyword(HelpKeywords.SafetyRelayPlugin);
                }
            }
        }

        /// <summary>
        /// Sets the selected hot spot.
        /// </summary>
        /// <param name="tag">The tag.</param>
        private HotSpotCategory SetSelectedHotSpot(object tag)
        {
            HotSpotCategory category = HotSpotCategory.None;
            // Enum.TryParse also accepts numeric strings; when parsing fails it sets category to
            // the enum's zero value, and that value is returned without changing the factory.
            if (Enum.TryParse(tag.ToString(), out category))
            {
                // Writing the factory's HotSpotSelection is the same step the configuration tree
                // uses, so both views share the selection.
                Factory.HotSpotSelection = category;
            }
            return category;
        }
    }
}
