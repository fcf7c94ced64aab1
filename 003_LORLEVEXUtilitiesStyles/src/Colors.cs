/*
 * Keeps one set of named UI colors in step with the Windows high-contrast setting and publishes
 * each of them into the application's resource dictionary. The first access to any member runs the
 * static constructor. It picks a palette from SystemParameters.HighContrast and then rebuilds
 * every brush and dictionary entry; the same happens again each time Windows raises
 * UserPreferenceChanged. Callers read colors and brushes through the static properties, or look
 * them up by the matching ResourceKey. Color getters read the current palette live, while Brush
 * getters return the objects built by the last rebuild, so the palette must be set before
 * UpdateResourceKeys runs.
 */
namespace LORLEVEX.Utilities.Styles
{
    using Microsoft.Win32;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Every named color has four public members: a Color read live from the palette, a cached
    /// Brush, and one key for each of the two. There are 42 such named colors, so each rebuild
    /// writes 84 resource entries.
    /// </summary>
    public static class Colors
    {
        /// <summary>
        /// Only SetColorPalette assigns this, and it is set before any public getter can run,
        /// because the static constructor calls SetColorPalette first. Each Color property and each
        /// brush built in UpdateResourceKeys depends on it.
        /// </summary>
        private static IColorPalette s_currentPalette;

        /// <summary>
        /// Key fields are static readonly initializers, so they are created before the static
        /// constructor body runs. UpdateResourceKeys therefore always has non-null keys, and the
        /// same key instance is used for Remove and Add on every rebuild.
        /// </summary>
        private static readonly ResourceKey s_BannerBackgroundColorKey = new UDCResourceKey();
        /// <summary>
        /// Stays null until the first UpdateResourceKeys call and is replaced with a new brush on
        /// every rebuild after that. Nothing changes a brush after it is published; a palette
        /// change swaps in a whole new object.
        /// </summary>
        private static Brush s_bannerBackgroundBrush;
        /// <summary>
        /// The brush gets its own key, separate from the color key, so that markup can ask for
        /// either a Color or a Brush under a different key. Both entries are refreshed together.
        /// </summary>
        private static readonly ResourceKey s_BannerBackgroundBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_BannerTextColorKey = new UDCResourceKey();
        private static Brush s_bannerTextBrush;
        private static readonly ResourceKey s_BannerTextBrushKey = new UDCResourceKey();

        /// <summary>
        /// The swap-expander colors run as five triples: background and border for unfocused and
        /// focused, plus an error border. Each triple follows the same pattern as the banner
        /// entries above.
        /// </summary>
        private static readonly ResourceKey s_SwapExpanderUnfocusedBackgroundColorKey = new UDCResourceKey();
        private static Brush s_swapExpanderUnfocusedBackgroundBrush;
        private static readonly ResourceKey s_SwapExpanderUnfocusedBackgroundBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_SwapExpanderFocusedBackgroundColorKey = new UDCResourceKey();
        private static Brush s_swapExpanderFocusedBackgroundBrush;
        private static readonly ResourceKey s_SwapExpanderFocusedBackgroundBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_SwapExpanderUnfocusedBorderColorKey = new UDCResourceKey();
        private static Brush s_swapExpanderUnfocusedBorderBrush;
        private static readonly ResourceKey s_SwapExpanderUnfocusedBorderBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_SwapExpanderFocusedBorderColorKey = new UDCResourceKey();
        private static Brush s_swapExpanderFocusedBorderBrush;
        private static readonly ResourceKey s_SwapExpanderFocusedBorderBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_SwapExpanderErrorBorderColorKey = new UDCResourceKey();
        private static Brush s_swapExpanderErrorBorderBrush;
        private static readonly ResourceKey s_SwapExpanderErrorBorderBrushKey = new UDCResourceKey();

        /// <summary>
        /// Each new named color needs all three fields here, four getters further down, and a block
        /// in UpdateResourceKeys. Without that block, the brush field stays null and neither
        /// resource is ever published.
        /// </summary>
        private static readonly ResourceKey s_DeviceDefinitionBannerBackgroundColorKey = new UDCResourceKey();
        private static Brush s_deviceDefinitionBannerBackgroundBrush;
        private static readonly ResourceKey s_DeviceDefinitionBannerBackgroundBrushKey = new UDCResourceKey();
        
        private static readonly ResourceKey s_ModalWindowBannerBackgroundColorKey = new UDCResourceKey();
        private static Brush s_modalWindowBannerBackgroundBrush;
        private static readonly ResourceKey s_ModalWindowBannerBackgroundBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_ModalWindowCloseButtonBorderColorKey = new UDCResourceKey();
        private static Brush s_modalWindowCloseButtonBorderBrush;
        private static readonly ResourceKey s_ModalWindowCloseButtonBorderBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_StarterButtonBackgroundColorKey = new UDCResourceKey();
        private static Brush s_starterButtonBackgroundBrush;
        private static readonly ResourceKey s_StarterButtonBackgroundBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_StarterButtonBorderColorKey = new UDCResourceKey();
        private static Brush s_starterButtonBorderBrush;
        private static readonly ResourceKey s_StarterButtonBorderBrushKey = new UDCResourceKey();

        /// <summary>
        /// The data-grid backgrounds for read-only, selected and edit states are three independent
        /// entries. The code does not tie them to one another.
        /// </summary>
        private static readonly ResourceKey s_DataGridReadOnlyBackgroundColorKey = new UDCResourceKey();
        private static Brush s_dataGridReadOnlyBackgroundBrush;
        private static readonly ResourceKey s_DataGridReadOnlyBackgroundBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_DataGridSelectedBackgroundColorKey = new UDCResourceKey();
        private static Brush s_dataGridSelectedBackgroundBrush;
        private static readonly ResourceKey s_DataGridSelectedBackgroundBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_DataGridEditBackgroundColorKey = new UDCResourceKey();
        private static Brush s_dataGridEditBackgroundBrush;
        private static readonly ResourceKey s_DataGridEditBackgroundBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_DataLinkSeparatorBorderColorKey = new UDCResourceKey();
        private static Brush s_dataLinkSeparatorBorderBrush;
        private static readonly ResourceKey s_DataLinkSeparatorBorderBrushKey = new UDCResourceKey();
        
        private static readonly ResourceKey s_AdvancedEthernetFooterBackgroundColorKey = new UDCResourceKey();
        private static Brush s_advancedEthernetFooterBackgroundBrush;
        private static readonly ResourceKey s_AdvancedEthernetFooterBackgroundBrushKey = new UDCResourceKey();
              
        private static readonly ResourceKey s_AdvancedEthernetFooterBorderColorKey = new UDCResourceKey();
        private static Brush s_advancedEthernetFooterBorderBrush;
        private static readonly ResourceKey s_AdvancedEthernetFooterBorderBrushKey = new UDCResourceKey();
              
        private static readonly ResourceKey s_NeedMoreOptionsBorderColorKey = new UDCResourceKey();
        private static Brush s_needMoreOptionsBorderBrush;
        private static readonly ResourceKey s_NeedMoreOptionsBorderBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_NeedMoreOptionsBackgroundColorKey = new UDCResourceKey();
        private static Brush s_needMoreOptionsBackgroundBrush;
        private static readonly ResourceKey s_NeedMoreOptionsBackgroundBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_PeripheralReplaceLinkForegroundColorKey = new UDCResourceKey();
        private static Brush s_peripheralReplaceLinkForegroundBrush;
        private static readonly ResourceKey s_PeripheralReplaceLinkForegroundBrushKey = new UDCResourceKey();
                
