/*
 * Holds a diagram object's link-parameter settings on top of ParameterDoc: whether link data is
 * shown, the display mode and the bit to display. Each setter raises LinkParam_InfoChanged only
 * when its value changes. Deserialize restores these from base fields and one extra integer in the
 * stream.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;
using ZenmeTro;
using DALMELIO.DrvAPI;

namespace ValnoZa
{
    public class LinkParameterDoc : ParameterDoc, ILinkParameterDoc
    {
        private bool m_bShowLinkedParamData = false;
        private DisplayParameterMode m_DisplayMode = DisplayParameterMode.ParameterNumber;
        /// <summary>
        /// -1 means no bit is chosen; the control then skips the enumeration lookup and leaves the
        /// checkbox unchecked.
        /// </summary>
        private int m_nDisplayBit = -1;

        public LinkParameterDoc(DiagramDoc diagramDocOwner, int nDrawObjID)
            :base(diagramDocOwner, nDrawObjID)
        {
        }

        public bool LinkParam_ShowLinkData
        {
            get { return m_bShowLinkedParamData; }
            set
            {
                // Equal values return early, so the event fires only on a real change.
                if (m_bShowLinkedParamData == value)
                    return;
                m_bShowLinkedParamData = value;
                OnLinkParam_InfoChanged(new EventArgs());
            }
        }

        public DisplayParameterMode LinkParam_DisplayMode
        {
            get { return m_DisplayMode; }
            set
            {
                if (m_DisplayMode == value)
                    return;
                m_DisplayMode = value;
                OnLinkParam_InfoChanged(new EventArgs());
            }
        }

        public int LinkParam_DisplayBit
        {
            get { return m_nDisplayBit; }
            set
            {
                if (m_nDisplayBit == value)
                    return;
                m_nDisplayBit = value;
                OnLinkParam_InfoChanged(new EventArgs());
            }
        }

        public event EventHandler<EventArgs> LinkParam_InfoChanged;

        protected virtual void OnLinkParam_InfoChanged(EventArgs e)
        {
            ThreadInvoker.InvokeEvent(LinkParam_InfoChanged, this, e);
        }

        public override void Deserialize(CArchive archive, BinaryReader reader)
        {
            base.Deserialize(archive, reader);
            DefaultParameter = new ParameterID(DiagramDocOwner.Port, m_DDO_ParameterNumber, ParameterType.RealParameter);
            // The flag is read as an int32 after the base data, nonzero meaning true, and written
            // to the field, so no event is raised.
            m_bShowLinkedParamData = reader.ReadInt32() != 0;
            m_DisplayMode = (DisplayParameterMode)m_DDO_DisplayParameterMode;
            // Set through the property, so a bit different from the current one raises
            // LinkParam_InfoChanged, unlike the two fields above.
            LinkParam_DisplayBit = m_DDO_ParameterBit;
        }
    }
}
