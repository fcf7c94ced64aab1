/*
 * Holds the enabled state of a diagram object that is disabled according to one acquired device
 * parameter, and reads its settings from a serialized diagram. Deserialize loads the comparison
 * settings and three condition records, then assigns Disable_Parameter, which resets the update
 * list and last reading and evaluates the state. Once HandleUpdates is on,
 * AcquisitionUpdate_ParametersUpdate stores the reading for the tracked parameter and calls
 * UpdateEnabled to apply the selected DisableParameterMode. Enabled and handled-state changes fire
 * events only on real transitions, and a CommLost handler folds communication state into
 * ParametersUpdated_Handled.
 */
using System;
using System.Collections.Generic;
using ZenmeTro;
using DALMELIO.DrvAPI;
using System.IO;
using System.Drawing;

namespace ValnoZa
{
    public abstract class DisableObjDoc : CDrawObj, IDisableObjDoc, IDiagramObjDoc, IDisposable
    {
        //************
        //Member variables
        //************
        DiagramObjectID m_ObjectID;
        /// <summary>
        /// Value compared by the ValueEqualTo and ValueNotEqualTo modes.
        /// </summary>
        int m_ParameterInternalValue;
        ParameterID m_ParameterLink;
        /// <summary>
        /// -1 means no bit is chosen, in which case both bit modes report disabled.
        /// </summary>
        int m_ParameterBit = -1;
        /// <summary>
        /// Holds just the disable parameter once Disable_Parameter has been set; HandleUpdates
        /// registers this list for acquisition.
        /// </summary>
        List<ParameterID> m_ParamUpdateList = new List<ParameterID>();

        bool m_bInternalEnabled;
        /// <summary>
        /// Changed only inside UpdateEnabled; the setter raises EnabledChanged only on a real
        /// transition.
        /// </summary>
        bool m_bEnabled
        {
            get { return m_bInternalEnabled; }
            set
            {
                if (m_bInternalEnabled == value)
                    return;

                m_bInternalEnabled = value;
                OnEnabledChanged(new EnableChangeEventArgs(m_bInternalEnabled));
            }
        }

        /// <summary>
        /// Cached so the same delegate is removed and re-added when HandleUpdates toggles. It is
        /// bound to the virtual method, so derived overrides receive the updates.
        /// </summary>
        Parameters_ValIDEventHandler m_EventHandler;
        /// <summary>
        /// First and Never are evaluated without a reading and never request acquisition.
        /// </summary>
        DisableParameterMode m_DisableMode = DisableParameterMode.First;
        ParameterID m_Parameter;
        /// <summary>
        /// Cleared whenever the disable parameter changes; UpdateEnabled treats null as not yet
        /// read.
        /// </summary>
        ParameterValue_ID m_LastReadValue;
        /// <summary>
        /// (-1, -1) until assigned, which Deserialize does at its end from the object's position.
        /// </summary>
        Point m_UnscaledLocation = new Point(-1, -1);

        bool m_bInternalReadOnce = false;
        /// <summary>
        /// True once UpdateEnabled has reached a mode decision; cleared when the disable parameter
        /// changes.
        /// </summary>
        bool m_bReadOnce
        {
            get { return m_bInternalReadOnce; }
            set
            {
                if (m_bInternalReadOnce == value)
                    return;

                m_bInternalReadOnce = value;
                OnParametersRead_HandledChanged(new EventArgs());
            }
        }

        bool m_bHandleUpdates;
        DiagramDoc m_DiagramDocOwner;
        int m_nDrawObj;
        int m_ZIndex;
        /// <summary>
        /// Last handled state reported by ParametersRead_HandledChanged, starting false, so the
        /// event fires only on changes.
        /// </summary>
        bool m_bPrevParamRead;

        /// <summary>
        /// Starts true, so without CommLost events the handled state depends only on the read
        /// state.
        /// </summary>
        bool m_bCommWorking = true;

        public DiagramObjectID DiagramObjectID
        {
            get { return m_ObjectID; }
        }

        public bool Enabled
        {
            get { return m_bEnabled; }
        }

        public virtual Point UnscaledLocation
        {
            get { return m_UnscaledLocation; }
            set
            {
                if (m_UnscaledLocation.Equals(value))
                    return;

                m_UnscaledLocation = value;
                OnLocationChanged(new EventArgs());
            }
        }