        /// <summary>
        /// A stroke color is published as a Brush like every other entry. Shapes can take it
        /// through the brush key, and animations or gradients through the color key.
        /// </summary>
        private static readonly ResourceKey s_LineStrokeColorKey = new UDCResourceKey();
        private static Brush s_lineStrokeBrush;
        private static readonly ResourceKey s_LineStrokeBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_ModalWindowFooterBackgroundColorKey = new UDCResourceKey();
        private static Brush s_modalWindowFooterBackgroundBrush;
        private static readonly ResourceKey s_ModalWindowFooterBackgroundBrushKey = new UDCResourceKey();
        
        private static readonly ResourceKey s_StarterButtonDisabledTextForegroundColorKey = new UDCResourceKey();
        private static Brush s_starterButtonDisabledTextForegroundBrush;
        private static readonly ResourceKey s_StarterButtonDisabledTextForegroundBrushKey = new UDCResourceKey();
        
        /// <summary>
        /// The tree-view arrow entries cover six combinations of stroke or fill, static or
        /// mouse-over, and checked or unchecked. There is no fill entry for the unchecked states.
        /// </summary>
        private static readonly ResourceKey s_TreeViewItemArrowStaticStrokeColorKey = new UDCResourceKey();
        private static Brush s_treeViewItemArrowStaticStrokeBrush;
        private static readonly ResourceKey s_TreeViewItemArrowStaticStrokeBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_TreeViewItemArrowMouseOverStrokeColorKey = new UDCResourceKey();
        private static Brush s_treeViewItemArrowMouseOverStrokeBrush;
        private static readonly ResourceKey s_TreeViewItemArrowMouseOverStrokeBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_TreeViewItemArrowStaticCheckedStrokeColorKey = new UDCResourceKey();
        private static Brush s_treeViewItemArrowStaticCheckedStrokeBrush;
        private static readonly ResourceKey s_TreeViewItemArrowStaticCheckedStrokeBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_TreeViewItemArrowStaticCheckedFillColorKey = new UDCResourceKey();
        private static Brush s_treeViewItemArrowStaticCheckedFillBrush;
        private static readonly ResourceKey s_TreeViewItemArrowStaticCheckedFillBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_TreeViewItemArrowMouseOverCheckedStrokeColorKey = new UDCResourceKey();
        private static Brush s_treeViewItemArrowMouseOverCheckedStrokeBrush;
        private static readonly ResourceKey s_TreeViewItemArrowMouseOverCheckedStrokeBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_TreeViewItemArrowMouseOverCheckedFillColorKey = new UDCResourceKey();
        private static Brush s_treeViewItemArrowMouseOverCheckedFillBrush;
        private static readonly ResourceKey s_TreeViewItemArrowMouseOverCheckedFillBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_TabControlBackgroundColorKey = new UDCResourceKey();
        private static Brush s_tabControlBackgroundBrush;
        private static readonly ResourceKey s_TabControlBackgroundBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_ModalWindowBackgroundColorKey = new UDCResourceKey();
        private static Brush s_modalWindowBackgroundBrush;
        private static readonly ResourceKey s_ModalWindowBackgroundBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_ModalWindowBorderColorKey = new UDCResourceKey();
        private static Brush s_modalWindowBorderBrush;
        private static readonly ResourceKey s_ModalWindowBorderBrushKey = new UDCResourceKey();
        
        /// <summary>
        /// Enabled and disabled foregrounds are separate palette values. Code that switches between
        /// them has to pick one of the two keys; no single key changes with state.
        /// </summary>
        private static readonly ResourceKey s_ADCEnabledForegroundColorKey = new UDCResourceKey();
        private static Brush s_adcEnabledForegroundBrush;
        private static readonly ResourceKey s_ADCEnabledForegroundBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_ADCDisabledForegroundColorKey = new UDCResourceKey();
        private static Brush s_adcDisabledForegroundBrush;
        private static readonly ResourceKey s_ADCDisabledForegroundBrushKey = new UDCResourceKey();
        
        private static readonly ResourceKey s_StatusEventCardHeaderBackgroundColorKey = new UDCResourceKey();
        private static Brush s_statusEventCardHeaderBackgroundBrush;
        private static readonly ResourceKey s_StatusEventCardHeaderBackgroundBrushKey = new UDCResourceKey();

        // Mouse-over items in lists and grids
        private static readonly ResourceKey s_MouseOverColorKey = new UDCResourceKey();
        /// <summary>
        /// Like the other brush fields, it is replaced on every rebuild. A caller that kept the old
        /// reference still paints the old color after a high-contrast switch.
        /// </summary>
        private static Brush s_mouseOverBrush;
        private static readonly ResourceKey s_MouseOverBrushKey = new UDCResourceKey();

        // Selected items without focus in lists and grids
        private static readonly ResourceKey s_SelectedUnfocusedColorKey = new UDCResourceKey();
        private static Brush s_selectedUnfocusedBrush;
        private static readonly ResourceKey s_SelectedUnfocusedBrushKey = new UDCResourceKey();
                              
        /// <summary>
        /// The button hover and click colors, together with the red-text and message-header entries
        /// after them, follow the same triple layout. UpdateResourceKeys handles them last, in the
        /// same order.
        /// </summary>
        private static readonly ResourceKey s_ButtonHoverColorKey = new UDCResourceKey();
        private static Brush s_buttonHoverBrush;
        private static readonly ResourceKey s_ButtonHoverBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_ButtonClickColorKey = new UDCResourceKey();
        private static Brush s_buttonClickBrush;
        private static readonly ResourceKey s_ButtonClickBrushKey = new UDCResourceKey();

        private static readonly ResourceKey s_RedTextColorKey = new UDCResourceKey();
        private static Brush s_redTextBrush;
        private static readonly ResourceKey s_RedTextBrushKey = new UDCResourceKey();

        /// <summary>
        /// This is the last triple. Its block also closes UpdateResourceKeys, so a new entry added
        /// after it must have its own block there as well.
        /// </summary>
        private static readonly ResourceKey s_MessageHeaderColorKey = new UDCResourceKey();
        private static Brush s_messageHeaderBrush;
        private static readonly ResourceKey s_MessageHeaderBrushKey = new UDCResourceKey();


        /// <summary>
        /// Runs once, on the first access to any static member, including a key read from markup.
        /// That access therefore also fills Application.Current.Resources as a side effect. If a
        /// palette constructor throws here, the type initializer fails, and every later access to
        /// Colors throws TypeInitializationException.
        /// </summary>
        static Colors()
        {
            // The handler is registered before the first palette load, and the code never
            // unsubscribes it. The static class therefore keeps reacting to preference changes for
            // as long as the process runs.
            SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(SystemEvents_UserPreferenceChanged);

            // This first load publishes resources only if Application.Current already exists. If
            // Colors is touched before the application object is created, the dictionary entries
            // appear only after the next UserPreferenceChanged event.
            SetColorPalette();
        }

        /// <summary>
        /// The handler ignores e.Category, so any kind of preference change rebuilds the palette
        /// and all entries, not only a contrast change. For example, a change to a desktop setting
        /// also replaces every brush with a new, equal-colored one.
        /// </summary>
        private static void SystemEvents_UserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            // Repeating the full selection keeps one path for both startup and updates. The
            // high-contrast flag is read again rather than inferred from the event arguments.
            SetColorPalette();
        }

