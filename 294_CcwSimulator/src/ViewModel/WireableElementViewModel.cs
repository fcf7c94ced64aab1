/*
 * Represents one input or output terminal of a module. For inputs, the Value setter forwards each
 * change to the parent before storing it, choosing the route by the parent's interface and
 * rejecting values it cannot convert; outputs are stored as given. A list of wired peer elements
 * drives the wire icon, its tooltip and the polylines built by GenerateWireShapes, which orient
 * each pair from input to output. The system-ready event makes a terminal editable only while it
 * is unwired.
 */
using System.Collections.Generic;
using System.Text;
using System;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Ccw.Simulator.Interface;
using Ccw.Simulator.Enum;
using Ccw.Simulator.Resources;

namespace Ccw.Simulator.ViewModel
{
    public class WireableElementViewModel : BaseViewModel, IWireableElementViewModel
    {
        #region W Private
        /// <summary>
        /// Layout constants for wire polylines: X and Y offsets from a wire icon point, plus the
        /// fixed top row (P1Y), bottom row (P4Y) and left column (P23X) shared by every normal
        /// wire.
        /// </summary>
        private const int P05XOffset = (-1);
        private const int P05SideXOffset = (P05XOffset-5);
        private const int P0YOffset = 5;
        private const int P5YOffset = 7;
        private const int P1Y = -13;
        private const int P4Y = 312;
        private const int P23X = -15;
        private int slot;
        #endregion

        #region W Properties
        public WireIcon WireIcon { get; set; }
        public double PositionTop { get; set; }
        public double PositionLeft { get; set; }
        public double ViewWidth { get; set; }
        public double ViewHeight { get; set; }
        public string TextBlockContent { get; set; }
        public int Index { get; set; }
        /// <summary>
        /// Indicates the taborder index of the corresponding UI element.
        /// </summary>
        public int TabIndex 
        {
            get
            {
                // for now only expansion IOs need to set tab index
                if (Parent is IExpansionModuleViewModel)
                {
                    // Slot 0, index 3 gives 103 and slot 2, index 15 gives 315, so expansion
                    // terminals tab in slot order and then channel order. Terminals on any other
                    // parent keep tab index 0.
                    return (Slot + 1) * 100 + Index; 
                }
                return 0;
            }
        }
        public int Slot {
            get { return slot; }
            set
            {
                if (slot == value) { return; }
                    slot = value;
                // ToolTipContent and TabIndex both derive from Slot, so both are re-announced; no
                // notification is raised for Slot itself.
                OnPropertyChanged("ToolTipContent");
                OnPropertyChanged("TabIndex");
            }
        }
        public IOType IOType { get; set; }
        public AdType AdType { get; set; }
        public IWireableElementsContainer Parent { get; set; }

        public string ToolTipContentFormat { get; set; }

        public bool WireIconHighlight
        {
            get { return wireIconHighlight; }
            set
            {
                if (wireIconHighlight == value) { return; }
                wireIconHighlight = value;
                OnPropertyChanged("WireIconHighlight");
            }
        }

        public Visibility WireIconVisibility
        {
            get
            {
                if (WiredElements == null || WiredElements.Count == 0)
                {
                    // Hidden keeps the icon's space in the layout while no wire is attached.
                    // AppendWiredElement and ClearWiredElements raise the change notification.
                    return Visibility.Hidden;
                }
                return Visibility.Visible;
            }
        }

        public string WireIconToolTip
        {
            get
            {
                return GetWireIconToolTip();
            }
        }

        public bool ShowWireLine
        {
            get { return showWireLine; }
            set
            {
                if (showWireLine == value) { return; }
                showWireLine = value;
                // Instead of a property notification, a change raises OnShowHideWireLine carrying
                // this element, which the parent module re-raises.
                ShowHideWireLine();
            }
        }

        /// <summary>
        /// Read-only until a system-ready event says otherwise.
        /// </summary>
        private bool isReadOnly = true;
        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set
            {
                if (isReadOnly == value) { return; }
                isReadOnly = value;
                OnPropertyChanged("IsReadOnly");
            }
        }