        public int DrawObjectID
        {
            get { return m_nDrawObj; }
            internal set
            {
                // Rebuilds DiagramObjectID from the owner's current device access, port and
                // diagram number with the new draw-object number.
                m_nDrawObj = value;
                m_ObjectID = new DiagramObjectID(
                        m_DiagramDocOwner.DiagramID.DeviceAccess,
                        m_DiagramDocOwner.Port, m_DiagramDocOwner.DiagramNumber,
                        m_nDrawObj);
            }
        }

        public IDiagramDoc DiagramDocOwner
        {
            get { return m_DiagramDocOwner; }
            internal set { m_DiagramDocOwner = (DiagramDoc)value; }
        }

        public int ZIndex
        {
            get { return m_ZIndex; }
            set
            {
                if (m_ZIndex == value)
                    return;

                m_ZIndex = value;
            }
        }

        public virtual bool ParametersUpdated_Handled
		{
			get { return m_bReadOnce && m_bCommWorking; }
		}

        public virtual bool HandleUpdates
        {
            get
            {
                return m_bHandleUpdates;
            }
            set
            {
                // Acts when the flag changes or whenever it is set to true, so setting true again
                // re-registers. The flag itself is stored even when the owner has no acquisition
                // object.
                if (((m_bHandleUpdates != value) || value) && (DiagramDocOwner.AcquisitionUpdate != null))
                {
                    if (value)
                    {
                        // First and Never decide without a reading, so the parameter is not
                        // requested for them.
                        if (m_DisableMode != DisableParameterMode.First &&
                            m_DisableMode != DisableParameterMode.Never)
                        {
                            DiagramDocOwner.AcquisitionUpdate.Parameters.AddUpdate(m_ParamUpdateList);
                        }

                        // Removing before adding keeps a single subscription when true is set
                        // repeatedly.
                        DiagramDocOwner.AcquisitionUpdate.ParametersUpdate -= m_EventHandler;
                        DiagramDocOwner.AcquisitionUpdate.ParametersUpdate += m_EventHandler;
                    }
                    else
                    {
                        DiagramDocOwner.AcquisitionUpdate.ParametersUpdate -= m_EventHandler;
                    }
                }

                m_bHandleUpdates = value;
            }
        }

        public DisableParameterMode Disable_Mode
        {
            get { return m_DisableMode; }
            set
            {
                if (m_DisableMode == value)
                    return;

                m_DisableMode = value;
                UpdateEnabled();
            }
        }

        public ParameterID Disable_Parameter
        {
            get { return m_Parameter; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();

                if (m_Parameter == value)
                    return;

                ParameterID oldParam = m_Parameter;
                m_Parameter = value;
                m_ParamUpdateList.Clear();
                m_ParamUpdateList.Add(m_Parameter);

                // Updates are switched off for the new parameter, and the caller must set
                // HandleUpdates to true again to register and receive it. The call is virtual, so
                // a derived override runs too.
                HandleUpdates = false;

                m_bReadOnce = false;
                m_LastReadValue = null;

                // No notification on the first assignment, when no parameter was set yet, as
                // during Deserialize.
                if (oldParam != null)
                    OnUpdatingParametersChanged(new EventArgs());

                // With the reading cleared, this yields disabled for every mode except Never, and
                // sets m_bReadOnce only for First and Never.
                UpdateEnabled();
            }
        }
        public int Disable_InternalValueCompare
        {
            get { return m_ParameterInternalValue; }
            set
            {
                if (m_ParameterInternalValue == value)
                    return;

                m_ParameterInternalValue = value;
                UpdateEnabled();
            }
        }
        public ParameterID Disable_LinkCompare
        {
            get { return m_ParameterLink; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();

                if (m_ParameterLink == value)
                    return;

                m_ParameterLink = value;
                UpdateEnabled();
            }
        }
        public int Disable_BitCompare
        {
            get { return m_ParameterBit; }
            set
            {
                if (value == m_ParameterBit)
                    return;

                m_ParameterBit = value;
                UpdateEnabled();
            }
        }