        /// <summary>
        /// The order matters. The palette is assigned first because UpdateResourceKeys builds every
        /// brush from the Color getters, which read s_currentPalette. Rebuilding before the swap
        /// would publish the old palette's colors.
        /// </summary>
        private static void SetColorPalette()
        {
            // SystemParameters.HighContrast reflects the system setting at the moment of the call.
            // When it is true, the high-contrast palette is used; otherwise the standard one is.
            if (SystemParameters.HighContrast)
            {
                // A new palette instance is created on every call, even when the mode has not
                // changed. Nothing compares it with the previous palette.
                s_currentPalette = new HighContrastColorPalette();
            }
            else
            {
                s_currentPalette = new StandardColorPalette();
            }

            // Runs on every palette assignment. The cached brushes and the dictionary therefore
            // always match s_currentPalette once this method returns.
            UpdateResourceKeys();
        }

        /// <summary>
        /// Each block first builds a new SolidColorBrush from the current Color. It then replaces
        /// the color entry and the brush entry. Markup that uses DynamicResource on these keys
        /// picks up the new values. StaticResource lookups and code that captured a Brush earlier
        /// keep the old objects.
        /// </summary>
        private static void UpdateResourceKeys()
        {
            // The brush field has to be assigned before the brush key is published. On the first
            // rebuild, the field is still null; if the Add at the next line but one ran first, it
            // would store null under that key.
            s_bannerBackgroundBrush = new SolidColorBrush(BannerBackgroundColor);
            // The Color is a struct passed as object, so the dictionary holds a boxed copy. Later
            // palette changes do not reach the stored value until this line runs again.
            RemoveThenAddResourceKey(BannerBackgroundColorKey, BannerBackgroundColor); // Color
            // The getter returns the brush just built on the line above. The Brush entry and the
            // Brush property therefore refer to the same object until the next rebuild.
            RemoveThenAddResourceKey(BannerBackgroundBrushKey, BannerBackgroundBrush); // Brush

            s_bannerTextBrush = new SolidColorBrush(BannerTextColor);
            RemoveThenAddResourceKey(BannerTextColorKey, BannerTextColor); // Color
            RemoveThenAddResourceKey(BannerTextBrushKey, BannerTextBrush); // Brush

            // This block follows the same three-step pattern as the banner ones. A brush built
            // from a Color getter uses the palette assigned moments earlier in SetColorPalette.
            s_swapExpanderUnfocusedBackgroundBrush = new SolidColorBrush(SwapExpanderUnfocusedBackgroundColor);
            RemoveThenAddResourceKey(SwapExpanderUnfocusedBackgroundColorKey, SwapExpanderUnfocusedBackgroundColor);
            RemoveThenAddResourceKey(SwapExpanderUnfocusedBackgroundBrushKey, SwapExpanderUnfocusedBackgroundBrush);

            s_swapExpanderFocusedBackgroundBrush = new SolidColorBrush(SwapExpanderFocusedBackgroundColor);
            RemoveThenAddResourceKey(SwapExpanderFocusedBackgroundColorKey, SwapExpanderFocusedBackgroundColor);
            RemoveThenAddResourceKey(SwapExpanderFocusedBackgroundBrushKey, SwapExpanderFocusedBackgroundBrush);
                        
            s_swapExpanderUnfocusedBorderBrush = new SolidColorBrush(SwapExpanderUnfocusedBorderColor);
            RemoveThenAddResourceKey(SwapExpanderUnfocusedBorderColorKey, SwapExpanderUnfocusedBorderColor);
            RemoveThenAddResourceKey(SwapExpanderUnfocusedBorderBrushKey, SwapExpanderUnfocusedBorderBrush);
                                    
            s_swapExpanderFocusedBorderBrush = new SolidColorBrush(SwapExpanderFocusedBorderColor);
            RemoveThenAddResourceKey(SwapExpanderFocusedBorderColorKey, SwapExpanderFocusedBorderColor);
            RemoveThenAddResourceKey(SwapExpanderFocusedBorderBrushKey, SwapExpanderFocusedBorderBrush);

            s_swapExpanderErrorBorderBrush = new SolidColorBrush(SwapExpanderErrorBorderColor);
            RemoveThenAddResourceKey(SwapExpanderErrorBorderColorKey, SwapExpanderErrorBorderColor);
            RemoveThenAddResourceKey(SwapExpanderErrorBorderBrushKey, SwapExpanderErrorBorderBrush);

            s_deviceDefinitionBannerBackgroundBrush = new SolidColorBrush(DeviceDefinitionBannerBackgroundColor);
            RemoveThenAddResourceKey(DeviceDefinitionBannerBackgroundColorKey, DeviceDefinitionBannerBackgroundColor);
            RemoveThenAddResourceKey(DeviceDefinitionBannerBackgroundBrushKey, DeviceDefinitionBannerBackgroundBrush);
            
            s_modalWindowBannerBackgroundBrush = new SolidColorBrush(ModalWindowBannerBackgroundColor);
            RemoveThenAddResourceKey(ModalWindowBannerBackgroundColorKey, ModalWindowBannerBackgroundColor);
            RemoveThenAddResourceKey(ModalWindowBannerBackgroundBrushKey, ModalWindowBannerBackgroundBrush);

            s_modalWindowCloseButtonBorderBrush = new SolidColorBrush(ModalWindowCloseButtonBorderColor);
            RemoveThenAddResourceKey(ModalWindowCloseButtonBorderColorKey, ModalWindowCloseButtonBorderColor);
            RemoveThenAddResourceKey(ModalWindowCloseButtonBorderBrushKey, ModalWindowCloseButtonBorderBrush);

            s_starterButtonBackgroundBrush = new SolidColorBrush(StarterButtonBackgroundColor);
            RemoveThenAddResourceKey(StarterButtonBackgroundColorKey, StarterButtonBackgroundColor);
            RemoveThenAddResourceKey(StarterButtonBackgroundBrushKey, StarterButtonBackgroundBrush);

            s_starterButtonBorderBrush = new SolidColorBrush(StarterButtonBorderColor);
            RemoveThenAddResourceKey(StarterButtonBorderColorKey, StarterButtonBorderColor);
            RemoveThenAddResourceKey(StarterButtonBorderBrushKey, StarterButtonBorderBrush);

            // Each block stands alone. If one palette getter throws, later blocks do not run, and
            // those entries keep the previous palette's values.
            s_dataGridReadOnlyBackgroundBrush = new SolidColorBrush(DataGridReadOnlyBackgroundColor);
            RemoveThenAddResourceKey(DataGridReadOnlyBackgroundColorKey, DataGridReadOnlyBackgroundColor);
            RemoveThenAddResourceKey(DataGridReadOnlyBackgroundBrushKey, DataGridReadOnlyBackgroundBrush);

            s_dataGridSelectedBackgroundBrush = new SolidColorBrush(DataGridSelectedBackgroundColor);
            RemoveThenAddResourceKey(DataGridSelectedBackgroundColorKey, DataGridSelectedBackgroundColor);
            RemoveThenAddResourceKey(DataGridSelectedBackgroundBrushKey, DataGridSelectedBackgroundBrush);

            s_dataGridEditBackgroundBrush = new SolidColorBrush(DataGridEditBackgroundColor);
            RemoveThenAddResourceKey(DataGridEditBackgroundColorKey, DataGridEditBackgroundColor);
            RemoveThenAddResourceKey(DataGridEditBackgroundBrushKey, DataGridEditBackgroundBrush);

            
            s_dataLinkSeparatorBorderBrush = new SolidColorBrush(DataLinkSeparatorBorderColor);
            RemoveThenAddResourceKey(DataLinkSeparatorBorderColorKey, DataLinkSeparatorBorderColor);
            RemoveThenAddResourceKey(DataLinkSeparatorBorderBrushKey, DataLinkSeparatorBorderBrush);

            s_advancedEthernetFooterBackgroundBrush = new SolidColorBrush(AdvancedEthernetFooterBackgroundColor);
            RemoveThenAddResourceKey(AdvancedEthernetFooterBackgroundColorKey, AdvancedEthernetFooterBackgroundColor);
            RemoveThenAddResourceKey(AdvancedEthernetFooterBackgroundBrushKey, AdvancedEthernetFooterBackgroundBrush);
                        
            s_advancedEthernetFooterBorderBrush = new SolidColorBrush(AdvancedEthernetFooterBorderColor);
            RemoveThenAddResourceKey(AdvancedEthernetFooterBorderColorKey, AdvancedEthernetFooterBorderColor);
            RemoveThenAddResourceKey(AdvancedEthernetFooterBorderBrushKey, AdvancedEthernetFooterBorderBrush);
                        
            s_needMoreOptionsBorderBrush = new SolidColorBrush(NeedMoreOptionsBorderColor);
            RemoveThenAddResourceKey(NeedMoreOptionsBorderColorKey, NeedMoreOptionsBorderColor);
            RemoveThenAddResourceKey(NeedMoreOptionsBorderBrushKey, NeedMoreOptionsBorderBrush);

            s_needMoreOptionsBackgroundBrush = new SolidColorBrush(NeedMoreOptionsBackgroundColor);
            RemoveThenAddResourceKey(NeedMoreOptionsBackgroundColorKey, NeedMoreOptionsBackgroundColor);
            RemoveThenAddResourceKey(NeedMoreOptionsBackgroundBrushKey, NeedMoreOptionsBackgroundBrush);

            s_peripheralReplaceLinkForegroundBrush = new SolidColorBrush(PeripheralReplaceLinkForegroundColor);
            RemoveThenAddResourceKey(PeripheralReplaceLinkForegroundColorKey, PeripheralReplaceLinkForegroundColor);
            RemoveThenAddResourceKey(PeripheralReplaceLinkForegroundBrushKey, PeripheralReplaceLinkForegroundBrush);

            s_lineStrokeBrush = new SolidColorBrush(LineStrokeColor);
            RemoveThenAddResourceKey(LineStrokeColorKey, LineStrokeColor);
            RemoveThenAddResourceKey(LineStrokeBrushKey, LineStrokeBrush);

            s_modalWindowFooterBackgroundBrush = new SolidColorBrush(ModalWindowFooterBackgroundColor);
            RemoveThenAddResourceKey(ModalWindowFooterBackgroundColorKey, ModalWindowFooterBackgroundColor);
            RemoveThenAddResourceKey(ModalWindowFooterBackgroundBrushKey, ModalWindowFooterBackgroundBrush);

            s_starterButtonDisabledTextForegroundBrush = new SolidColorBrush(StarterButtonDisabledTextForegroundColor);
            RemoveThenAddResourceKey(StarterButtonDisabledTextForegroundColorKey, StarterButtonDisabledTextForegroundColor);
            RemoveThenAddResourceKey(StarterButtonDisabledTextForegroundBrushKey, StarterButtonDisabledTextForegroundBrush);

            // The tree-view arrow blocks publish stroke and fill for each state as independent
            // entries. For example, a high-contrast switch replaces all six brushes, even when a
            // palette returns the same color for several of them.
            s_treeViewItemArrowStaticStrokeBrush = new SolidColorBrush(TreeViewItemArrowStaticStrokeColor);
            RemoveThenAddResourceKey(TreeViewItemArrowStaticStrokeColorKey, TreeViewItemArrowStaticStrokeColor);
            RemoveThenAddResourceKey(TreeViewItemArrowStaticStrokeBrushKey, TreeViewItemArrowStaticStrokeBrush);

            s_treeViewItemArrowMouseOverStrokeBrush = new SolidColorBrush(TreeViewItemArrowMouseOverStrokeColor);
            RemoveThenAddResourceKey(TreeViewItemArrowMouseOverStrokeColorKey, TreeViewItemArrowMouseOverStrokeColor);
            RemoveThenAddResourceKey(TreeViewItemArrowMouseOverStrokeBrushKey, TreeViewItemArrowMouseOverStrokeBrush);

            s_treeViewItemArrowStaticCheckedStrokeBrush = new SolidColorBrush(TreeViewItemArrowStaticCheckedStrokeColor);
            RemoveThenAddResourceKey(TreeViewItemArrowStaticCheckedStrokeColorKey, TreeViewItemArrowStaticCheckedStrokeColor);
            RemoveThenAddResourceKey(TreeViewItemArrowStaticCheckedStrokeBrushKey, TreeViewItemArrowStaticCheckedStrokeBrush);

            s_treeViewItemArrowStaticCheckedFillBrush = new SolidColorBrush(TreeViewItemArrowStaticCheckedFillColor);
            RemoveThenAddResourceKey(TreeViewItemArrowStaticCheckedFillColorKey, TreeViewItemArrowStaticCheckedFillColor);
            RemoveThenAddResourceKey(TreeViewItemArrowStaticCheckedFillBrushKey, TreeViewItemArrowStaticCheckedFillBrush);

            s_treeViewItemArrowMouseOverCheckedStrokeBrush = new SolidColorBrush(TreeViewItemArrowMouseOverCheckedStrokeColor);
            RemoveThenAddResourceKey(TreeViewItemArrowMouseOverCheckedStrokeColorKey, TreeViewItemArrowMouseOverCheckedStrokeColor);
            RemoveThenAddResourceKey(TreeViewItemArrowMouseOverCheckedStrokeBrushKey, TreeViewItemArrowMouseOverCheckedStrokeBrush);

            s_treeViewItemArrowMouseOverCheckedFillBrush = new SolidColorBrush(TreeViewItemArrowMouseOverCheckedFillColor);
            RemoveThenAddResourceKey(TreeViewItemArrowMouseOverCheckedFillColorKey, TreeViewItemArrowMouseOverCheckedFillColor);
            RemoveThenAddResourceKey(TreeViewItemArrowMouseOverCheckedFillBrushKey, TreeViewItemArrowMouseOverCheckedFillBrush);

            s_tabControlBackgroundBrush = new SolidColorBrush(TabControlBackgroundColor);
            RemoveThenAddResourceKey(TabControlBackgroundColorKey, TabControlBackgroundColor);
            RemoveThenAddResourceKey(TabControlBackgroundBrushKey, TabControlBackgroundBrush);

            s_modalWindowBackgroundBrush = new SolidColorBrush(ModalWindowBackgroundColor);
            RemoveThenAddResourceKey(ModalWindowBackgroundColorKey, ModalWindowBackgroundColor);
            RemoveThenAddResourceKey(ModalWindowBackgroundBrushKey, ModalWindowBackgroundBrush);

            s_modalWindowBorderBrush = new SolidColorBrush(ModalWindowBorderColor);
            RemoveThenAddResourceKey(ModalWindowBorderColorKey, ModalWindowBorderColor);
            RemoveThenAddResourceKey(ModalWindowBorderBrushKey, ModalWindowBorderBrush);
            
            s_adcEnabledForegroundBrush = new SolidColorBrush(ADCEnabledForegroundColor);
            RemoveThenAddResourceKey(ADCEnabledForegroundColorKey, ADCEnabledForegroundColor);
            RemoveThenAddResourceKey(ADCEnabledForegroundBrushKey, ADCEnabledForegroundBrush);

            s_adcDisabledForegroundBrush = new SolidColorBrush(ADCDisabledForegroundColor);
            RemoveThenAddResourceKey(ADCDisabledForegroundColorKey, ADCDisabledForegroundColor);
            RemoveThenAddResourceKey(ADCDisabledForegroundBrushKey, ADCDisabledForegroundBrush);
            
            s_statusEventCardHeaderBackgroundBrush = new SolidColorBrush(StatusEventCardHeaderBackgroundColor);
            RemoveThenAddResourceKey(StatusEventCardHeaderBackgroundColorKey, StatusEventCardHeaderBackgroundColor);
            RemoveThenAddResourceKey(StatusEventCardHeaderBackgroundBrushKey, StatusEventCardHeaderBackgroundBrush);

            // The list and grid highlight colors are rebuilt in the same pass. Their
            // DynamicResource consumers update together with the rest of the palette.
            s_mouseOverBrush = new SolidColorBrush(MouseOverColor);
            RemoveThenAddResourceKey(MouseOverColorKey, MouseOverColor);
            RemoveThenAddResourceKey(MouseOverBrushKey, MouseOverBrush);

            s_selectedUnfocusedBrush = new SolidColorBrush(SelectedUnfocusedColor);
            RemoveThenAddResourceKey(SelectedUnfocusedColorKey, SelectedUnfocusedColor);
            RemoveThenAddResourceKey(SelectedUnfocusedBrushKey, SelectedUnfocusedBrush);

            s_buttonHoverBrush = new SolidColorBrush(ButtonHoverColor);
            RemoveThenAddResourceKey(ButtonHoverColorKey, ButtonHoverColor);
            RemoveThenAddResourceKey(ButtonHoverBrushKey, ButtonHoverBrush);

            s_buttonClickBrush = new SolidColorBrush(ButtonClickColor);
            RemoveThenAddResourceKey(ButtonClickColorKey, ButtonClickColor);
            RemoveThenAddResourceKey(ButtonClickBrushKey, ButtonClickBrush);

            s_redTextBrush = new SolidColorBrush(RedTextColor);
            RemoveThenAddResourceKey(RedTextColorKey, RedTextColor);
            RemoveThenAddResourceKey(RedTextBrushKey, RedTextBrush);

            // This is the last block. Once it finishes, every brush field is non-null and all
            // entries reflect s_currentPalette.
            s_messageHeaderBrush = new SolidColorBrush(MessageHeaderColor);
            RemoveThenAddResourceKey(MessageHeaderColorKey, MessageHeaderColor);
            RemoveThenAddResourceKey(MessageHeaderBrushKey, MessageHeaderBrush);
        }

