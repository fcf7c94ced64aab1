/*
 * Holds the controls of a speed and torque control wizard page and wires their change events to
 * the page's handlers as each control is assigned. Each control sits behind a protected virtual
 * property, and its setter stores the control in a backing field while holding the instance lock.
 * For editable controls, the setter first detaches the page's handler from the control being
 * replaced and then attaches it to the new one. Parameter text boxes send TextChanged to
 * UnsetInfoDueToTextChanged, and the save, signal type and square root combo boxes send
 * SelectedIndexChanged to their own handlers. Because the wiring lives in the setters, swapping a
 * control through its property moves the subscription with it.
 */
namespace PF70ECStartupWizard
{
    using RADrvWizardControls;
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    
    
    public partial class PF70_PF70EC_SpeedTorqueControl_Page : WizardPage
    {
        
        /// <summary>
        /// Wraps the backing field for the third preset speed box. The property is protected and
        /// virtual, so a derived page may override it, and its setter is where this page subscribes
        /// to the box's text changes.
        /// </summary>
        protected virtual ParameterTextBox presetspeed3TextBox
        {
            // The getter returns the field directly and takes no lock, unlike the setter, so a
            // read can overlap an assignment in progress.
            get
            {
                return _presetspeed3TextBox;
            }
            // Synchronized on an instance member makes the setter hold the lock on this page
            // object. Every setter in the class carries it, so assignments on one page run one at
            // a time and their detach, store and attach steps never interleave.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A new delegate is built on each call. Delegates with the same target and method
                // compare equal, so the -= below still removes the one added by an earlier
                // assignment.
                EventHandler handler = new EventHandler(this.UnsetInfoDueToTextChanged);
                // The field is null on the first assignment, so there is nothing to detach and
                // this block is skipped.
                if ((_presetspeed3TextBox != null))
                {
                    // Detaching must come before the field is overwritten, because afterwards
                    // nothing here refers to the old box. Without it, the replaced box would keep
                    // calling UnsetInfoDueToTextChanged on this page, and assigning the same box
                    // again would subscribe it twice.
                    _presetspeed3TextBox.TextChanged -= handler;
                }
                // Null is accepted. The old box is detached above and nothing new gets wired
                // below.
                _presetspeed3TextBox = value;
                // Attaching happens only after storing, so the field already points at the new box
                // by the time the handler is connected.
                if ((_presetspeed3TextBox != null))
                {
                    // Trace: assign box A, then box B, then null. A is attached, then A is
                    // detached and B attached, then B is detached, leaving neither box subscribed
                    // by this setter.
                    _presetspeed3TextBox.TextChanged += handler;
                }
            }
        }
        