        public object Value
        {
            get { return val; }
            set
            {
                // value must not be null, since Equals is called on it. Equality includes the
                // type, so the string "0" and the boolean false count as different values.
                if (value.Equals(val)) { return; }
                // An input is stored only if its parent route accepts the value; a rejected input
                // keeps the old value and raises no notification. Outputs skip forwarding.
                if (IOType == IOType.Input && !UpdateInput(value))
                {
                    return;
                }

                val = value;
                OnPropertyChanged("Value");
            }
        }

        string toolTipContent;
        public string ToolTipContent
        {
            get
            {
                // A non-empty explicit tooltip takes precedence over the generated one.
                if (toolTipContent != null && !toolTipContent.Equals(""))
                {
                    return toolTipContent;
                }
                    
                // ToolTipContentFormat must be non-null here or string.Format throws, and an empty
                // format yields an empty tooltip. Slot 0, index 7 with "_IO_P{0}_DI_{1}" gives
                // "_IO_P1_DI_07".
                return string.Format(ToolTipContentFormat, Slot + 1, Index.ToString("00"));
            }
            set
            {
                toolTipContent = value;
            }
        }
        
        public List<IWireableElementViewModel> WiredElements { get; set; }
        #endregion

        #region W Events
        public event EventHandler<ShowWireLineEventArgs> OnShowHideWireLine;
        #endregion

        public WireableElementViewModel()
        {
            WiredElements = new List<IWireableElementViewModel>();
            // Each element handles system-ready events itself to switch its own editability.
            ControllerModel.OnSystemReady += OnSystemReady;
        }

        private void OnSystemReady(object sender, SystemReadyEventArgs args)
        {
            // Editable only when the system is ready and no wire is attached. Wiring changes made
            // after the event do not alter this until the next event.
            this.IsReadOnly = (!args.IsReady || WiredElements.Count != 0);
        }

        private void ShowHideWireLine()
        {
            var args = new ShowWireLineEventArgs();
            args.WireableElementViewModel = this;
            if (OnShowHideWireLine != null)
            {
                OnShowHideWireLine(null, args);
            }
        }

        #region W Private
        private bool UpdateInput(object value)
        {
            // Parent interfaces are tested in this order, so a parent that implements several
            // takes the first matching route. An unknown parent rejects every input.
            if (Parent is IUpmViewModel)
            {
                return UpdateUpmInput(value);
            }

            if (Parent is IExpansionModuleViewModel)
            {
                return UpdateExpansionInput(value);
            }

            if (Parent is IInputsOutputsViewModel)
            {
                return UpdateEmbeddedInput(value);
            }

            return false;
        }

        private bool UpdateEmbeddedInput(object value)
        {
            // Embedded inputs accept only bools, which are written straight to the controller at
            // this element's Index.
            if (value is bool)
            {
                ControllerModel.SetInput(Index, (bool)value);
                return true;
            }

            return false;
        }

        private bool UpdateExpansionInput(object value)
        {
            IExpansionModuleViewModel expansionModuleViewModel = Parent as IExpansionModuleViewModel;
            if (expansionModuleViewModel == null)
            {
                return false;
            }

            // Bools go through the module's UpdateInput and are rejected if the parent is not also
            // an IModuleViewModel.
            if (value is bool)
            {
                IModuleViewModel moduleViewModel = Parent as IModuleViewModel;
                if (moduleViewModel != null)
                {
                    moduleViewModel.UpdateInput((bool)value, Index);
                    return true;
                }
            }
            else if (value is string)
            {
                short v;
                // Text must parse as a short: "-5" passes, while "40000" or "" fails and is
                // rejected.
                if (short.TryParse((string)value, out v))
                {
                    expansionModuleViewModel.UpdateInput(v, Index);
                    return true;
                }
            }
            else if (value is short)
            {
                expansionModuleViewModel.UpdateInput((short)value, Index);
                return true;
            }

            return false;
        }