        /// <summary>
        /// Replaces or creates the dictionary entry for one key. When there is no
        /// Application.Current, it does nothing and reports no error, so the cached brush fields
        /// are still updated even though nothing is published.
        /// </summary>
        private static void RemoveThenAddResourceKey(ResourceKey resourceKey, object property)
        {
            // Without a running Application, for example in code that uses Colors outside a WPF
            // app, the method returns without touching any dictionary.
            if (Application.Current != null && Application.Current.Resources != null)
            {
                // ResourceDictionary.Add throws if the key is already present. The Contains check
                // removes the entry from the previous rebuild first, so repeated rebuilds do not
                // fail.
                if (Application.Current.Resources.Contains(resourceKey))
                {
                    // Removing the entry and adding it again raises a resource change, so elements
                    // bound with DynamicResource re-resolve the key to the new value.
                    Application.Current.Resources.Remove(resourceKey);
                }

                // On the first call, the key is absent, so only this Add runs. On later calls it
                // follows the Remove, which leaves exactly one entry per key.
                Application.Current.Resources.Add(resourceKey, property);
            }
        }

        /// <summary>
        /// Reads the palette on every call instead of caching. The value reflects the latest
        /// SetColorPalette immediately, even between rebuilds of the matching brush.
        /// </summary>
        public static Color BannerBackgroundColor
        {
            get { return s_currentPalette.BannerBackgroundColor; }
        }