        /// <summary>
        /// Each mode names the condition that disables the object, so the enabled value is its
        /// opposite. Example: BitTrue with bit 2 and an internal value of 5 (binary 101) computes 5
        /// &amp; 4 = 4, which is non-zero, so the object is disabled; BitFalse with the same values
        /// would enable it.
        /// </summary>
        private void UpdateEnabled()
        {
            if (m_LastReadValue == null && m_DisableMode != DisableParameterMode.First &&
                m_DisableMode != DisableParameterMode.Never)
            {
                m_bEnabled = false;
                return;
            }
            // A reading for a parameter other than the current one is never used to decide.
            if (m_LastReadValue != null &&
                m_Parameter != m_LastReadValue.ParameterID)
            {
                m_bEnabled = false;
                return;
            }

            // When m_LastReadValue is null, only First and Never can get this far.
            // First falls to the default and ends up disabled.
            switch (m_DisableMode)
            {
                case DisableParameterMode.ValueEqualTo:
                    m_bEnabled = (m_LastReadValue.InternalValue != m_ParameterInternalValue);
                    break;
                
                case DisableParameterMode.ValueNotEqualTo:
                    m_bEnabled = (m_LastReadValue.InternalValue == m_ParameterInternalValue);
                    break;

                case DisableParameterMode.BitTrue:
                    if (m_ParameterBit < 0)
                        m_bEnabled = false;
                    else
                        m_bEnabled = (m_LastReadValue.InternalValue & (1 << m_ParameterBit)) == 0;
                    break;

                case DisableParameterMode.BitFalse:
                    if (m_ParameterBit < 0)
                        m_bEnabled = false;
                    else
                        m_bEnabled = (m_LastReadValue.InternalValue & (1 << m_ParameterBit)) != 0;
                    break;

                case DisableParameterMode.ParamLinkedTo:
                    m_bEnabled = (m_LastReadValue.ParameterLink != m_ParameterLink);
                    break;

                case DisableParameterMode.ParamNotLinkedTo:
                    m_bEnabled = (m_LastReadValue.ParameterLink == m_ParameterLink);
                    break;

                case DisableParameterMode.Never:
                    m_bEnabled = true;
                    break;

                default:
                    m_bEnabled = false;
                    break;
            }

            // Reached only when a mode decided, so the early exits above leave the object counted
            // as unhandled.
            m_bReadOnce = true;
        }

        private void AcquisitionUpdate_CommLost(object sender, CommLostEventArgs e)
        {
            // Any loss type other than CommRegained marks the object as not handled until
            // the next CommLost event reports a correct acquisition.
            m_bCommWorking = (e.CommLossType == CommLostTypes.CommRegained);
            OnParametersRead_HandledChanged(new EventArgs());
        }

        protected virtual void AcquisitionUpdate_ParametersUpdate(object sender, Parameters_ValIDEventArgs e)
        {
            // Takes the first value in the batch for the tracked parameter and ignores the rest.
            if (!m_bHandleUpdates) return;

            foreach (var v in e.ParameterInfo)
            {
                if (v.ParameterID == m_Parameter)
                {
                    m_LastReadValue = v;
                    UpdateEnabled();
                    return;
                }
            }
        }

        public event EventHandler<EventArgs> LocationChanged;
        protected virtual void OnLocationChanged(EventArgs e)
        {
            ThreadInvoker.InvokeEvent<EventArgs>(LocationChanged, this, e);
        }

        public event EventHandler<EnableChangeEventArgs> EnabledChanged;
        protected virtual void OnEnabledChanged(EnableChangeEventArgs e)
        {
            ThreadInvoker.InvokeEvent<EnableChangeEventArgs>(EnabledChanged, this, e);
        }

        public event EventHandler<EventArgs> UpdatingParametersChanged;
        protected virtual void OnUpdatingParametersChanged(EventArgs e)
        {
            ThreadInvoker.InvokeEvent<EventArgs>(UpdatingParametersChanged, this, e);
        }

        public event EventHandler<EventArgs> ParametersRead_HandledChanged;
        protected virtual void OnParametersRead_HandledChanged(EventArgs e)
        {
            // Compares the current handled state, possibly overridden, with the last one reported.
            // Callers can therefore invoke this after any contributing change without producing
            // duplicate events.
            bool bRead = ParametersUpdated_Handled;
            if (bRead != m_bPrevParamRead)
                ThreadInvoker.InvokeEvent<EventArgs>(ParametersRead_HandledChanged, this, e);
            m_bPrevParamRead = bRead;
        }

        public virtual List<ParameterID> GetUsedParameters(bool IncludeSubObjects)
        {
            // Returns the field itself rather than a copy.
            return this.m_ParamUpdateList;
        }