        private bool UpdateUpmInput(object value)
        {
            IUpmViewModel upmViewModel = Parent as IUpmViewModel;
            if (upmViewModel == null) { return false; }

            if (value is bool)
            {
                IModuleViewModel moduleViewModel = Parent as IModuleViewModel;
                if (moduleViewModel != null)
                {
                    moduleViewModel.UpdateInput((bool)value, Index);
                    return true;
                }
            }
            else if (value is string)
            {
                ushort v;
                // Here text must parse as a ushort: "65535" passes, while "-5" fails and is
                // rejected.
                if (ushort.TryParse((string)value, out v))
                {
                    upmViewModel.UpdateInput(v, Index);
                    return true;
                }
            }
            else if (value is ushort)
            {
                upmViewModel.UpdateInput((ushort)value, Index);
                return true;
            }

            return false;
        }


        private object val;

        #endregion

        #region W Public
        public Point GetWireIconLocationPoint(Point offsetPoint)
        {
            if (WireIcon == null)
            {
                // Without a wire icon the point is (0,0).
                return new Point();
            }
            return WireIcon.GetLocationPoint(offsetPoint);
        }

        public ObservableCollection<IWireShapeViewModel> GenerateWireShapes(Point offsetPoint, out bool isIOOnExpansion)
        {
            isIOOnExpansion = false;
            ObservableCollection<IWireShapeViewModel> wireShapeViewModels = new ObservableCollection<IWireShapeViewModel>();
            // With no wires the result is an empty collection and isIOOnExpansion stays false.
            if (WiredElements.Count == 0)
            {
                return wireShapeViewModels;
            }

            bool hasIOOnExpansion;
            foreach (var wiredElement in WiredElements)
            {
                var wireShapeViewModel = GenerateWireShape(wiredElement, offsetPoint, out hasIOOnExpansion);
                // The flag is sticky: one wire touching an expansion module sets it for the whole
                // result.
                if (hasIOOnExpansion)
                {
                    isIOOnExpansion = true;
                }

                if (wireShapeViewModel != null)
                {
                    wireShapeViewModels.Add(wireShapeViewModel);
                }
            }

            return wireShapeViewModels;
        }


        private WireShapeViewModel GenerateWireShape(
            IWireableElementViewModel wiredElement, Point offsetPoint, out bool hasIOOnExpansion)
        {
            hasIOOnExpansion = false;
            // Orients the pair so that inputVM is the input side. If this element is the input,
            // its peer is the output, and the other way round.
            var inputVM = IOType == IOType.Input ? this : wiredElement;
            var outputVM = IOType == IOType.Output ? this : wiredElement;
            if (inputVM.Parent is IExpansionModuleViewModel ||
                outputVM.Parent is IExpansionModuleViewModel)
            {
                hasIOOnExpansion = true;
            }
            Point inputWireIconLocationPoint = inputVM.GetWireIconLocationPoint(offsetPoint);
            Point outputWireIconLocationPoint = outputVM.GetWireIconLocationPoint(offsetPoint);

            WireShapeViewModel wireShape = new WireShapeViewModel();
            // The route depends on where the output sits: an output on an expansion module gets
            // the shorter route along the top row only.
            if (outputVM.Parent is IExpansionModuleViewModel)
            {
                wireShape.Points = GenerateOutputOnExpansionWireShape(inputWireIconLocationPoint, outputWireIconLocationPoint);
            }
            else
            {
                wireShape.Points = GenerateNormalWireShape(inputWireIconLocationPoint, outputWireIconLocationPoint);
            }

            return wireShape;
        }