        /// <summary>
        /// Returns the same key instance every time. Markup or code can look the color up in
        /// Application.Current.Resources and get the value from the latest rebuild.
        /// </summary>
        public static ResourceKey BannerBackgroundColorKey
        {
            get { return s_BannerBackgroundColorKey; }
        }

        /// <summary>
        /// Returns the cached object, not a new brush. Two reads between rebuilds give the same
        /// reference, and a read after a high-contrast switch gives a different one.
        /// </summary>
        public static Brush BannerBackgroundBrush
        {
            get { return s_bannerBackgroundBrush; }
        }

        /// <summary>
        /// Using this key with DynamicResource follows palette changes. The BannerBackgroundBrush
        /// property only gives a one-time snapshot.
        /// </summary>
        public static ResourceKey BannerBackgroundBrushKey
        {
            get { return s_BannerBackgroundBrushKey; }
        }

        public static Color BannerTextColor
        {
            get { return s_currentPalette.BannerTextColor; }
        }

        public static ResourceKey BannerTextColorKey
        {
            get { return s_BannerTextColorKey; }
        }

        public static Brush BannerTextBrush
        {
            get { return s_bannerTextBrush; }
        }

        public static ResourceKey BannerTextBrushKey
        {
            get { return s_BannerTextBrushKey; }
        }

        /// <summary>
        /// Like every Color getter, this one reads the palette directly. It never returns a value
        /// from before the last SetColorPalette, unlike the cached brush read through
        /// SwapExpanderUnfocusedBackgroundBrush.
        /// </summary>
        public static Color SwapExpanderUnfocusedBackgroundColor
        {
            get { return s_currentPalette.SwapExpanderUnfocusedBackgroundColor; }
        }

        public static ResourceKey SwapExpanderUnfocusedBackgroundColorKey
        {
            get { return s_SwapExpanderUnfocusedBackgroundColorKey; }
        }

        public static Brush SwapExpanderUnfocusedBackgroundBrush
        {
            get { return s_swapExpanderUnfocusedBackgroundBrush; }
        }

        public static ResourceKey SwapExpanderUnfocusedBackgroundBrushKey
        {
            get { return s_SwapExpanderUnfocusedBackgroundBrushKey; }
        }

        public static Color SwapExpanderFocusedBackgroundColor
        {
            get { return s_currentPalette.SwapExpanderFocusedBackgroundColor; }
        }

        public static ResourceKey SwapExpanderFocusedBackgroundColorKey
        {
            get { return s_SwapExpanderFocusedBackgroundColorKey; }
        }

        public static Brush SwapExpanderFocusedBackgroundBrush
        {
            get { return s_swapExpanderFocusedBackgroundBrush; }
        }

        public static ResourceKey SwapExpanderFocusedBackgroundBrushKey
        {
            get { return s_SwapExpanderFocusedBackgroundBrushKey; }
        }

        public static Color SwapExpanderUnfocusedBorderColor
        {
            get { return s_currentPalette.SwapExpanderUnfocusedBorderColor; }
        }

        public static ResourceKey SwapExpanderUnfocusedBorderColorKey
        {
            get { return s_SwapExpanderUnfocusedBorderColorKey; }
        }

        public static Brush SwapExpanderUnfocusedBorderBrush
        {
            get { return s_swapExpanderUnfocusedBorderBrush; }
        }

        public static ResourceKey SwapExpanderUnfocusedBorderBrushKey
        {
            get { return s_SwapExpanderUnfocusedBorderBrushKey; }
        }

        public static Color SwapExpanderFocusedBorderColor
        {
            get { return s_currentPalette.SwapExpanderFocusedBorderColor; }
        }

        public static ResourceKey SwapExpanderFocusedBorderColorKey
        {
            get { return s_SwapExpanderFocusedBorderColorKey; }
        }

        public static Brush SwapExpanderFocusedBorderBrush
        {
            get { return s_swapExpanderFocusedBorderBrush; }
        }

