using System.Windows.Input;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.ViewModel.Command;
using TORLELIX.ModelInterface.Reporting;
using TORLELIX.ServicesProvider;


namespace TORLELIX.SLE.ViewModel
{
    public class SafetyEditorHeaderVM : VMBase
    {
        private const string autoAssignEnabledImagePath = "Resources/EnableAutoAssign.PNG";
        private const string autoAssignDisableImagePath = "Resources/DisableAutoAssign.png";

        private DelegateCommand expandedCommand;
        private DelegateCommand collapsedCommand;
        private DelegateCommand reportCommand;

        /// <summary>
        /// Starts enabled, so the first image and tooltip show the enabled state.
        /// </summary>
        private bool isAutoAssignEnabled_=true;

        /// <summary>
        /// Initializes a new instance of the <see cref="SafetyEditorHeaderVM" /> class.
        /// </summary>
        /// <param name="editorVM"></param>
        public SafetyEditorHeaderVM(SafetyEditorVM editorVM)
            : base(null)
        {
            this.EditorVM = editorVM;
        }
        /// <summary>
        /// Gets or sets the EditorVM.
        /// </summary>
        /// <value>
        /// The EditorVM.
        /// </value>
        public SafetyEditorVM EditorVM { get; set; }

        /// <summary>
        /// Gets or sets whether AutoAssign is enabled.
        /// </summary>
        public bool IsAutoAssignEnabled
        {
            get { return isAutoAssignEnabled_; }
            set
            {
                // Notifies only on a real change, so bindings are not refreshed on redundant sets.
                if (isAutoAssignEnabled_ != value)
                {
                    isAutoAssignEnabled_ = value;

                    //Notify Tooltip and AutoAssignImage changed
                    this.OnPropertyChanged(@"TooltipMessage");
                    this.OnPropertyChanged(@"AutoAssignImagePath");
                }
            }
        }
        
        /// <summary>
        /// Gets the Image path of AutoAssign indicator.
        /// </summary>
        public string AutoAssignImagePath
        {
            get { return this.IsAutoAssignEnabled ? autoAssignEnabledImagePath : autoAssignDisableImagePath; }
        }
        
        /// <summary>
        /// Gets the tooltip message of AutoAssign(Enable/Disable) toggle button in Drawing Canvas.
        /// </summary>
        public string TooltipMessage
        {
            // The tooltip names the action a click would take, so it is the opposite of the
            // current state.
            get { return this.IsAutoAssignEnabled ? SafetyLogicEditorViewRes.DisableAutoAssignTooltip : SafetyLogicEditorViewRes.EnableAutoAssignTooltip; }
        }

        /// <summary>
        /// Gets the expanded command.
        /// </summary>
        /// <value>
        /// The expanded command.
        /// </value>
        public ICommand ExpandedCommand
        {
            get
            {
                // Created once and cached, so every binding gets the same command instance.
                if (this.expandedCommand == null)
                {
                    this.expandedCommand = new DelegateCommand(() => this.ExpandAllFunctionBlock());
                }

                return this.expandedCommand;
            }
        }

        /// <summary>
        /// Gets the collapsed command.
        /// </summary>
        /// <value>
        /// The collapsed command.
        /// </value>
        public ICommand CollapsedCommand
        {
            get
            {
                if (this.collapsedCommand == null)
                {
                    this.collapsedCommand = new DelegateCommand(() => this.CollapseAllFunctionBlock());
                }
                return this.collapsedCommand;
            }
        }

        /// <summary>
        /// Handle the event that Expand All button is clicked.
        /// </summary>
        private void ExpandAllFunctionBlock()
        {
            this.SetAllFunctionBlockExpandState(ExpanderMode.ExpandAll);
        }

        /// <summary>
        /// Handle the event that Collapse All button is clicked.
        /// </summary>
        private void CollapseAllFunctionBlock()
        {
            this.SetAllFunctionBlockExpandState(ExpanderMode.CollapseAll);
        }

        /// <summary>
        /// Change the toggle state of expander shown in each function block view model.
        /// </summary>
        /// <param name="mode">This value determine the toggle state</param>
        private void SetAllFunctionBlockExpandState(ExpanderMode mode)
        {
            //Record the currently selected view model.
            var tempVM = this.EditorVM.SelectedVM;

            foreach (FunctionBlockVM fb in this.EditorVM.FBVMList)
            {
                fb.UpdateExpanderState(mode);
            }

            //Restore the currently selected view model.
            this.EditorVM.SelectedVM = tempVM;
        }

        /// <summary>
        /// Gets the Generate Report command.
        /// </summary>
        /// <value>
        /// The Report command.
        /// </value>
        public ICommand ReportCommand
        {
            get
            {
                if (this.reportCommand == null)
                {
                    this.reportCommand = new DelegateCommand(() => this.ReportFunctionBlock());
                }

                return this.reportCommand;
            }
        }

        /// <summary>
        /// Handle the event that Generate Report icon is clicked.
        /// </summary>
        private void ReportFunctionBlock()
        {
            // Null when no IReportingManager is registered, and the next line then throws
            // NullReferenceException.
            IReportingManager reportManager = GsrServicesProvider.Instance.GetServiceProvider(typeof(IReportingManager)) as IReportingManager;
            reportManager.GenerateReport();
        }
    }

}