        protected DisableObjDoc(DiagramDoc diagramDocOwner, int nDrawObjID)
        {
            m_DiagramDocOwner = diagramDocOwner;
            m_nDrawObj = nDrawObjID;
            m_ObjectID = new DiagramObjectID(
                diagramDocOwner.DiagramID.DeviceAccess, diagramDocOwner.Port,
                diagramDocOwner.DiagramNumber, m_nDrawObj);

            // Parameter updates are subscribed only when HandleUpdates is set; CommLost is
            // attached here only if the owner already has an acquisition object.
            m_EventHandler = AcquisitionUpdate_ParametersUpdate;
            if (DiagramDocOwner.AcquisitionUpdate != null)
            {
                DiagramDocOwner.AcquisitionUpdate.CommLost += AcquisitionUpdate_CommLost;
            }
        }

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Three raw condition records, read by Deserialize and turned into conditional entries by
        /// DisableConditionalDoc.
        /// </summary>
        internal List<SCondParameter> m_DDO_CondParams = new List<SCondParameter>();
        protected int m_DDO_ParameterNumber;
        protected int m_DDO_DisplayParameterMode;
        protected int m_DDO_ParameterBit;
        protected bool m_DDO_UseConditionalParms;
        protected int m_DDO_PrevParmNumber;
        protected int m_DDO_NumDefinedCondParms;
        public override void Deserialize(CArchive archive, System.IO.BinaryReader reader)
        {
            base.Deserialize(archive, reader);
 
            // Fields are read in a fixed order from the stream; this word and the text objects
            // below are read and not kept.
            UInt16 dwDisableReadOnceBits = reader.ReadUInt16();

            IMfcSerializable sTextDoc = new CDrawText();
            archive.ReadObject(ref sTextDoc, reader, "ValnoZa");
            sTextDoc = new CDrawText();
            archive.ReadObject(ref sTextDoc, reader, "ValnoZa");
            sTextDoc = new CDrawText();
            archive.ReadObject(ref sTextDoc, reader, "ValnoZa");
            // The about item is present only from draw-document version 12.
            if ((archive as DiagramArchive).DiagramAccess.DrawDocVersion >= 12)
            {
                sTextDoc = new CAboutItem();
                archive.ReadObject(ref sTextDoc, reader, "ValnoZa");
            }

            CObList OtherList = new CObList();
            OtherList.Deserialize(archive, reader);

            m_DDO_ParameterNumber = reader.ReadInt32();
            m_DDO_DisplayParameterMode = reader.ReadInt32();
            m_DDO_ParameterBit = reader.ReadInt32();

            ParameterID paramId = new ParameterID(DiagramDocOwner.Port, reader.ReadInt32(), ParameterType.RealParameter);
            // Read unsigned and cast; in the default unchecked context, values above int.MaxValue
            // wrap, so 4294967295 becomes -1.
            m_ParameterInternalValue = (int)reader.ReadUInt32();

            m_ParameterLink = new ParameterID(DiagramDocOwner.Port, reader.ReadInt32(), ParameterType.RealParameter);

            m_ParameterBit = reader.ReadInt32();
            // Mode and comparison values go straight into fields without UpdateEnabled; the
            // Disable_Parameter assignment at the end evaluates them all at once.
            m_DisableMode = (DisableParameterMode)reader.ReadInt32();

            m_DDO_UseConditionalParms = reader.ReadInt32() != 0;

            m_DDO_CondParams.Add(new SCondParameter());
            m_DDO_CondParams.Add(new SCondParameter());
            m_DDO_CondParams.Add(new SCondParameter());
            m_DDO_CondParams[0].Deserialize(archive, reader);
            m_DDO_CondParams[1].Deserialize(archive, reader);
            m_DDO_CondParams[2].Deserialize(archive, reader);

            if ((archive as DiagramArchive).DiagramAccess.DeviceDiagramSetVersion >= 3)
            {
                // Present only from diagram-set version 3.
                m_DDO_PrevParmNumber = reader.ReadInt32();
            }

            // Initialize conditional parameters and values
            if (m_DDO_UseConditionalParms == true)
            {
                // Counts selected records, capped at 3, only when conditional parameters are used;
                // the count adds to any earlier value of the field.
                for (int i = 0; i < 3; i++)
                {
                    if (m_DDO_CondParams[i].m_bSelected)
                    {
                        m_DDO_NumDefinedCondParms++;
                        m_DDO_NumDefinedCondParms = Math.Min(m_DDO_NumDefinedCondParms, 3);
                    }
                }
            }

            // Assigning through the property resets tracking and evaluates the enabled state from
            // the values just loaded.
            Disable_Parameter = paramId;
            UnscaledLocation = this.Position.Location;
        }
    }
}