        public static ResourceKey SwapExpanderFocusedBorderBrushKey
        {
            get { return s_SwapExpanderFocusedBorderBrushKey; }
        }

        /// <summary>
        /// Both the focused and unfocused states use this error border. Choosing between it and the
        /// other border keys is left to the code or markup that uses them.
        /// </summary>
        public static Color SwapExpanderErrorBorderColor
        {
            get { return s_currentPalette.SwapExpanderErrorBorderColor; }
        }

        public static ResourceKey SwapExpanderErrorBorderColorKey
        {
            get { return s_SwapExpanderErrorBorderColorKey; }
        }

        public static Brush SwapExpanderErrorBorderBrush
        {
            get { return s_swapExpanderErrorBorderBrush; }
        }

        public static ResourceKey SwapExpanderErrorBorderBrushKey
        {
            get { return s_SwapExpanderErrorBorderBrushKey; }
        }

        public static Color DeviceDefinitionBannerBackgroundColor
        {
            get { return s_currentPalette.DeviceDefinitionBannerBackgroundColor; }
        }

        public static ResourceKey DeviceDefinitionBannerBackgroundColorKey
        {
            get { return s_DeviceDefinitionBannerBackgroundColorKey; }
        }

        public static Brush DeviceDefinitionBannerBackgroundBrush
        {
            get { return s_deviceDefinitionBannerBackgroundBrush; }
        }

        public static ResourceKey DeviceDefinitionBannerBackgroundBrushKey
        {
            get { return s_DeviceDefinitionBannerBackgroundBrushKey; }
        }

        public static Color ModalWindowBannerBackgroundColor
        {
            get { return s_currentPalette.ModalWindowBannerBackgroundColor; }
        }

        public static ResourceKey ModalWindowBannerBackgroundColorKey
        {
            get { return s_ModalWindowBannerBackgroundColorKey; }
        }

        public static Brush ModalWindowBannerBackgroundBrush
        {
            get { return s_modalWindowBannerBackgroundBrush; }
        }

        public static ResourceKey ModalWindowBannerBackgroundBrushKey
        {
            get { return s_ModalWindowBannerBackgroundBrushKey; }
        }

        public static Color ModalWindowCloseButtonBorderColor
        {
            get { return s_currentPalette.ModalWindowCloseButtonBorderColor; }
        }

        public static ResourceKey ModalWindowCloseButtonBorderColorKey
        {
            get { return s_ModalWindowCloseButtonBorderColorKey; }
        }

        public static Brush ModalWindowCloseButtonBorderBrush
        {
            get { return s_modalWindowCloseButtonBorderBrush; }
        }

        public static ResourceKey ModalWindowCloseButtonBorderBrushKey
        {
            get { return s_ModalWindowCloseButtonBorderBrushKey; }
        }

        public static Color StarterButtonBackgroundColor
        {
            get { return s_currentPalette.StarterButtonBackgroundColor; }
        }

        public static ResourceKey StarterButtonBackgroundColorKey
        {
            get { return s_StarterButtonBackgroundColorKey; }
        }

        public static Brush StarterButtonBackgroundBrush
        {
            get { return s_starterButtonBackgroundBrush; }
        }

        public static ResourceKey StarterButtonBackgroundBrushKey
        {
            get { return s_StarterButtonBackgroundBrushKey; }
        }

        /// <summary>
        /// The starter button's border and background come from two separate palette values. A
        /// palette can give them different colors even though they share a control.
        /// </summary>
        public static Color StarterButtonBorderColor
        {
            get { return s_currentPalette.StarterButtonBorderColor; }
        }

        public static ResourceKey StarterButtonBorderColorKey
        {
            get { return s_StarterButtonBorderColorKey; }
        }

        public static Brush StarterButtonBorderBrush
        {
            get { return s_starterButtonBorderBrush; }
        }

        public static ResourceKey StarterButtonBorderBrushKey
        {
            get { return s_StarterButtonBorderBrushKey; }
        }

        public static Color DataGridReadOnlyBackgroundColor
        {
            get { return s_currentPalette.DataGridReadOnlyBackgroundColor; }
        }

        public static ResourceKey DataGridReadOnlyBackgroundColorKey
        {
            get { return s_DataGridReadOnlyBackgroundColorKey; }
        }

        public static Brush DataGridReadOnlyBackgroundBrush
        {
            get { return s_dataGridReadOnlyBackgroundBrush; }
        }

        public static ResourceKey DataGridReadOnlyBackgroundBrushKey
        {
            get { return s_DataGridReadOnlyBackgroundBrushKey; }
        }

        public static Color DataGridSelectedBackgroundColor
        {
            get { return s_currentPalette.DataGridSelectedBackgroundColor; }
        }

        public static ResourceKey DataGridSelectedBackgroundColorKey
        {
            get { return s_DataGridSelectedBackgroundColorKey; }
        }

        public static Brush DataGridSelectedBackgroundBrush
        {
            get { return s_dataGridSelectedBackgroundBrush; }
        }

        public static ResourceKey DataGridSelectedBackgroundBrushKey
        {
            get { return s_DataGridSelectedBackgroundBrushKey; }
        }

        public static Color DataGridEditBackgroundColor
        {
            get { return s_currentPalette.DataGridEditBackgroundColor; }
        }

        public static ResourceKey DataGridEditBackgroundColorKey
        {
            get { return s_DataGridEditBackgroundColorKey; }
        }

        public static Brush DataGridEditBackgroundBrush
        {
            get { return s_dataGridEditBackgroundBrush; }
        }

        public static ResourceKey DataGridEditBackgroundBrushKey
        {
            get { return s_DataGridEditBackgroundBrushKey; }
        }

        public static Color DataLinkSeparatorBorderColor
        {
            get { return s_currentPalette.DataLinkSeparatorBorderColor; }
        }

        public static ResourceKey DataLinkSeparatorBorderColorKey
        {
            get { return s_DataLinkSeparatorBorderColorKey; }
        }

        public static Brush DataLinkSeparatorBorderBrush
        {
            get { return s_dataLinkSeparatorBorderBrush; }
        }

        public static ResourceKey DataLinkSeparatorBorderBrushKey
        {
            get { return s_DataLinkSeparatorBorderBrushKey; }
        }
        
        public static Color AdvancedEthernetFooterBackgroundColor
        {
            get { return s_currentPalette.AdvancedEthernetFooterBackgroundColor; }
        }
              
        public static ResourceKey AdvancedEthernetFooterBackgroundColorKey
        {
            get { return s_AdvancedEthernetFooterBackgroundColorKey; }
        }

        public static Brush AdvancedEthernetFooterBackgroundBrush
        {
            get { return s_advancedEthernetFooterBackgroundBrush; }
        }
              
        public static ResourceKey AdvancedEthernetFooterBackgroundBrushKey
        {
            get { return s_AdvancedEthernetFooterBackgroundBrushKey; }
        }
              
        public static Color AdvancedEthernetFooterBorderColor
        {
            get { return s_currentPalette.AdvancedEthernetFooterBorderColor; }
        }
              
        public static ResourceKey AdvancedEthernetFooterBorderColorKey
        {
            get { return s_AdvancedEthernetFooterBorderColorKey; }
        }

        public static Brush AdvancedEthernetFooterBorderBrush
        {
            get { return s_advancedEthernetFooterBorderBrush; }
        }
              
        public static ResourceKey AdvancedEthernetFooterBorderBrushKey
        {
            get { return s_AdvancedEthernetFooterBorderBrushKey; }
        }
              
        public static Color NeedMoreOptionsBorderColor
        {
            get { return s_currentPalette.NeedMoreOptionsBorderColor; }
        }
              
