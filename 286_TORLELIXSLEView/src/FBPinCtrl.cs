/*
 * Base control for function-block pins. It draws a circular pin, binds its colour, cursor and
 * inversion flags to the pin view model held as its DataContext, and reports the pin's connection
 * point in editor coordinates to that view model. Derived controls supply GetConnectPoint and
 * arrange the panel. Changes to IsInverted restyle the ellipse, changes to Invertable rebind
 * everything, and a right-click menu toggles IsInverted. That toggle reaches the view model
 * through a two-way binding.
 */
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.View.Helpers;
using TORLELIX.SLE.ViewModel;
using TORLELIX.SLE.ViewModel.Command;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TORLELIX.SLE.View
{
    public class FBPinCtrl : UserControl
    {
        #region Dependency Property Handling
        /// <summary>
        /// Bound one-way from the view model's Invertable; it decides whether the Invert/Revert
        /// menu item is enabled.
        /// </summary>
        public static readonly DependencyProperty InvertableProperty =
            DependencyProperty.Register(
                "Invertable",
                typeof(bool),
                typeof(FBPinCtrl),
                new FrameworkPropertyMetadata(
                    false,
                    InvertablePropertyChangedCallback));

        public bool Invertable
        {
            get { return (bool)GetValue(InvertableProperty); }
            set { SetValue(InvertableProperty, value); }
        }

        private static void InvertablePropertyChangedCallback(
            DependencyObject sender,
            DependencyPropertyChangedEventArgs e)
        {
            FBPinCtrl fBPinCtrl = sender as FBPinCtrl;

            if (fBPinCtrl != null)
            {
                fBPinCtrl.SetDataBindings();
            }
        }

        /// <summary>
        /// Bound two-way to the view model's IsInverted, so Invert() below writes the new value
        /// back to the view model.
        /// </summary>
        public static readonly DependencyProperty IsInvertedProperty =
            DependencyProperty.Register(
                "IsInverted",
                typeof(bool),
                typeof(FBPinCtrl),
                new FrameworkPropertyMetadata(
                    false,
                    IsInvertedPropertyChangedCallback));

        public bool IsInverted
        {
            get { return (bool)GetValue(IsInvertedProperty); }
            set { SetValue(IsInvertedProperty, value); }
        }

        private static void IsInvertedPropertyChangedCallback(
            DependencyObject sender,
            DependencyPropertyChangedEventArgs e)
        {
            FBPinCtrl fBPinCtrl = sender as FBPinCtrl;

            if (fBPinCtrl != null)
            {
                fBPinCtrl.SetPinStyle();
            }
        }
        #endregion
        /// <summary>
        /// Used for both the width and the height of the pin circle.
        /// </summary>
        protected const int PinDiameterPixels = 10;

        protected Ellipse ellipse_;
        private SafetyEditorCtrl editor_;
        private Point _anchorPoint;
        protected IOPinVMBase vm_;

        public FBPinCtrl()
            : this(null)
        {
        }

        public FBPinCtrl(IOPinVMBase vm)
        {
            InjectDependencies(vm);
        }

        /// <summary>
        /// Finds the enclosing SafetyEditorCtrl once and caches it. While the control is not yet in
        /// that visual tree the result is null, and the search is tried again on the next access.
        /// </summary>
        private SafetyEditorCtrl Editor
        {
            get
            {
                editor_ = editor_ ?? this.FindVisualParent<SafetyEditorCtrl>();

                return editor_;
            }
        }
        /// <summary>
        /// Besides storing the point, the setter copies X and Y into the view model, so the view
        /// model always holds the latest editor-space anchor.
        /// </summary>
        public Point AnchorPoint
        {
            get { return _anchorPoint; }
            set
            {
                _anchorPoint = value;
                vm_.AnchorPointX = value.X;
                vm_.AnchorPointY = value.Y;
            }
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);

            // Parsed from a hex colour string into the default pin fill. SetPinBinding later
            // replaces the fill when PinBackground is bound to it.
            Color color =
                (Color)ColorConverter.ConvertFromString("#007DFF");
            SolidColorBrush bckGrndColor = new SolidColorBrush(color);

            ellipse_ = new Ellipse()
            {
                Width = PinDiameterPixels,
                Height = PinDiameterPixels,
                Stroke = Brushes.Black,
                Fill = bckGrndColor
            };
            // Styles the new ellipse before it is added, so the stroke already matches the current
            // IsInverted value.
            SetPinStyle();

            var panel = (IAddChild)newContent;
            panel.AddChild(ellipse_);
            SetDataBindings();
        }

        /// <summary>
        /// Also attaches VM_StateChanged, so the control's Name follows the pin state. A null view
        /// model simply leaves the control unbound.
        /// </summary>
        public void InjectDependencies(IOPinVMBase pinVM)
        {
            DataContext = pinVM;
            vm_ = pinVM;
            if (vm_ != null)
            {
                vm_.StateChangedEventHandler += VM_StateChanged;
            }
        }

        public IOPinVMBase ViewModel
        {
            get
            {
                return vm_;
            }
        }
        public IOPinState State
        {
            get
            {
                return vm_.State;
            }
        }


        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            OnSelected();
            SetDataBindings();
            // Left-button clicks are marked handled so they do not reach the enclosing editor.
            base.OnMouseUp(e);
            if (e.ChangedButton == MouseButton.Left)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// A fresh menu is built on every right-click, so the caption matches the current
        /// IsInverted state. Assigning null suppresses the menu while the pin is online or the view
        /// model forbids menus.
        /// </summary>
        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            if (ViewModel.DisplayContextMenu && !ViewModel.IsOnline)
            {
                this.ContextMenu = new ContextMenu();
                this.ContextMenu.Items.Add(ContextMenuItem);
            }
            else
            {
                ContextMenu = null;
            }
        }

        /// <summary>
        /// Converts the pin's connect point into the editor's coordinate space before passing it to
        /// the view model's click handling.
        /// </summary>
        public void OnSelected()
        {
            Point pinPoint = this.TranslatePoint(GetConnectPoint(), Editor);
            vm_.OnClicked(pinPoint.X, pinPoint.Y);
        }

        public virtual Point GetConnectPoint()
        {
            return new Point();
        }

        /// <summary>
        /// Same conversion as OnSelected, but it uses the editor passed in and stores the result
        /// through AnchorPoint.
        /// </summary>
        public void UpdateAnchorPoint(SafetyEditorCtrl safetyEditorCtrl)
        {
            Point pinPoint = this.TranslatePoint(GetConnectPoint(), safetyEditorCtrl);
            AnchorPoint = pinPoint;
        }

        /// <summary>
        /// Bindings carry no explicit source, so they all resolve against the DataContext pin view
        /// model.
        /// </summary>
        public void SetDataBindings()
        {
            SetPinBinding();

            Binding cursorBinding = new Binding("CursorStyle")
            {
                Converter = new CursorStyleConverter()
            };
            SetBinding(CursorProperty, cursorBinding);

            Binding invertedBinding = new Binding("IsInverted")
            {
                Mode = BindingMode.TwoWay
            };
            SetBinding(IsInvertedProperty, invertedBinding);

            Binding invertableBinding = new Binding("Invertable");
            SetBinding(InvertableProperty, invertableBinding);
        }

        /// <summary>
        /// An inverted pin shows PinBackground as its outline over a white fill, giving a hollow
        /// ring. An ordinary pin takes PinBackground as its fill.
        /// </summary>
        private void SetPinBinding()
        {
            Binding invertedBinding = new Binding("PinBackground");
            if (IsInverted)
            {
                ellipse_.SetBinding(Ellipse.StrokeProperty, invertedBinding);
                ellipse_.Fill = new SolidColorBrush(Colors.White);
            }
            else
            {
                ellipse_.SetBinding(Ellipse.FillProperty, invertedBinding);
            }
        }

        /// <summary>
        /// Creates a new item on each access. The caption says Revert when the pin is inverted and
        /// Invert when it is not, and the item is greyed out unless Invertable is true.
        /// </summary>
        private MenuItem ContextMenuItem
        {
            get
            {
                MenuItem menuItem = new MenuItem()
                {
                    Header = IsInverted ? 
                    SafetyLogicEditorViewRes.RevertMenuCaption : 
                    SafetyLogicEditorViewRes.InvertMenuCaption,
                    Command = new DelegateCommand(Invert)
                };
                menuItem.IsEnabled = Invertable;
                return menuItem;
            }
        }

        void Invert()
        {
            IsInverted = !IsInverted;
        }

        /// <summary>
        /// Can be called through the IsInverted callback before OnContentChanged has built the pin,
        /// hence the fallback ellipse. OnContentChanged later replaces it with the displayed one. A
        /// stroke thickness of 0 hides the outline of a non-inverted pin.
        /// </summary>
        public void SetPinStyle()
        {
            if (ellipse_ == null)
            {
                ellipse_ = new Ellipse();
            }

            if (IsInverted)
            {
                ellipse_.StrokeThickness = 1;
            }
            else
            {
                ellipse_.StrokeThickness = 0;
            }

            SetPinBinding();
        }

        /// <summary>
        /// Rebinding on every hover re-applies the fill or stroke for the current IsInverted value.
        /// </summary>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            SetDataBindings();
            base.OnMouseEnter(e);
        }

        public void VM_StateChanged(object sender, EventArgs e)
        {
            //Appending the State in the Name because we require in output validation process

            if (!string.IsNullOrWhiteSpace(Name))
            {
                // The Name is expected to hold a base name followed by AutoTestHelper's state
                // prefix. Everything from the first occurrence of that prefix onward is replaced
                // with the string AutoTestHelper returns for the current State. A Name without the
                // prefix is left unchanged.
                int nameTrimPos = Name.IndexOf(AutoTestHelper.FBPinStatePropertyPrefix);
                //Trim off all after the found index
                if (nameTrimPos != -1)
                {
                    string onlyFBName = Name.Substring(0, nameTrimPos);
                    onlyFBName += AutoTestHelper.GetIOPinStateString(State);
                    Name = onlyFBName;
                }
            }
        }
    }
}