        /// <summary>
        /// Follows the same swap pattern for the fourth preset speed box. TextChanged fires on
        /// programmatic Text assignments as well as on typing, so filling the box from code also
        /// reaches UnsetInfoDueToTextChanged.
        /// </summary>
        protected virtual ParameterTextBox presetspeed4TextBox
        {
            get
            {
                return _presetspeed4TextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.UnsetInfoDueToTextChanged);
                if ((_presetspeed4TextBox != null))
                {
                    // Removal works even though the delegate was built in a different call,
                    // because equality depends on the target and method only.
                    _presetspeed4TextBox.TextChanged -= handler;
                }
                _presetspeed4TextBox = value;
                if ((_presetspeed4TextBox != null))
                {
                    _presetspeed4TextBox.TextChanged += handler;
                }
            }
        }
        
        /// <summary>
        /// Wired like the other preset boxes. All parameter text boxes here share one handler
        /// method, so the sender argument is what tells it which box raised the event.
        /// </summary>
        protected virtual ParameterTextBox presetspeed5TextBox
        {
            get
            {
                return _presetspeed5TextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.UnsetInfoDueToTextChanged);
                if ((_presetspeed5TextBox != null))
                {
                    _presetspeed5TextBox.TextChanged -= handler;
                }
                // Assigning the box already stored still runs the -= before the +=, so the count
                // of subscriptions from this setter stays at one.
                _presetspeed5TextBox = value;
                if ((_presetspeed5TextBox != null))
                {
                    _presetspeed5TextBox.TextChanged += handler;
                }
            }
        }
        
        /// <summary>
        /// Sixth preset speed box, with the same null-guarded detach, store and attach order.
        /// </summary>
        protected virtual ParameterTextBox presetspeed6TextBox
        {
            get
            {
                return _presetspeed6TextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.UnsetInfoDueToTextChanged);
                if ((_presetspeed6TextBox != null))
                {
                    _presetspeed6TextBox.TextChanged -= handler;
                }
                // Storing happens between the detach and the attach. Moving this assignment above
                // the first null check would detach the handler from the new box rather than the
                // old one, leaving the old box still wired.
                _presetspeed6TextBox = value;
                if ((_presetspeed6TextBox != null))
                {
                    _presetspeed6TextBox.TextChanged += handler;
                }
            }
        }
        
        /// <summary>
        /// Seventh preset speed box, again routed to the shared UnsetInfoDueToTextChanged.
        /// </summary>
        protected virtual ParameterTextBox presetspeed7TextBox
        {
            get
            {
                return _presetspeed7TextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.UnsetInfoDueToTextChanged);
                if ((_presetspeed7TextBox != null))
                {
                    _presetspeed7TextBox.TextChanged -= handler;
                }
                _presetspeed7TextBox = value;
                if ((_presetspeed7TextBox != null))
                {
                    // The handler is attached only when a non-null box is stored, so a null value
                    // never causes an exception here.
                    _presetspeed7TextBox.TextChanged += handler;
                }
            }
        }
        
        /// <summary>
        /// A plain label property. The setter only stores the reference because there are no events
        /// to move, yet it still takes the instance lock like every other setter.
        /// </summary>
        protected virtual Label savepowerdownLabel
        {
            get
            {
                return _savepowerdownLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _savepowerdownLabel = value;
            }
        }
        
        protected virtual Label savestopLabel
        {
            get
            {
                return _savestopLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _savestopLabel = value;
            }
        }
        
        /// <summary>
        /// Label that sits beside the MOP rate box. Replacing it does not affect the text box's
        /// wiring.
        /// </summary>
        protected virtual Label moprateLabel
        {
            get
            {
                return _moprateLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _moprateLabel = value;
            }
        }
        
        /// <summary>
        /// Sends SelectedIndexChanged to savepowerdownComboBox_SelectedIndexChanged. That event
        /// fires whenever SelectedIndex changes, whether from the user or from code setting
        /// SelectedIndex or SelectedItem, so loading a selection programmatically also runs the
        /// handler.
        /// </summary>
        protected virtual ComboBox savepowerdownComboBox
        {
            get
            {
                return _savepowerdownComboBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.savepowerdownComboBox_SelectedIndexChanged);
                if ((_savepowerdownComboBox != null))
                {
                    // Detaching before replacement keeps an old combo box from still invoking the
                    // handler after it has been swapped out.
                    _savepowerdownComboBox.SelectedIndexChanged -= handler;
                }
                _savepowerdownComboBox = value;
                if ((_savepowerdownComboBox != null))
                {
                    _savepowerdownComboBox.SelectedIndexChanged += handler;
                }
            }
        }
        
        /// <summary>
        /// Wired to savepowerdownComboBox_SelectedIndexChanged, the same method as the power-down
        /// combo box. A change in either box runs that one handler, and the sender argument
        /// separates the two.
        /// </summary>
        protected virtual ComboBox savestopComboBox
        {
            get
            {
                return _savestopComboBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Both boxes point at one method, but each subscription belongs to its own combo
                // box. The -= here only affects whatever box is currently stored in
                // _savestopComboBox.
                EventHandler handler = new EventHandler(this.savepowerdownComboBox_SelectedIndexChanged);
                if ((_savestopComboBox != null))
                {
                    _savestopComboBox.SelectedIndexChanged -= handler;
                }
                _savestopComboBox = value;
                if ((_savestopComboBox != null))
                {
                    _savestopComboBox.SelectedIndexChanged += handler;
                }
            }
        }
        
        /// <summary>
        /// MOP rate parameter box, routed like the preset speed boxes to UnsetInfoDueToTextChanged.
        /// </summary>
        protected virtual ParameterTextBox moprateTextBox
        {
            get
            {
                return _moprateTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.UnsetInfoDueToTextChanged);
                if ((_moprateTextBox != null))
                {
                    _moprateTextBox.TextChanged -= handler;
                }
                _moprateTextBox = value;
                if ((_moprateTextBox != null))
                {
                    _moprateTextBox.TextChanged += handler;
                }
            }
        }
        
        /// <summary>
        /// High value box for the first analog input. It shares the text-changed handler with its
        /// low counterpart and with the second input's pair.
        /// </summary>
        protected virtual ParameterTextBox analogln1hiTextBox
        {
            get
            {
                return _analogln1hiTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.UnsetInfoDueToTextChanged);
                if ((_analogln1hiTextBox != null))
                {
                    _analogln1hiTextBox.TextChanged -= handler;
                }
                _analogln1hiTextBox = value;
                if ((_analogln1hiTextBox != null))
                {
                    _analogln1hiTextBox.TextChanged += handler;
                }
            }
        }
        
        /// <summary>
        /// Low value box for the first analog input, wired the same way as the high box.
        /// </summary>
        protected virtual ParameterTextBox analogln1loTextBox
        {
            get
            {
                return _analogln1loTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.UnsetInfoDueToTextChanged);
                if ((_analogln1loTextBox != null))
                {
                    _analogln1loTextBox.TextChanged -= handler;
                }
                // Stored under the same lock as every other setter, so this swap cannot interleave
                // with one on the high box.
                _analogln1loTextBox = value;
                if ((_analogln1loTextBox != null))
                {
                    _analogln1loTextBox.TextChanged += handler;
                }
            }
        }
        
        /// <summary>
        /// High value box for the second analog input.
        /// </summary>
        protected virtual ParameterTextBox analogln2hiTextBox
        {
            get
            {
                return _analogln2hiTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.UnsetInfoDueToTextChanged);
                if ((_analogln2hiTextBox != null))
                {
                    _analogln2hiTextBox.TextChanged -= handler;
                }
                _analogln2hiTextBox = value;
                if ((_analogln2hiTextBox != null))
                {
                    _analogln2hiTextBox.TextChanged += handler;
                }
            }
        }
        
        /// <summary>
        /// Low value box for the second analog input, with the same detach-then-attach order.
        /// </summary>
        protected virtual ParameterTextBox analogln2loTextBox
        {
            get
            {
                return _analogln2loTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.UnsetInfoDueToTextChanged);
                if ((_analogln2loTextBox != null))
                {
                    _analogln2loTextBox.TextChanged -= handler;
                }
                _analogln2loTextBox = value;
                if ((_analogln2loTextBox != null))
                {
                    _analogln2loTextBox.TextChanged += handler;
                }
            }
        }
        
        /// <summary>
        /// Speed reference high box. Text edits here reach UnsetInfoDueToTextChanged just as edits
        /// in the analog input boxes do.
        /// </summary>
        protected virtual ParameterTextBox speedrefahiTextBox
        {
            get
            {
                return _speedrefahiTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.UnsetInfoDueToTextChanged);
                if ((_speedrefahiTextBox != null))
                {
                    _speedrefahiTextBox.TextChanged -= handler;
                }
                _speedrefahiTextBox = value;
                if ((_speedrefahiTextBox != null))
                {
                    _speedrefahiTextBox.TextChanged += handler;
                }
            }
        }
        
        /// <summary>
        /// Speed reference low box, the counterpart of the high box above.
        /// </summary>
        protected virtual ParameterTextBox speedrefaloTextBox
        {
            get
            {
                return _speedrefaloTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.UnsetInfoDueToTextChanged);
                if ((_speedrefaloTextBox != null))
                {
                    _speedrefaloTextBox.TextChanged -= handler;
                }
                _speedrefaloTextBox = value;
                if ((_speedrefaloTextBox != null))
                {
                    _speedrefaloTextBox.TextChanged += handler;
                }
            }
        }
        
        /// <summary>
        /// Label stored as-is. Its name, with the trailing 2, is used as it stands.
        /// </summary>
        protected virtual Label speedrefaloLabel2
        {
            get
            {
                return _speedrefaloLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _speedrefaloLabel2 = value;
            }
        }
        
        protected virtual Label speedrefahiLabel2
        {
            get
            {
                return _speedrefahiLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _speedrefahiLabel2 = value;
            }
        }
        
        /// <summary>
        /// Sends SelectedIndexChanged to signaltypeComboBox_SelectedIndexChanged, the handler
        /// shared with the second signal type box.
        /// </summary>
        protected virtual ComboBox signaltype1ComboBox
        {
            get
            {
                return _signaltype1ComboBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Because the delegate depends only on this page and the method, the delegate
                // built for the second signal type box is equal to this one. Each box still holds
                // its own subscription.
                EventHandler handler = new EventHandler(this.signaltypeComboBox_SelectedIndexChanged);
                if ((_signaltype1ComboBox != null))
                {
                    _signaltype1ComboBox.SelectedIndexChanged -= handler;
                }
                _signaltype1ComboBox = value;
                if ((_signaltype1ComboBox != null))
                {
                    _signaltype1ComboBox.SelectedIndexChanged += handler;
                }
            }
        }
        
        /// <summary>
        /// The second signal type box reuses the same handler method, so a selection change in
        /// either box reaches it, with the sender identifying which one changed.
        /// </summary>
        protected virtual ComboBox signaltype2ComboBox
        {
            get
            {
                return _signaltype2ComboBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.signaltypeComboBox_SelectedIndexChanged);
                if ((_signaltype2ComboBox != null))
                {
                    _signaltype2ComboBox.SelectedIndexChanged -= handler;
                }
                _signaltype2ComboBox = value;
                if ((_signaltype2ComboBox != null))
                {
                    _signaltype2ComboBox.SelectedIndexChanged += handler;
                }
            }
        }
        
        /// <summary>
        /// Label property with no wiring. Replacing it leaves every control's subscriptions
        /// untouched.
        /// </summary>
        protected virtual Label analoglnhiLabel2
        {
            get
            {
                return _analoglnhiLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analoglnhiLabel2 = value;
            }
        }
        
        protected virtual Label analoglnloLabel2
        {
            get
            {
                return _analoglnloLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analoglnloLabel2 = value;
            }
        }
        
        protected virtual Label presetspeedLabel2
        {
            get
            {
                return _presetspeedLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _presetspeedLabel2 = value;
            }
        }
        
        /// <summary>
        /// Caption label for the square root selection below.
        /// </summary>
        protected virtual Label squarerootLabel
        {
            get
            {
                return _squarerootLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _squarerootLabel = value;
            }
        }
        
        protected virtual Label lossLabel
        {
            get
            {
                return _lossLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lossLabel = value;
            }
        }
        
        /// <summary>
        /// ParameterComboBox whose setter subscribes nothing. Selection changes in it are not
        /// routed to any page handler by this property.
        /// </summary>
        protected virtual ParameterComboBox loss1ComboBox
        {
            get
            {
                return _loss1ComboBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _loss1ComboBox = value;
            }
        }
        
        /// <summary>
        /// Second loss combo box, which like the first has no event wiring in its setter.
        /// </summary>
        protected virtual ParameterComboBox loss2ComboBox
        {
            get
            {
                return _loss2ComboBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _loss2ComboBox = value;
            }
        }
        
        /// <summary>
        /// Sends SelectedIndexChanged to squarerootComboBox_SelectedIndexChanged, following the
        /// same null-guarded swap as the other combo boxes.
        /// </summary>
        protected virtual ComboBox squarerootComboBox
        {
            get
            {
                return _squarerootComboBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.squarerootComboBox_SelectedIndexChanged);
                if ((_squarerootComboBox != null))
                {
                    _squarerootComboBox.SelectedIndexChanged -= handler;
                }
                // A null value detaches the previous box and leaves the square root selection
                // unwired until a box is assigned again.
                _squarerootComboBox = value;
                if ((_squarerootComboBox != null))
                {
                    _squarerootComboBox.SelectedIndexChanged += handler;
                }
            }
        }
        
        /// <summary>
        /// Panel reference stored as-is. The setter does not add the panel to Controls or change
        /// its visibility.
        /// </summary>
        protected virtual Panel analogPanel
        {
            get
            {
                return _analogPanel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analogPanel = value;
            }
        }
        
        /// <summary>
        /// Panel property for the MOP group, which likewise only stores the reference.
        /// </summary>
        protected virtual Panel mopPanel
        {
            get
            {
                return _mopPanel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mopPanel = value;
            }
        }
        
        /// <summary>
        /// Panel property for the preset group. Its child text boxes are wired through their own
        /// properties, not through this one.
        /// </summary>
        protected virtual Panel presetPanel
        {
            get
            {
                return _presetPanel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _presetPanel = value;
            }
        }
        
        /// <summary>
        /// One of several analog text labels, with separate volts and current, plus and minus
        /// variants for each input. The setter only stores the reference.
        /// </summary>
        protected virtual Label analog1textvoltsplus
        {
            get
            {
                return _analog1textvoltsplus;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analog1textvoltsplus = value;
            }
        }
        
        protected virtual Label analog1textvoltsminus
        {
            get
            {
                return _analog1textvoltsminus;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analog1textvoltsminus = value;
            }
        }
        
        protected virtual Label analog1textcurrentplus
        {
            get
            {
                return _analog1textcurrentplus;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analog1textcurrentplus = value;
            }
        }
        
        protected virtual Label analog1textcurrentminus
        {
            get
            {
                return _analog1textcurrentminus;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analog1textcurrentminus = value;
            }
        }
        
        /// <summary>
        /// Analog text labels for the second input, mirroring the first input's set.
        /// </summary>
        protected virtual Label analog2textvoltsplus
        {
            get
            {
                return _analog2textvoltsplus;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analog2textvoltsplus = value;
            }
        }
        
        protected virtual Label analog2textvoltsminus
        {
            get
            {
                return _analog2textvoltsminus;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analog2textvoltsminus = value;
            }
        }
        
        protected virtual Label analog2textcurrentplus
        {
            get
            {
                return _analog2textcurrentplus;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analog2textcurrentplus = value;
            }
        }
        
        protected virtual Label analog2textcurrentminus
        {
            get
            {
                return _analog2textcurrentminus;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analog2textcurrentminus = value;
            }
        }
        
        /// <summary>
        /// Picture box property. Its setter stores the reference only, with no events and no image
        /// changes.
        /// </summary>
        protected virtual PictureBox number6bar
        {
            get
            {
                return _number6bar;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number6bar = value;
            }
        }
        
        protected virtual PictureBox number7bar
        {
            get
            {
                return _number7bar;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number7bar = value;
            }
        }
        
        protected virtual PictureBox number8bar
        {
            get
            {
                return _number8bar;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number8bar = value;
            }
        }
        
        protected virtual PictureBox number5bar
        {
            get
            {
                return _number5bar;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number5bar = value;
            }
        }
        
        protected virtual PictureBox number4bar
        {
            get
            {
                return _number4bar;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number4bar = value;
            }
        }
        
        protected virtual PictureBox number3bar
        {
            get
            {
                return _number3bar;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number3bar = value;
            }
        }
        
        protected virtual PictureBox number2bar
        {
            get
            {
                return _number2bar;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number2bar = value;
            }
        }
        
        /// <summary>
        /// Picture box properties appear in the order six, seven, eight, five down to one. The
        /// order of declaration has no effect on behaviour, since each property is independent.
        /// </summary>
        protected virtual PictureBox number1bar
        {
            get
            {
                return _number1bar;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number1bar = value;
            }
        }
        
        /// <summary>
        /// Text label properties follow the same six, seven, eight, five down to one order as the
        /// picture boxes, and each only stores its reference.
        /// </summary>
        protected virtual Label number6text
        {
            get
            {
                return _number6text;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number6text = value;
            }
        }
        
        protected virtual Label number7text
        {
            get
            {
                return _number7text;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number7text = value;
            }
        }
        
        protected virtual Label number8text
        {
            get
            {
                return _number8text;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number8text = value;
            }
        }
        
        protected virtual Label number5text
        {
            get
            {
                return _number5text;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number5text = value;
            }
        }
        
        protected virtual Label number4text
        {
            get
            {
                return _number4text;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number4text = value;
            }
        }
        
        protected virtual Label number3text
        {
            get
            {
                return _number3text;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number3text = value;
            }
        }
        
        protected virtual Label number2text
        {
            get
            {
                return _number2text;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number2text = value;
            }
        }
        
        /// <summary>
        /// As with the other number labels, replacing this one changes no subscription.
        /// </summary>
        protected virtual Label number1text
        {
            get
            {
                return _number1text;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number1text = value;
            }
        }
        
        /// <summary>
        /// Label property with the name used as it stands. The setter only stores it under the
        /// instance lock.
        /// </summary>
        protected virtual Label digin1Label
        {
            get
            {
                return _digin1Label;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _digin1Label = value;
            }
        }
        
        /// <summary>
        /// The last of the plain properties. The setter only stores the GroupBox, and like every
        /// setter here it holds the page lock while doing so.
        /// </summary>
        protected virtual GroupBox GroupBox2
        {
            get
            {
                return _GroupBox2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox2 = value;
            }
        }
    }
}
