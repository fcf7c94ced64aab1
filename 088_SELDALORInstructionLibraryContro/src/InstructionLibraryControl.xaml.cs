namespace SELDALOR.InstructionLibrary.Control
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Controls;
    using SELDALOR.CustomControls.TabControlEx;
    using SELDALOR.InstructionLibrary.Interop;

    /// <summary>
    /// Interaction logic for InstructionLibraryControl.xaml
    /// </summary>
    public partial class InstructionLibraryControl : UserControl, IInstructionLibraryControl, IDisposable
    {
        #region Fields

        /// <summary>
        /// Init flag.
        /// </summary>
        private bool isInitialized;

        /// <summary>
        /// The InstructionLibraryHelpKeyword is the context-sensitive help keyword that connects the InstructionLibraryIControl to the CCW.Help system.
        /// </summary>
        private const string InstructionLibraryHelpKeyword = "CCW_InstructionLibrary_Toolbar";

        /// <summary>
        /// The SetHelpKeywordAction
        /// </summary>
        #pragma warning disable 0649
        public Action<string> SetHelpKeywordAction;
        #pragma warning restore 0649

        /// <summary>
        /// Defines if the control is disposed already.
        /// </summary>
        private bool disposed;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InstructionLibraryControl" /> class.
        /// </summary>
        public InstructionLibraryControl()
        {
            this.InitializeComponent();

            Loaded += InstructionLibraryControl_Loaded;

            // The item events are routed, so one handler on the control catches them from every
            // tab.
            this.AddHandler(DragableItem.MouseEnterWithinEvent, new TabControlEvents.DragableItemEventHandler(this.ItmeMouseEnterHandlerTarget));
            this.AddHandler(DragableItem.MouseLeaveWithinEvent, new TabControlEvents.DragableItemEventHandler(this.ItmeMouseLeaveHandlerTarget));
        }

        /// <summary>
        /// GUI Initialization trick after complete load
        /// </summary>
        private void InstructionLibraryControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can be raised again each time the control is put back into the visual tree,
            // so the first tab is chosen only once and a later tab choice is kept.
            if (!this.isInitialized)
            {
                //Select first tab is the default item
                this.tabControl.SelectedIndex = 0;

                this.isInitialized = true;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Hack to inject the IInstructionLibraryViewModel
        /// </summary>
        public void InjectContext(object context)
        {
            // Any object is accepted, and whatever is set here is what Dispose will try to
            // dispose.
            DataContext = context;
        }

        /// <summary>
        /// Open the IDrawingCanvas Context Sensitive Help when a drawingInstruction DragableItem is being hovered.
        /// </summary>
        /// <remarks>This is a hack.</remarks>
        private void ItmeMouseEnterHandlerTarget(object sender, TabControlEvents.DragableItemEventArgs e)
        {
            if (e != null && e.DragableItem != null)
            {
                if (SetHelpKeywordAction != null)
                {
                    // An item that is not bound to an instruction leaves the keyword as it is.
                    IInstruction instruction = e.DragableItem.DataContext as IInstruction;
                    if (instruction != null)
                    {
                        SetHelpKeywordAction(instruction.F1Keyword);
                    }
                }
            }
        }

        /// <summary>
        /// Restore the library Context Sensitive Help when a drawingInstruction DragableItem is no longer hovered.
        /// </summary>
        /// <remarks>This is a hack.</remarks>
        private void ItmeMouseLeaveHandlerTarget(object sender, TabControlEvents.DragableItemEventArgs e)
        {
            if (e != null && e.DragableItem != null)
            {
                // Only an instruction item changes the keyword on enter, so only leaving one
                // restores the panel keyword, and leaving any other item keeps the current one.
                if (SetHelpKeywordAction != null && e.DragableItem.DataContext is IInstruction)
                {
                    SetHelpKeywordAction(InstructionLibraryHelpKeyword);
                }
            }
        }

        /// <summary>
        /// Called when the <see cref="E:Mouse.MouseEnter" /> event occurs.
        /// </summary>
        /// <param name="e">The event data for the <see cref="Mouse.MouseEnter" /> event.</param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            if (SetHelpKeywordAction != null)
            {
                // Hovering anywhere in the panel selects its own help topic until an instruction
                // item is hovered.
                this.SetHelpKeywordAction(InstructionLibraryHelpKeyword);
            }

            base.OnMouseEnter(e);
        }

        /// <summary>
        /// Called when the <see cref="E:Mouse.MouseLeave" /> event occurs.
        /// </summary>
        /// <param name="e">The event data for the <see cref="Mouse.MouseLeave" /> event.</param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            if (SetHelpKeywordAction != null)
            {
                // Leaving the panel passes null, so the host no longer uses a keyword from this
                // control.
                this.SetHelpKeywordAction(null);
            }

            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Finalizer
        /// </summary>
        ~InstructionLibraryControl()
        {
            // Finalizer calls Dispose(false)
            Dispose(false);
        }

        /// <summary>
        /// Implementation of Dispose pattern
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The finalizer is skipped because Dispose has already run.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Implementation of Dispose pattern
        /// </summary>
        /// <param name="disposing">Defines if explicitly called.</param>
        protected virtual void Dispose(bool disposing)
        {
            // A second call does nothing, so the data context is disposed at most once.
            if (disposed)
            {
                return;
            }

            // When called from the finalizer, only the flag is set, because the data context is a
            // WPF property that must not be touched off the UI thread.
            if (disposing)
            {
                // Take the data context before clearing it, so the view model can still be
                // disposed after the binding to it is dropped.
                IDisposable disposable = this.DataContext as IDisposable;

                // Clearing the data context first detaches the bindings, so nothing in the view
                // reads the view model while it is being disposed.
                DataContext = null;

                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }

            disposed = true;
        }

        #endregion
    }
}
