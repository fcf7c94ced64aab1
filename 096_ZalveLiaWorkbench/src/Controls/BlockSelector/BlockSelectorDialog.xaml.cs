/*
 * Hosts the block selector in a window that has no taskbar entry, and gives the same
 * BlockSelectorContext to itself and to the embedded blockUC control. Width and expanded height
 * live in static fields, so the size used in one dialog carries over to the next. The constructor
 * clamps them to the owner window, and the IsExpanded handler switches between a fixed 200-pixel
 * collapsed layout and a resizable one. OnClosed stores the final width. The OK, Help and Close
 * routed commands work on the context, and OK only runs DoOK after the context POU has been made
 * modifiable.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;

namespace ZalveLia.Workbench.Controls.BlockSelector
{
    /// <summary>
    /// Interaction logic for BlockSelectorDialog.xaml
    /// </summary>
    public partial class BlockSelectorDialog : Window
    {
        /// <summary>
        /// Smallest size of the expanded layout, and also the lower limit when clamping against the
        /// owner window.
        /// </summary>
        private const double BlockWidth = 300;
        private const double BlockHeight = 400;

        /// <summary>
        /// Static, so every dialog instance shares them and reopens at the last used size; 800
        /// applies until a dialog has closed or collapsed.
        /// </summary>
        private static double _lastWidth = 800;
        private static double _lastHeight = 800;
        /// <summary>
        /// Holds the IsExpanded property name, filled on each data context change;
        /// Context_PropertyChanged compares incoming names against it.
        /// </summary>
        private static string _isExpandendPropertyName;

        public BlockSelectorDialog()
        {
            InitializeComponent();
            ShowInTaskbar = false;

            // The owner may resolve to nothing, since the result is cast with as; the clamping
            // below is then skipped.
            Owner = ZalveLia.DotNet.Util.WpfWindowUtils.ResolveOwnerWpf() as Window;

            DataContextChanged += BlockSelectorDialog_DataContextChanged;

            if (Owner != null)
            {

                // Example: an owner 600 high gives maxHeight 580, so a remembered 800 shrinks to
                // 580; an owner only 300 high still allows 400 because of the Max with
                // BlockHeight.
                double maxHeight = Math.Max(BlockHeight, Owner.ActualHeight - 20);
                double maxWidth = Math.Max(BlockWidth, Owner.ActualWidth - 20);

                _lastWidth = Math.Min(_lastWidth, maxWidth);
                _lastHeight = Math.Min(_lastHeight, maxHeight);
            }
        }

        private void BlockSelectorDialog_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (Context != null)
            {
                _isExpandendPropertyName =
                    Context.GetPropertyName<BlockSelectorContext, bool>(c => c.IsExpanded);
                // Subscribes on every data context change; the handler then follows IsExpanded
                // changes on the new context.
                Context.PropertyChanged += Context_PropertyChanged;

                // Calls the handler once by hand so the layout matches the current IsExpanded
                // value at once, rather than waiting for the first change.
                Context_PropertyChanged(Context,
                    new PropertyChangedEventArgs(
                        Context.GetPropertyName<BlockSelectorContext, bool>(c => c.IsExpanded)));
            }
            // Applied even when the new context is null.
            Width = _lastWidth;
        }

        private void Context_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == _isExpandendPropertyName)
            {
                if (Context.IsExpanded)
                {
                    MinHeight = BlockHeight;
                    MaxHeight = Double.PositiveInfinity;
                    Height = Math.Max(BlockHeight, _lastHeight);
                    // In the expanded layout the top row takes the spare space; in the collapsed
                    // layout the middle row does.
                    topRow.Height = new GridLength(1, GridUnitType.Star);
                    middleRow.Height = new GridLength(1, GridUnitType.Auto);
                }
                else
                {
                    // Only heights from the expanded layout are remembered; the collapsed 200 is
                    // below 400, so collapsing never overwrites the stored height.
                    if (Height >= BlockHeight)
                    {
                        _lastHeight = Height;
                    }
                    // Assigns right to left, MinHeight, then MaxHeight, then Height, so the window
                    // is pinned at 200 and cannot be resized.
                    Height = MaxHeight = MinHeight = 200;
                    topRow.Height = new GridLength(1, GridUnitType.Auto);
                    middleRow.Height = new GridLength(1, GridUnitType.Star);
                }
            }
        }

        public BlockSelectorContext Context
        {
            get
            {
                return (BlockSelectorContext)DataContext;
            }

            set
            {
                // The embedded control receives the same context directly, which raises its own
                // DataContextChanged handling.
                blockUC.DataContext = value;
                DataContext = value;
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            // Only the width is saved here; the height is saved when the dialog collapses.
            _lastWidth = Width;
            base.OnClosed(e);
        }

        #region OK 

        private void CommandOk_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // OK is enabled only when a context exists and reports IsValid.
            e.CanExecute = Context != null ? Context.IsValid : false;
            e.Handled = true;
        }

        private void CommandOk_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if ((Context != null) && (Context.ContextPou != null))
            {
                // If the POU cannot be made modifiable, nothing happens and the dialog stays open.
                if (Acf.Aam.Util.EditUtils.MakeModifiable(Context.ContextPou, true))
                {
                    try
                    {
                        // A user cancel thrown from DoOK is swallowed before Close runs, so the
                        // dialog stays open.
                        Context.DoOK();
                        Close();
                    }
                    catch (Acf.Core.Authoring.AcfOperationCanceledByUserException)
                    {
                    }
                }
            }

            // Marked handled even when no action was taken.
            e.Handled = true;
        }

        /// <summary>
        /// Button path: unlike the command path, it also catches access-denied errors and reports
        /// them.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if ((Context != null) && (Context.ContextPou != null))
                {
                    if (Acf.Aam.Util.EditUtils.MakeModifiable(Context.ContextPou, true))
                    {
                        Context.DoOK();
                        Close();
                    }
                }
            }
            catch (Acf.Core.Authoring.AcfElementAccessDeniedException ex)
            {
                // The context POU serves as the service provider for the UI shell; without a shell
                // the exception is rethrown.
                Acf.Core.Shell.IAcfUIShell acfUIShell = ((IServiceProvider)Context.ContextPou)
                    .GetService(typeof(Acf.Core.Shell.SAcfUIShell)) as Acf.Core.Shell.IAcfUIShell;
                if (acfUIShell != null)
                {
                    acfUIShell.ReportError(GetType().Assembly.FullName, ex, GetType(), string.Empty);
                }
                else 
                {
                    throw;
                }
            }
            catch (Acf.Core.Authoring.AcfOperationCanceledByUserException)
            {
            }
        }

        #endregion

        #region Help 

        private void CommandHelp_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// Looks for the focused element whose DataContext is a WbBlockInfo, takes the POU's own
        /// HelpLink or, for function blocks, the provider's link, and otherwise falls back to
        /// DefaultF1KeyWord.
        /// </summary>
        private void CommandHelp_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // item help
            if (Context.CurrentBlock != null)
            {
                FrameworkElement fe = FocusManager.GetFocusedElement(this) as FrameworkElement;
                if ((fe != null) && (fe.DataContext is WbBlockInfo))
                {
                    WbBlockInfo item = (WbBlockInfo)fe.DataContext;

                    // help link from pou
                    Acf.Core.Authoring.IAcfHelpLinkedPart linkable = item.Pou as Acf.Core.Authoring.IAcfHelpLinkedPart;
                    string help = string.Empty;
                    if ((linkable != null) && !string.IsNullOrEmpty(linkable.HelpLink))
                    {
                        help = linkable.HelpLink;
                    }
                    // help link from Providers
                    else if (item.Pou.Category == Acf.Control.AcfPouCategory.FunctionBlock)
                    {
                        Acf.Core.Authoring.IAcfHelpLinkProvider helpProvider = (Acf.Core.Authoring.IAcfHelpLinkProvider)((IServiceProvider)item.Pou).GetService(typeof(Acf.Core.Authoring.IAcfHelpLinkProvider));
                        if (helpProvider != null)
                        {
                            // The provider is queried with the upper-cased POU name, for example
                            // "ton" becomes "TON".
                            Acf.Core.Authoring.IAcfHelpLinkedPart part = helpProvider.GetHelpLink(typeof(Acf.Control.Iec61131.IAcfFunctionBlock), item.Pou.Name.ToUpper());
                            if (part != null)
                            {
                                help = part.HelpLink;
                            }
                        }
                    }

                    // An empty keyword falls through to the default help below.
                    if (!string.IsNullOrEmpty(help))
                    {
                        Context.Manager.HelpService.ShowHelpFromKeyword(help);
                        e.Handled = true;
                        return;
                    }
                }
            }

            // default help
            Context.Manager.HelpService.ShowHelpFromKeyword(Context.DefaultF1KeyWord);
            e.Handled = true;
        }

        #endregion

        #region Close

        private void CommandClose_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Close is always available.
            e.CanExecute = true;
            e.Handled = true;
        }

        private void CommandClose_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        #endregion
    }
}
