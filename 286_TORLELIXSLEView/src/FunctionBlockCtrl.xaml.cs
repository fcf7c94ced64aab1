/*
 * Shows a function block in the safety editor and keeps its input and output pin controls in step
 * with the pin counts of its FunctionBlockVM. InjectDependencies sets the DataContext and
 * subscribes to the view model's delete and rename requests. It also writes the pin counts into
 * the two dependency properties and then binds them two-way. Each count change runs a callback
 * that adds or removes pin controls in the header's pin containers. Anchor updates translate each
 * pin's connect point into editor coordinates and then ask the editor view model to recompute
 * branch points. An optional parameter panel is created by reflection from a type name, and mouse
 * and menu handlers drive selection, context menu, tooltips, rename, delete and help.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using System.Xml.Linq;
using TORLELIX.SLE.ViewModel;
using TORLELIX.SLE.View.Helpers;
using TORLELIX.SLE.Interfaces;
using TORLELIX.Utility;
using TORLELIX.Logger;

namespace TORLELIX.SLE.View
{
    public partial class FunctionBlockCtrl : UserControl
    {
        // Specify the Dependence properties being used by SLE editor
        public static readonly DependencyProperty InputPinCountProperty = DependencyProperty.Register("InputPinCount", typeof(int), typeof(FunctionBlockCtrl),
                                        new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                              new PropertyChangedCallback(InputPinCountPropertyChanged)));

        public static readonly DependencyProperty OutputPinCountProperty = DependencyProperty.Register("OutputPinCount", typeof(int), typeof(FunctionBlockCtrl),
                                        new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                              new PropertyChangedCallback(OutputPinCountPropertyChanged)));

        /// <summary>
        /// Changing this property copies the new image straight into the header's image element, so
        /// the header shows whatever was last assigned here.
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(ImageSource), typeof(FunctionBlockCtrl),
                                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender,
                                              new PropertyChangedCallback(IconPropertyChangedCallback)));

        /// <summary>
        /// Each pin control gets a 20-unit bottom margin, which sets the vertical spacing between
        /// stacked pins.
        /// </summary>
        private readonly Thickness PinCtrlMargin = new Thickness(0, 0, 0, 20);

        /// <summary>
        /// Pin controls are kept in pin order: entry i is built from vm_.InputPinVMs[i] by
        /// IncreaseInputCount, and the same holds for the output list.
        /// </summary>
        private List<FBInputPinCtrl> inputPinsList_ = new List<FBInputPinCtrl>();
        private List<FBOutputPinCtrl> outputPinsList_ = new List<FBOutputPinCtrl>();
        /// <summary>
        /// May be null after construction; the Editor property then finds the editor in the visual
        /// tree on first use.
        /// </summary>
        private SafetyEditorCtrl editor_ = null;
        private FunctionBlockVM vm_ = null;
        private SafetyEditorVM editorVM_ = null;
        /// <summary>
        /// Starts as an empty string so the ParamsConfigUIDesc setter has a value to compare
        /// against; the first non-blank description therefore always loads a panel.
        /// </summary>
        private string paramsConfigUIDesc_ = string.Empty;

        #region Public Properties
        // Maintain the synchronization for pins count
        public List<FBInputPinCtrl> InputPinsList
        {
            get { return inputPinsList_; }
        }

        public List<FBOutputPinCtrl> OutputPinsList
        {
            get { return outputPinsList_; }
        }

        // Whether this function block has input pin inverted.
        public bool HasInputPinInverted
        {
            // False when the block has no input pins.
            get { return InputPinsList.Exists(i => i.IsInverted); }
        }

        /// <summary>
        /// Set only by LoadParamsConfigUI; stays null when the block has no parameter panel or the
        /// created type is not a ParamsConfigUIBase.
        /// </summary>
        private ParamsConfigUIBase ParamsConfigCtrl
        {
            get;
            set;
        }

        private FunctionBlockCtrl() : this(null) { }
        public FunctionBlockCtrl(FunctionBlockVM vm) : this(vm, null) { }
        /// <summary>
        /// editorCtrl may be null; the editor is then looked up lazily through the Editor property.
        /// </summary>
        public FunctionBlockCtrl(FunctionBlockVM vm, SafetyEditorCtrl editorCtrl)
        {
            this.InitializeComponent();

            // Remember the editor control for following usage.   
            this.editor_ = editorCtrl;

            // Must run after InitializeComponent, because the count callbacks and parameter
            // loading use named elements such as FbHeaderCtrl and ParamsConfigExpander.
            this.InjectDependencies(vm);
        }

        /// <summary>
        /// Caches the editor once found. A lookup made while the control is not yet under a
        /// SafetyEditorCtrl returns null, and because null is not cached, later calls search again.
        /// </summary>
        private SafetyEditorCtrl Editor
        {
            get
            {
                if (this.editor_ == null)
                {
                    this.editor_ = UIHelper.FindVisualParent<SafetyEditorCtrl>(this);
                }

                return this.editor_;
            }
        }

        /// <summary>
        /// This method will set up the initializing for the FunctionBlockCtrl.
        /// NOTICE: This method will be called when created in repeat button's content.
        /// </summary>
        public void InjectDependencies(FunctionBlockVM fbVM)
        {
            // This index is provisional: FunctionContainer.AddFunctionBlockCtrl overwrites it with
            // the container's own index.
            if (fbVM != null)
            {
                // Preset the Instance ID to Control just for verifying purpose in following logic
                this.InstanceIndex = fbVM.InstanceID;
            }

            this.DataContext = fbVM;
            this.vm_ = fbVM;

            // Delete requests remove this control from the editor and its VM from the editor VM;
            // rename requests put the header text into edit mode.
            vm_.DeleteEvent += new VMBase.DeleteEventHandler(FunctionBlockVM_DeleteFunctionBlockEvent);
            vm_.RenameEvent += new Action<VMBase>(FunctionBlockVM_RenameFunctionBlockEvent);

            // vm_ must be assigned before these lines because the count callbacks build pins from
            // vm_.InputPinVMs and vm_.OutputPinVMs. Example: a fresh control with 0 pins and
            // fbVM.InputPinCount of 3 creates three input pin controls from InputPinVMs[0] to [2].
            InputPinCount = fbVM.InputPinCount;
            OutputPinCount = fbVM.OutputPinCount;

            // A changed, non-blank description loads the parameter panel; a blank one collapses
            // the expander.
            this.ParamsConfigUIDesc = fbVM.ParamsConfigUIDesc;

            // Ensure the twoway binding is enabled every time
            Binding inputCtBinding = new Binding
            {
                Path = new PropertyPath("InputPinCount"),
                Mode = BindingMode.TwoWay
            };

            Binding outputCtBinding = new Binding
            {
                Path = new PropertyPath("OutputPinCount"),
                Mode = BindingMode.TwoWay
            };

            // The bindings replace the local values set above with the values of the new
            // DataContext. Being two-way, they let a count change on either side flow to the other
            // and rebuild the pins.
            this.SetBinding(FunctionBlockCtrl.InputPinCountProperty, inputCtBinding);
            this.SetBinding(FunctionBlockCtrl.OutputPinCountProperty, outputCtBinding);
        }

        public FunctionBlockVM ViewModel
        {
            get { return vm_; }
        }

        public int InputPinCount
        {
            get { return (int)GetValue(InputPinCountProperty); }
            set { SetValue(InputPinCountProperty, value); }
        }

        /// <summary>
        /// Static callback required by the dependency property metadata; it forwards the new value
        /// to the instance that changed.
        /// </summary>
        static private void InputPinCountPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
            if (sender != null && sender is FunctionBlockCtrl)
            {
                FunctionBlockCtrl fbCtrl = sender as FunctionBlockCtrl;
                int newCount = (int)arg.NewValue;
                fbCtrl.ChangeInputPinCount(newCount);
            }
        }

        /// <summary>
        /// Does nothing when the list already matches. Otherwise it trims or extends the list and
        /// forces a layout pass, so that the new pin positions can be measured at once.
        /// </summary>
        private void ChangeInputPinCount(int newCount)
        {
            if (InputPinsList.Count != newCount)
            {
                // Remove some pins
                if (InputPinsList.Count > newCount)
                {
                    DecreaseInputCount(newCount);
                }
                else if (InputPinsList.Count < newCount) // Add some pins
                {
                    IncreaseInputCount(newCount);
                }

                this.UpdateLayout();
            }
        }

        public int OutputPinCount
        {
            get { return (int)GetValue(OutputPinCountProperty); }
            set { SetValue(OutputPinCountProperty, value); }
        }

        static private void OutputPinCountPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
            FunctionBlockCtrl fbCtrl = sender as FunctionBlockCtrl;

            if (fbCtrl != null)
            {
                int newCount = (int)arg.NewValue;
                fbCtrl.ChangeOutputPinCount(newCount);
            }
        }

        private void ChangeOutputPinCount(int newCount)
        {
            if (OutputPinsList.Count != newCount)
            {
                // Remove some pins
                if (OutputPinsList.Count > newCount)
                {
                    DecreaseOutputCount(newCount);
                }
                else if (OutputPinsList.Count < newCount) // Add some pins
                {
                    IncreaseOutputCount(newCount);
                }

                this.UpdateLayout();
            }
        }

        // Sync-up PinCount & PinCtrlCollection
        private void IncreaseInputCount(int newValue)
        {
            // count is captured before any pins are added, so the loop creates exactly newValue -
            // count pins. Example: 2 existing pins and newValue 5 give i = 0..2, built from
            // InputPinVMs[2], [3] and [4]. The view model must therefore hold at least newValue
            // pin VMs.
            for (int i = 0, count = InputPinsList.Count; i < (newValue - count); i++)
            {
                InputPinVM ipVM = vm_.InputPinVMs[i + count];
                var pinCtrl = new FBInputPinCtrl(ipVM);
                pinCtrl.Margin = PinCtrlMargin;
                pinCtrl.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                this.FbHeaderCtrl.inputPinContainer.Children.Add(pinCtrl);
                InputPinsList.Add(pinCtrl);

                //only when the FB is in MR SC SUP Lane will it request the pin location coordinate for logic display.
                if (this.FunctionLane == SafetyFunctionLane.LLA)
                {
                    // For the LLA lane only, layout is forced after each new pin so its anchor in
                    // editor coordinates is correct before the next pin is added.
                    this.UpdateLayout();
                    this.UpdateAnchorPoints(this.Editor);
                }
            }

            // Reapplies the current name so the newly added pins also receive their automation
            // names.
            SetName(Name);
        }
        /// <summary>
        /// Drops the trailing pins from position newValue onward. Example: 5 pins and newValue 2
        /// take GetRange(2, 3), which removes pins 2 to 4 from the list and from the header
        /// container and keeps pins 0 and 1.
        /// </summary>
        private void DecreaseInputCount(int newValue)
        {
            int totalCount = InputPinsList.Count;
            int index = newValue;
            List<FBInputPinCtrl> deletedCtrl = InputPinsList.GetRange(index, totalCount - index);
            int count = InputPinsList.Count;
            for (int i = 0; i < count - newValue; i++)
            {
                InputPinsList.Remove(deletedCtrl[i]);
                this.FbHeaderCtrl.inputPinContainer.Children.Remove(deletedCtrl[i]);
                deletedCtrl[i] = null;
            }
        }

        /// <summary>
        /// Same scheme as IncreaseInputCount, but for outputs and without forcing left alignment.
        /// </summary>
        private void IncreaseOutputCount(int newValue)
        {
            for (int i = 0, count = OutputPinsList.Count; i < (newValue - count); i++)
            {
                OutputPinVM opVM = vm_.OutputPinVMs[i + count];
                var pinCtrl = new FBOutputPinCtrl(opVM);
                pinCtrl.Margin = PinCtrlMargin;
                this.FbHeaderCtrl.outputPinContainer.Children.Add(pinCtrl);
                OutputPinsList.Add(pinCtrl);

                //only when the FB is in MR SC SUP Lane will it request the pin location coordinate for logic display.
                if (this.FunctionLane == SafetyFunctionLane.LLA)
                {
                    this.UpdateLayout();
                    this.UpdateAnchorPoints(this.Editor);
                }
            }

            SetName(Name);
        }

        /// <summary>
        /// Removes the output pins at positions newValue and above from both the list and the
        /// header container.
        /// </summary>
        private void DecreaseOutputCount(int newValue)
        {
            int totalCount = OutputPinsList.Count;
            List<FBOutputPinCtrl> deletedCtrl = OutputPinsList.GetRange(newValue, totalCount - newValue);
            for (int i = 0; i < (totalCount - newValue); i++)
            {
                OutputPinsList.Remove(deletedCtrl[i]);
                this.FbHeaderCtrl.outputPinContainer.Children.Remove(deletedCtrl[i]);
                deletedCtrl[i] = null;
            }
        }

        /// <summary>
        /// Returns null rather than throwing when index is negative or not below both the
        /// InputPinCount property and the number of built pin controls.
        /// </summary>
        public FBInputPinCtrl GetInputPinCtrl(int index)
        {
            FBInputPinCtrl ctrl = null;
            if (index >= 0 && InputPinCount > index && InputPinsList.Count > index)
            {
                ctrl = InputPinsList[index];
            }

            return ctrl;
        }

        /// <summary>
        /// Output counterpart of GetInputPinCtrl, with the same null result for an out-of-range
        /// index.
        /// </summary>
        public FBOutputPinCtrl GetOutputPinCtrl(int index)
        {
            FBOutputPinCtrl ctrl = null;
            if (index >= 0 && OutputPinCount > index && OutputPinsList.Count > index)
            {
                ctrl = OutputPinsList[index];
            }

            return ctrl;
        }

        /// <summary>
        /// Description for Customized Parameter Configuration UI
        /// </summary>
        private string ParamsConfigUIDesc
        {
            get { return this.paramsConfigUIDesc_; }
            // Loads a panel only when the value actually changes and is non-blank. This setter
            // never makes the expander visible; only LoadParamsConfigUI does that.
            set
            {
                if (!this.paramsConfigUIDesc_.Equals(value))
                {
                    this.paramsConfigUIDesc_ = value;

                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        LoadParamsConfigUI(value);
                    }
                }

                // Collapses the expander for a blank description or when the loaded panel has
                // collapsed itself.
                if (string.IsNullOrWhiteSpace(value) ||
                    (this.ParamsConfigCtrl != null && this.ParamsConfigCtrl.Visibility == System.Windows.Visibility.Collapsed))
                {
                    this.ParamsConfigExpander.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Instance Index used by Safety Lane 
        /// </summary>
        public int InstanceIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Read from the view model, so vm_ must be set before any caller asks for the lane.
        /// </summary>
        public SafetyFunctionLane FunctionLane
        {
            get
            {
                return this.vm_.FunctionLane;
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Lazily takes the editor view model from the block VM's parent; it stays null when that
        /// parent is not a SafetyEditorVM.
        /// </summary>
        private SafetyEditorVM EditorVM
        {
            get
            {
                if (this.editorVM_ == null && vm_ != null)
                {
                    this.editorVM_ = vm_.VMParent as SafetyEditorVM;
                }

                return this.editorVM_;
            }
        }

        private void LoadParamsConfigUI(string paramsUIClassName)
        {
            // The description must be the full name of a type in this assembly; an unknown name
            // throws ArgumentException.
            Type paramsUIType = Assembly.GetExecutingAssembly().GetType(paramsUIClassName);
            if (paramsUIType == null)
            {
                throw new ArgumentException(string.Format("The specified parameters configuration description is not correct - {0}", paramsUIClassName));
            }

            // The panel type needs a constructor that takes this FunctionBlockCtrl. A type that is
            // not a ParamsConfigUIBase yields null, and then nothing is added.
            this.ParamsConfigCtrl = Activator.CreateInstance(paramsUIType, new object[] { this }) as ParamsConfigUIBase;
            if (this.ParamsConfigCtrl != null)
            {
                this.ParamsConfigCtrl.InjectDependencies(this.ViewModel.ParamsConfigVM);
                this.paramsConfigUIStackPnl.Children.Add(this.ParamsConfigCtrl);

                this.ParamsConfigExpander.Visibility = System.Windows.Visibility.Visible;
                // A loaded panel shows its expander and marks the block VM as expanded.
                vm_.IsExpand = true;
            }
        }

        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        static private void IconPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
            if (sender != null && sender is FunctionBlockCtrl)
            {
                FunctionBlockCtrl fbCtrl = sender as FunctionBlockCtrl;
                fbCtrl.FbHeaderCtrl.fbImage.Source = (ImageSource)arg.NewValue;
            }
        }

        /// <summary>
        /// Collapsing or expanding the parameter panel makes this block the editor's selected item.
        /// </summary>
        private void Expander_Collapsed(object sender, RoutedEventArgs e)
        {
            if (this.EditorVM != null)
            {
                this.EditorVM.SelectedVM = this.vm_;
            }
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            if (this.EditorVM != null)
            {
                this.EditorVM.SelectedVM = this.vm_;
            }
        }

        /// <summary>
        /// Every mouse-up selects this block. Non-right clicks are marked handled so they stop
        /// bubbling.
        /// </summary>
        private void UserControl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            this.EditorVM.SelectedVM = this.vm_;

            if (e.ChangedButton != MouseButton.Right)
            {
                e.Handled = true;
            }
            else
            {
                // Show the ContextMenu only when it holds a visible menu item
                this.vm_.DisplayContextMenu = false;
                // Only MenuItem entries count, so separators or other items never enable the menu
                // on their own.
                foreach (var item in this.FbContextMenu.Items)
                {
                    var menu = item as MenuItem;
                    if (menu != null && menu.Visibility == Visibility.Visible)
                    {
                        this.vm_.DisplayContextMenu = true;
                        break;
                    }
                }
            }

            // Refreshed after every mouse-up, whichever button was released.
            this.vm_.RefreshContextMenuState();
        }

        /// <summary>
        /// when left mouse button up, bring manual tool tip to front
        /// </summary>
        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The editor is asked to raise the tooltip only when this block already has a manual
            // tooltip.
            if (this.vm_.IsManualToolTipExist)
            {
                this.Editor.BringManualToolTipToFrontByFB(sender, e); 
            }
        }
 
        /// <summary>
        /// Does the same as the view model's rename request: it switches the header's category text
        /// into in-place editing.
        /// </summary>
        private void RenameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.FbHeaderCtrl.fbCategoryTextBlock.IsInEditMode = true;
        }

        /// <summary>
        /// The control leaves the editor before its view model is removed from the editor view
        /// model.
        /// </summary>
        public void FunctionBlockVM_DeleteFunctionBlockEvent(VMBase sender)
        {
            this.Editor.RemoveFunctionBlock(this);
            this.EditorVM.RemoveFunctionBlockVM(this.vm_);
        }

        public void FunctionBlockVM_RenameFunctionBlockEvent(VMBase sender)
        {
            this.FbHeaderCtrl.fbCategoryTextBlock.IsInEditMode = true;
        }
        #endregion

        /// <summary>
        /// Order matters here. Branch length percents are set first, then every pin's connect point
        /// is translated from pin to editor coordinates and stored as its AnchorPoint, and only
        /// after that does the editor VM recompute the branch point for each pin VM.
        /// </summary>
        public void UpdateAnchorPoints(SafetyEditorCtrl editor)
        {
            this.UpdateOutputPinBranchLengthPercent(editor);

            foreach (FBInputPinCtrl inputPinCtrl in InputPinsList)
            {
                System.Windows.Point p = inputPinCtrl.TranslatePoint(inputPinCtrl.GetConnectPoint(), editor);
                inputPinCtrl.AnchorPoint = p;
            }

            foreach (FBOutputPinCtrl outputPinCtrl in OutputPinsList)
            {
                System.Windows.Point p = outputPinCtrl.TranslatePoint(outputPinCtrl.GetConnectPoint(), editor);
                outputPinCtrl.AnchorPoint = p;
            }

            foreach (OutputPinVM opVM in this.vm_.OutputPinVMs)
            {
                EditorVM.UpdateBranchPoint(opVM);
            }

            foreach (InputPinVM ipVM in this.vm_.InputPinVMs)
            {
                EditorVM.UpdateBranchPoint(ipVM);
            }
        }

        /// <summary>
        /// Skipped when no output pin controls exist; otherwise each output pin VM gets the branch
        /// length percent the editor computes for it.
        /// </summary>
        private void UpdateOutputPinBranchLengthPercent(SafetyEditorCtrl editor)
        {
            if (this.outputPinsList_.Count > 0)
            {              
                foreach (OutputPinVM opVM in this.vm_.OutputPinVMs)
                {
                    float length = editor.GetBranchLengthPercent(this, opVM);
                    opVM.BranchLengthPercent = length;
                }
            }
        }

        /// <summary>
        /// Loaded is the first point at which the control sits in the editor's visual tree, so the
        /// Editor lookup and the coordinate translation can succeed.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.UpdateAnchorPoints(this.Editor);
        }

        /// <summary>
        /// Returns the block's top-left corner, point (0,0), expressed in the editor's coordinates.
        /// </summary>
        public Point GetCoordinateToParent()
        {
            // Fix under High DPI system
            return this.TranslatePoint(default(Point), this.Editor);
        }

        /// <summary>
        /// Show current fault when click "Show Current Fault" popup menu item
        /// </summary>
        private void ShowFaultMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Acts only when a manual tooltip exists. It shows the fault tooltip for this lane and
            // instance index and then brings it to the front.
            if (this.ViewModel.IsManualToolTipExist)
            {
                this.editor_.ShowManualToolTip(this.FunctionLane, this.InstanceIndex);
                
                FunctionBlockVM fbvm = sender as FunctionBlockVM;
                if (fbvm != null)
                {
                    fbvm.IsShowFaultEnabled = true;
                }

                this.Editor.BringManualToolTipToFrontByFB(this, e); 
            }
        }

        private void HelpMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Opens context help using the block VM's F1String.
            TORLELIX.ContextHelper.GSRContextHelper.DisplayHelp(this.ViewModel.F1String);
        }

        #region AutoTest

        /// <summary>
        /// Sets the control's Name and gives each pin a name built from the block name, the pin's
        /// position in its list and its state string. It runs after pins are added so those names
        /// follow the current positions.
        /// </summary>
        public void SetName(string name)
        {
            this.Name = name;

            foreach (FBInputPinCtrl ip in this.InputPinsList)
            {
                ip.Name = string.Format(AutoTestHelper.FBPinNameFormat, this.Name, InputPinsList.IndexOf(ip), AutoTestHelper.GetIOPinStateString(ip.State));
            }

            foreach (FBOutputPinCtrl op in this.OutputPinsList)
            {
                op.Name = string.Format(AutoTestHelper.FBPinNameFormat, this.Name, OutputPinsList.IndexOf(op), AutoTestHelper.GetIOPinStateString(op.State));
            }
        }

        #endregion
    }
}