        public static ResourceKey NeedMoreOptionsBorderColorKey
        {
            get { return s_NeedMoreOptionsBorderColorKey; }
        }
              
        public static Brush NeedMoreOptionsBorderBrush
        {
            get { return s_needMoreOptionsBorderBrush; }
        }
              
        public static ResourceKey NeedMoreOptionsBorderBrushKey
        {
            get { return s_NeedMoreOptionsBorderBrushKey; }
        }

        public static Color NeedMoreOptionsBackgroundColor
        {
            get { return s_currentPalette.NeedMoreOptionsBackgroundColor; }
        }

        public static ResourceKey NeedMoreOptionsBackgroundColorKey
        {
            get { return s_NeedMoreOptionsBackgroundColorKey; }
        }

        public static Brush NeedMoreOptionsBackgroundBrush
        {
            get { return s_needMoreOptionsBackgroundBrush; }
        }

        public static ResourceKey NeedMoreOptionsBackgroundBrushKey
        {
            get { return s_NeedMoreOptionsBackgroundBrushKey; }
        }
        
        public static Color PeripheralReplaceLinkForegroundColor
        {
            get { return s_currentPalette.PeripheralReplaceLinkForegroundColor; }
        }
              
        public static ResourceKey PeripheralReplaceLinkForegroundColorKey
        {
            get { return s_PeripheralReplaceLinkForegroundColorKey; }
        }

        public static Brush PeripheralReplaceLinkForegroundBrush
        {
            get { return s_peripheralReplaceLinkForegroundBrush; }
        }
              
        public static ResourceKey PeripheralReplaceLinkForegroundBrushKey
        {
            get { return s_PeripheralReplaceLinkForegroundBrushKey; }
        }

        /// <summary>
        /// Shapes usually need a Brush for Stroke, so most markup uses LineStrokeBrushKey. This
        /// Color is for code that builds its own brush or animation.
        /// </summary>
        public static Color LineStrokeColor
        {
            get { return s_currentPalette.LineStrokeColor; }
        }

        public static ResourceKey LineStrokeColorKey
        {
            get { return s_LineStrokeColorKey; }
        }

        public static Brush LineStrokeBrush
        {
            get { return s_lineStrokeBrush; }
        }

        public static ResourceKey LineStrokeBrushKey
        {
            get { return s_LineStrokeBrushKey; }
        }
        
        public static Color ModalWindowFooterBackgroundColor
        {
            get { return s_currentPalette.ModalWindowFooterBackgroundColor; }
        }

        public static ResourceKey ModalWindowFooterBackgroundColorKey
        {
            get { return s_ModalWindowFooterBackgroundColorKey; }
        }

        public static Brush ModalWindowFooterBackgroundBrush
        {
            get { return s_modalWindowFooterBackgroundBrush; }
        }

        public static ResourceKey ModalWindowFooterBackgroundBrushKey
        {
            get { return s_ModalWindowFooterBackgroundBrushKey; }
        }
        
        public static Color StarterButtonDisabledTextForegroundColor
        {
            get { return s_currentPalette.StarterButtonDisabledTextForegroundColor; }
        }
        
        public static ResourceKey StarterButtonDisabledTextForegroundColorKey
        {
            get { return s_StarterButtonDisabledTextForegroundColorKey; }
        }

        public static Brush StarterButtonDisabledTextForegroundBrush
        {
            get { return s_starterButtonDisabledTextForegroundBrush; }
        }

        public static ResourceKey StarterButtonDisabledTextForegroundBrushKey
        {
            get { return s_StarterButtonDisabledTextForegroundBrushKey; }
        }
        
        /// <summary>
        /// This getter and the rest of the tree-view arrow set all delegate to same-named palette
        /// members. A palette that leaves one of them unset affects only that entry.
        /// </summary>
        public static Color TreeViewItemArrowStaticStrokeColor
        {
            get { return s_currentPalette.TreeViewItemArrowStaticStrokeColor; }
        }

        public static ResourceKey TreeViewItemArrowStaticStrokeColorKey
        {
            get { return s_TreeViewItemArrowStaticStrokeColorKey; }
        }

        public static Brush TreeViewItemArrowStaticStrokeBrush
        {
            get { return s_treeViewItemArrowStaticStrokeBrush; }
        }

        public static ResourceKey TreeViewItemArrowStaticStrokeBrushKey
        {
            get { return s_TreeViewItemArrowStaticStrokeBrushKey; }
        }

        public static Color TreeViewItemArrowMouseOverStrokeColor
        {
            get { return s_currentPalette.TreeViewItemArrowMouseOverStrokeColor; }
        }

        public static ResourceKey TreeViewItemArrowMouseOverStrokeColorKey
        {
            get { return s_TreeViewItemArrowMouseOverStrokeColorKey; }
        }

        public static Brush TreeViewItemArrowMouseOverStrokeBrush
        {
            get { return s_treeViewItemArrowMouseOverStrokeBrush; }
        }

        public static ResourceKey TreeViewItemArrowMouseOverStrokeBrushKey
        {
            get { return s_TreeViewItemArrowMouseOverStrokeBrushKey; }
        }

        public static Color TreeViewItemArrowStaticCheckedStrokeColor
        {
            get { return s_currentPalette.TreeViewItemArrowStaticCheckedStrokeColor; }
        }

        public static ResourceKey TreeViewItemArrowStaticCheckedStrokeColorKey
        {
            get { return s_TreeViewItemArrowStaticCheckedStrokeColorKey; }
        }

        public static Brush TreeViewItemArrowStaticCheckedStrokeBrush
        {
            get { return s_treeViewItemArrowStaticCheckedStrokeBrush; }
        }

        public static ResourceKey TreeViewItemArrowStaticCheckedStrokeBrushKey
        {
            get { return s_TreeViewItemArrowStaticCheckedStrokeBrushKey; }
        }

        public static Color TreeViewItemArrowStaticCheckedFillColor
        {
            get { return s_currentPalette.TreeViewItemArrowStaticCheckedFillColor; }
        }

        public static ResourceKey TreeViewItemArrowStaticCheckedFillColorKey
        {
            get { return s_TreeViewItemArrowStaticCheckedFillColorKey; }
        }

        public static Brush TreeViewItemArrowStaticCheckedFillBrush
        {
            get { return s_treeViewItemArrowStaticCheckedFillBrush; }
        }

        public static ResourceKey TreeViewItemArrowStaticCheckedFillBrushKey
        {
            get { return s_TreeViewItemArrowStaticCheckedFillBrushKey; }
        }

        public static Color TreeViewItemArrowMouseOverCheckedStrokeColor
        {
            get { return s_currentPalette.TreeViewItemArrowMouseOverCheckedStrokeColor; }
        }

        public static ResourceKey TreeViewItemArrowMouseOverCheckedStrokeColorKey
        {
            get { return s_TreeViewItemArrowMouseOverCheckedStrokeColorKey; }
        }

        public static Brush TreeViewItemArrowMouseOverCheckedStrokeBrush
        {
            get { return s_treeViewItemArrowMouseOverCheckedStrokeBrush; }
        }

        public static ResourceKey TreeViewItemArrowMouseOverCheckedStrokeBrushKey
        {
            get { return s_TreeViewItemArrowMouseOverCheckedStrokeBrushKey; }
        }

        /// <summary>
        /// The fill for the checked mouse-over state is kept apart from its stroke. A template can
        /// combine the two, for example outlining in one color and filling in another.
        /// </summary>
        public static Color TreeViewItemArrowMouseOverCheckedFillColor
        {
            get { return s_currentPalette.TreeViewItemArrowMouseOverCheckedFillColor ; }
        }