        private PointCollection GenerateNormalWireShape(Point inputPoint, Point outputPoint)
        {
            // Trace with an input icon at (100,50): p0 is (99,55) and p05 is (93,55), then up to
            // p1 (93,-13), left to p3 (-15,-13) and down to p2 (-15,312). An output icon at
            // (200,150) gives p5 (199,157) and p55 (193,157), so p4 is (193,312). The eight points
            // run p0, p05, p1, p3, p2, p4, p55, p5.
            var p0 = new Point(inputPoint.X + P05XOffset, inputPoint.Y + P0YOffset);
            var p05 = new Point(p0.X + P05SideXOffset, p0.Y);

            var p5 = new Point(outputPoint.X + P05XOffset, outputPoint.Y + P5YOffset);
            var p55 = new Point(p5.X + P05SideXOffset, p5.Y);

            var p1 = new Point(p05.X, P1Y);
            var p4 = new Point(p55.X, P4Y);

            var p3 = new Point(P23X, p1.Y);
            var p2 = new Point(P23X, p4.Y);

            PointCollection points = new PointCollection();

            points.Add(p0);
            points.Add(p05);
            points.Add(p1);
            points.Add(p3);
            points.Add(p2);
            points.Add(p4);
            points.Add(p55);
            points.Add(p5);

            return points;
        }

        private PointCollection GenerateOutputOnExpansionWireShape(Point inputPoint, Point outputPoint)
        {
            var p0 = new Point(inputPoint.X + P05XOffset, inputPoint.Y + P0YOffset);
            var p05 = new Point(p0.X + P05SideXOffset, p0.Y);

            var p5 = new Point(outputPoint.X + P05XOffset, outputPoint.Y + P5YOffset);
            var p55 = new Point(p5.X + P05SideXOffset, p5.Y);

            var p1 = new Point(p05.X, P1Y);
            // Both vertical legs end on the top row P1Y, so the six-point path is p0, p05, p1, p4,
            // p55, p5, with no detour to the left column. An output icon at (300,40) gives p5
            // (299,47), p55 (293,47) and p4 (293,-13).
            var p4 = new Point(p55.X, P1Y);

            PointCollection points = new PointCollection();

            points.Add(p0);
            points.Add(p05);
            points.Add(p1);
            points.Add(p4);
            points.Add(p55);
            points.Add(p5);

            return points;
        }

        public void ClearWiredElements()
        {
            // IsReadOnly is not recomputed here; it changes only on the next system-ready event.
            WiredElements.Clear();
            OnPropertyChanged("WireIconVisibility");
            OnPropertyChanged("WireIconToolTip");
        }

        public void ClearValue()
        {
            // Bools reset to false, null or text resets to "0", and other value types are left as
            // they are. This goes through the Value setter, so when the value changes, clearing an
            // input also forwards the cleared value to the parent.
            if (Value is bool)
            {
                Value = false;
                return;
            }

            if (Value == null || Value is string)
            {
                Value = "0";
                return;
            }
        }

        public void AppendWiredElement(IWireableElementViewModel wiredElement)
        {
            // Duplicates are not filtered, so adding the same peer twice lists it twice in the
            // tooltip and yields two wire shapes.
            WiredElements.Add(wiredElement);
            OnPropertyChanged("WireIconVisibility");
            OnPropertyChanged("WireIconToolTip");
        }

        private string GetWireIconToolTip()
        {
            if (WiredElements == null || WiredElements.Count == 0)
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();
            // The element's own direction comes first, then the opposite one. An input with one
            // peer gives the Input text, its own tooltip, the Output text and the peer's tooltip,
            // one per line.
            if (IOType == IOType.Input)
            {
                sb.Append(ResourceTexts.Input);
                sb.Append("\r\n");
                sb.Append(ToolTipContent);
                sb.Append("\r\n");
                sb.Append(ResourceTexts.Output);
            }
            else
            {
                sb.Append(ResourceTexts.Output);
                sb.Append("\r\n");
                sb.Append(ToolTipContent);
                sb.Append("\r\n");
                sb.Append(ResourceTexts.Input);
            }

            foreach (IWireableElementViewModel wiredElement in WiredElements)
            {
                sb.Append("\r\n");
                sb.Append(wiredElement.ToolTipContent);
            }

            return sb.ToString();
        }
        #endregion

        private bool showWireLine;
        private bool wireIconHighlight;
    }
}
