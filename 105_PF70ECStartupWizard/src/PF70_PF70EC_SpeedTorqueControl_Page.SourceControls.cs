/*
 * Exposes the page's labels, panels, picture boxes and parameter input controls as virtual
 * properties, and each one reads and writes a private field with the same name plus a leading
 * underscore. Reads go straight to the field with no lock. Each setter is marked synchronized, so
 * an assignment takes the lock on the page instance before storing the reference. Nothing here
 * creates, shows or checks a control: the properties only hold references, and the code that
 * assigns them decides which control each name points at. Because the properties are virtual, a
 * derived page can override a getter or setter, and an override that skips the base replaces the
 * locked store.
 */
using ZenmeTro;
using RADrvWizardControls;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace PF70ECStartupWizard
{
    public partial class PF70_PF70EC_SpeedTorqueControl_Page : WizardPage
    {
        /// <summary>
        /// The setter stores whatever it is given, including null, without a check. A later read
        /// then returns null, so code that reads this label must allow for that.
        /// </summary>
        protected virtual System.Windows.Forms.Label moprateLabel2
        {
            get
            {
                return this._moprateLabel2;
            }
            // Synchronized on an instance setter locks on the page object itself. Other code that
            // locks the same page instance waits while this assignment runs. Two threads that
            // assign at once run one after the other, and the later store wins.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._moprateLabel2 = value;
            }
        }

        protected virtual System.Windows.Forms.Label lnhiLabel
        {
            get
            {
                return this._lnhiLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._lnhiLabel = value;
            }
        }

        protected virtual System.Windows.Forms.Label lnloLabel
        {
            get
            {
                return this._lnloLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._lnloLabel = value;
            }
        }

        /// <summary>
        /// This setter only replaces the reference. It does not move child controls from the
        /// previous panel, and it does not add the new panel to the page's Controls collection.
        /// </summary>
        protected virtual System.Windows.Forms.Panel picturePanel
        {
            get
            {
                return this._picturePanel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._picturePanel = value;
            }
        }

        protected virtual System.Windows.Forms.Label signaltypeLabel
        {
            get
            {
                return this._signaltypeLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._signaltypeLabel = value;
            }
        }

        protected virtual System.Windows.Forms.Panel scalingPanel
        {
            get
            {
                return this._scalingPanel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._scalingPanel = value;
            }
        }

        /// <summary>
        /// The numbered port properties are independent of each other, and the ports do not all
        /// have the same set. DPIPort1 has a panel and a picture but no label here, while DPIPort3
        /// has a panel and a label.
        /// </summary>
        protected virtual System.Windows.Forms.Panel DPIPort1Panel
        {
            get
            {
                return this._DPIPort1Panel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._DPIPort1Panel = value;
            }
        }

        protected virtual System.Windows.Forms.Label infoLabel
        {
            get
            {
                return this._infoLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._infoLabel = value;
            }
        }

        protected virtual System.Windows.Forms.Panel DPIPort3Panel
        {
            get
            {
                return this._DPIPort3Panel;
            }
            // The getter does not take the lock. A thread that reads while another thread runs
            // this setter sees either the old panel or the new one, because a reference write
            // cannot be seen half done.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._DPIPort3Panel = value;
            }
        }

        protected virtual System.Windows.Forms.Label DPIPort3Label
        {
            get
            {
                return this._DPIPort3Label;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._DPIPort3Label = value;
            }
        }

        protected virtual System.Windows.Forms.Panel DPIPort2Panel
        {
            get
            {
                return this._DPIPort2Panel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._DPIPort2Panel = value;
            }
        }

        protected virtual System.Windows.Forms.Label DPIPort2Label
        {
            get
            {
                return this._DPIPort2Label;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._DPIPort2Label = value;
            }
        }

        protected virtual System.Windows.Forms.Panel DPIPort5Panel
        {
            get
            {
                return this._DPIPort5Panel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._DPIPort5Panel = value;
            }
        }

        protected virtual System.Windows.Forms.Label DPIPort5Label
        {
            get
            {
                return this._DPIPort5Label;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._DPIPort5Label = value;
            }
        }

        /// <summary>
        /// EncoderPanel, EncoderLabel and EncoderPicture are three separate fields. Assigning one
        /// leaves the references held by the other two unchanged.
        /// </summary>
        protected virtual System.Windows.Forms.Panel EncoderPanel
        {
            get
            {
                return this._EncoderPanel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._EncoderPanel = value;
            }
        }

        protected virtual System.Windows.Forms.Label EncoderLabel
        {
            get
            {
                return this._EncoderLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._EncoderLabel = value;
            }
        }

        protected virtual System.Windows.Forms.Panel HighResRefPanel
        {
            get
            {
                return this._HighResRefPanel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._HighResRefPanel = value;
            }
        }

        protected virtual System.Windows.Forms.Label HighResRefLabel
        {
            get
            {
                return this._HighResRefLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._HighResRefLabel = value;
            }
        }

        /// <summary>
        /// Label2 and the other names ending in 2 are their own fields, not aliases of the
        /// similarly named property. HighResRefLabel2 and HighResRefLabel can point at different
        /// labels, or at the same one if both are assigned it.
        /// </summary>
        protected virtual System.Windows.Forms.Label Label2
        {
            get
            {
                return this._Label2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label2 = value;
            }
        }

        protected virtual System.Windows.Forms.Label HighResRefLabel2
        {
            get
            {
                return this._HighResRefLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._HighResRefLabel2 = value;
            }
        }

        protected virtual System.Windows.Forms.Label DPIPort5Label2
        {
            get
            {
                return this._DPIPort5Label2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._DPIPort5Label2 = value;
            }
        }

        protected virtual System.Windows.Forms.Label DPIPort2Label2
        {
            get
            {
                return this._DPIPort2Label2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._DPIPort2Label2 = value;
            }
        }

        /// <summary>
        /// The picture-box properties do not share one naming scheme: DPIPort1Picture, DPIPort2Box
        /// and PictureBox3. A search by one suffix will not find them all.
        /// </summary>
        protected virtual System.Windows.Forms.PictureBox DPIPort1Picture
        {
            get
            {
                return this._DPIPort1Picture;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._DPIPort1Picture = value;
            }
        }

        protected virtual System.Windows.Forms.PictureBox DPIPort2Box
        {
            get
            {
                return this._DPIPort2Box;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._DPIPort2Box = value;
            }
        }

        protected virtual System.Windows.Forms.PictureBox PictureBox3
        {
            get
            {
                return this._PictureBox3;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._PictureBox3 = value;
            }
        }

        protected virtual System.Windows.Forms.PictureBox DPIPort5Picture
        {
            get
            {
                return this._DPIPort5Picture;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._DPIPort5Picture = value;
            }
        }

        protected virtual System.Windows.Forms.PictureBox EncoderPicture
        {
            get
            {
                return this._EncoderPicture;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._EncoderPicture = value;
            }
        }

        /// <summary>
        /// The motor feedback label and combo box, and the encoder PPR labels and text box, are
        /// held as separate properties. Pairing a label with its input control is left to the code
        /// that uses them.
        /// </summary>
        protected virtual System.Windows.Forms.Label motorfeedbackLabel
        {
            get
            {
                return this._motorfeedbackLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._motorfeedbackLabel = value;
            }
        }

        protected virtual System.Windows.Forms.Label encoderPPRLabel
        {
            get
            {
                return this._encoderPPRLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._encoderPPRLabel = value;
            }
        }

        /// <summary>
        /// This property is typed as ParameterTextBox rather than a plain TextBox, so any value
        /// assigned must be a ParameterTextBox or a type derived from it. The same holds for the
        /// combo box below with ParameterComboBox.
        /// </summary>
        protected virtual ParameterTextBox encoderpprTextBox
        {
            get
            {
                return this._encoderpprTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._encoderpprTextBox = value;
            }
        }

        protected virtual ParameterComboBox motorfeedbackComboBox
        {
            get
            {
                return this._motorfeedbackComboBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._motorfeedbackComboBox = value;
            }
        }

        protected virtual System.Windows.Forms.Label encoderPPRLabel2
        {
            get
            {
                return this._encoderPPRLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._encoderPPRLabel2 = value;
            }
        }

        protected virtual System.Windows.Forms.PictureBox PictureBox2
        {
            get
            {
                return this._PictureBox2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._PictureBox2 = value;
            }
        }

        /// <summary>
        /// The properties above are protected, but this one and AnalogValue are internal. Other
        /// types in the same assembly can read and reassign them, while a derived page in another
        /// assembly can neither see nor override them.
        /// </summary>
        internal virtual System.Windows.Forms.Label analogValueLabel
        {
            get
            {
                return this._analogValueLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._analogValueLabel = value;
            }
        }

        /// <summary>
        /// This name differs from analogValueLabel only in letter case. C# treats the two as
        /// separate properties backed by separate fields, so a change meant for one does not reach
        /// the other.
        /// </summary>
        internal virtual System.Windows.Forms.Label AnalogValue
        {
            get
            {
                return this._AnalogValue;
            }
            // As with the setters above, the lock covers only the store. A caller that reads the
            // property and then uses the control does not hold the lock in between, so another
            // thread can swap the reference between the read and the use.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._AnalogValue = value;
            }
        }
    }
}