        public static ResourceKey TreeViewItemArrowMouseOverCheckedFillColorKey
        {
            get { return s_TreeViewItemArrowMouseOverCheckedFillColorKey; }
        }

        public static Brush TreeViewItemArrowMouseOverCheckedFillBrush
        {
            get { return s_treeViewItemArrowMouseOverCheckedFillBrush; }
        }

        public static ResourceKey TreeViewItemArrowMouseOverCheckedFillBrushKey
        {
            get { return s_TreeViewItemArrowMouseOverCheckedFillBrushKey; }
        }

        public static Color TabControlBackgroundColor
        {
            get { return s_currentPalette.TabControlBackgroundColor; }
        }

        public static ResourceKey TabControlBackgroundColorKey
        {
            get { return s_TabControlBackgroundColorKey; }
        }

        public static Brush TabControlBackgroundBrush
        {
            get { return s_tabControlBackgroundBrush; }
        }

        public static ResourceKey TabControlBackgroundBrushKey
        {
            get { return s_TabControlBackgroundBrushKey; }
        }

        public static Color ModalWindowBackgroundColor
        {
            get { return s_currentPalette.ModalWindowBackgroundColor; }
        }

        public static ResourceKey ModalWindowBackgroundColorKey
        {
            get { return s_ModalWindowBackgroundColorKey; }
        }

        public static Brush ModalWindowBackgroundBrush
        {
            get { return s_modalWindowBackgroundBrush; }
        }

        public static ResourceKey ModalWindowBackgroundBrushKey
        {
            get { return s_ModalWindowBackgroundBrushKey; }
        }

        public static Color ModalWindowBorderColor
        {
            get { return s_currentPalette.ModalWindowBorderColor; }
        }

        public static ResourceKey ModalWindowBorderColorKey
        {
            get { return s_ModalWindowBorderColorKey; }
        }

        public static Brush ModalWindowBorderBrush
        {
            get { return s_modalWindowBorderBrush; }
        }

        public static ResourceKey ModalWindowBorderBrushKey
        {
            get { return s_ModalWindowBorderBrushKey; }
        }

        /// <summary>
        /// A control switching between the enabled and disabled looks has to change keys. No
        /// resource here follows an enabled flag on its own.
        /// </summary>
        public static Color ADCEnabledForegroundColor
        {
            get { return s_currentPalette.ADCEnabledForegroundColor; }
        }

        public static ResourceKey ADCEnabledForegroundColorKey
        {
            get { return s_ADCEnabledForegroundColorKey; }
        }

        public static Brush ADCEnabledForegroundBrush
        {
            get { return s_adcEnabledForegroundBrush; }
        }

        public static ResourceKey ADCEnabledForegroundBrushKey
        {
            get { return s_ADCEnabledForegroundBrushKey; }
        }

        public static Color ADCDisabledForegroundColor
        {
            get { return s_currentPalette.ADCDisabledForegroundColor; }
        }

        public static ResourceKey ADCDisabledForegroundColorKey
        {
            get { return s_ADCDisabledForegroundColorKey; }
        }

        public static Brush ADCDisabledForegroundBrush
        {
            get { return s_adcDisabledForegroundBrush; }
        }

        public static ResourceKey ADCDisabledForegroundBrushKey
        {
            get { return s_ADCDisabledForegroundBrushKey; }
        }

        public static Color StatusEventCardHeaderBackgroundColor
        {
            get { return s_currentPalette.StatusEventCardHeaderBackgroundColor; }
        }

        public static ResourceKey StatusEventCardHeaderBackgroundColorKey
        {
            get { return s_StatusEventCardHeaderBackgroundColorKey; }
        }

        public static Brush StatusEventCardHeaderBackgroundBrush
        {
            get { return s_statusEventCardHeaderBackgroundBrush; }
        }

        public static ResourceKey StatusEventCardHeaderBackgroundBrushKey
        {
            get { return s_StatusEventCardHeaderBackgroundBrushKey; }
        }

        /// <summary>
        /// This value reads the palette live. MouseOverBrush, by contrast, was built at the last
        /// rebuild, so the two can only disagree while a rebuild is in progress.
        /// </summary>
        public static Color MouseOverColor
        {
            get { return s_currentPalette.MouseOverColor; }
        }

        public static ResourceKey MouseOverColorKey
        {
            get { return s_MouseOverColorKey; }
        }

        public static Brush MouseOverBrush
        {
            get { return s_mouseOverBrush; }
        }

        public static ResourceKey MouseOverBrushKey
        {
            get { return s_MouseOverBrushKey; }
        }

        /// <summary>
        /// Like the other list colors, it is rebuilt on every preference change, because the
        /// handler does not check the event category.
        /// </summary>
        public static Color SelectedUnfocusedColor
        {
            get { return s_currentPalette.SelectedUnfocusedColor; }
        }

        public static ResourceKey SelectedUnfocusedColorKey
        {
            get { return s_SelectedUnfocusedColorKey; }
        }

        public static Brush SelectedUnfocusedBrush
        {
            get { return s_selectedUnfocusedBrush; }
        }

        public static ResourceKey SelectedUnfocusedBrushKey
        {
            get { return s_SelectedUnfocusedBrushKey; }
        }

        public static Color ButtonHoverColor
        {
            get { return s_currentPalette.ButtonHoverColor; }
        }

        public static ResourceKey ButtonHoverColorKey
        {
            get { return s_ButtonHoverColorKey; }
        }

        public static Brush ButtonHoverBrush
        {
            get { return s_buttonHoverBrush; }
        }

        public static ResourceKey ButtonHoverBrushKey
        {
            get { return s_ButtonHoverBrushKey; }
        }

        public static Color ButtonClickColor
        {
            get { return s_currentPalette.ButtonClickColor; }
        }

        public static ResourceKey ButtonClickColorKey
        {
            get { return s_ButtonClickColorKey; }
        }

        public static Brush ButtonClickBrush
        {
            get { return s_buttonClickBrush; }
        }

        public static ResourceKey ButtonClickBrushKey
        {
            get { return s_ButtonClickBrushKey; }
        }

        /// <summary>
        /// Despite the name, the value comes entirely from the active palette. The high-contrast
        /// palette decides what this Color is when contrast is on.
        /// </summary>
        public static Color RedTextColor
        {
            get { return s_currentPalette.RedTextColor; }
        }

        public static ResourceKey RedTextColorKey
        {
            get { return s_RedTextColorKey; }
        }

        public static Brush RedTextBrush
        {
            get { return s_redTextBrush; }
        }

        public static ResourceKey RedTextBrushKey
        {
            get { return s_RedTextBrushKey; }
        }

        /// <summary>
        /// This is the last Color getter. Like the others, it depends on s_currentPalette, which
        /// the static constructor sets before any getter can be reached.
        /// </summary>
        public static Color MessageHeaderColor
        {
            get { return s_currentPalette.MessageHeaderColor; }
        }

        public static ResourceKey MessageHeaderColorKey
        {
            get { return s_MessageHeaderColorKey; }
        }

        /// <summary>
        /// The object returned here is the one stored under MessageHeaderBrushKey by the last
        /// rebuild. The two are the same reference until the next UserPreferenceChanged.
        /// </summary>
        public static Brush MessageHeaderBrush
        {
            get { return s_messageHeaderBrush; }
        }

        /// <summary>
        /// This key is published last in each rebuild. A missing Application.Current leaves it, and
        /// every other key, absent from the dictionary.
        /// </summary>
        public static ResourceKey MessageHeaderBrushKey
        {
            get { return s_MessageHeaderBrushKey; }
        }
    }
}
