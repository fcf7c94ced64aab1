/*
 * Holds the data behind a show-diagram button: a fixed unscaled size of 26 by 26 and the ID of the
 * diagram it opens. The target is read from the archive after the base object's data, and changing
 * it raises ShowDiag_DiagramTargetChanged for the button to update its tooltip.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using ZenmeTro;
using DALMELIO.DrvAPI;

namespace ValnoZa
{
    public class ShowDiagramButtonDoc : DisableObjDoc, IShowDiagramButtonDoc
    {
        public event EventHandler<DiagramTargetEventArgs> ShowDiag_DiagramTargetChanged;

        private Size m_UnscaledSize = new Size(26, 26);
        public Size ShowDiag_UnscaledSize { get { return m_UnscaledSize; } }

        private DiagramID m_DiagramTarget = null;
        public DiagramID ShowDiag_DiagramTarget
        {
            get { return m_DiagramTarget; }
            set
            {
                // Equal values raise no event.
                if (value == m_DiagramTarget)
                    return;
                m_DiagramTarget = value;
                OnShowDiag_DiagramTargetChanged(new DiagramTargetEventArgs(m_DiagramTarget));
            }
        }

        protected virtual void OnShowDiag_DiagramTargetChanged(DiagramTargetEventArgs e)
        {
            ThreadInvoker.InvokeEvent(ShowDiag_DiagramTargetChanged, this, e);
        }

        public override void Deserialize(CArchive archive, BinaryReader reader)
        {
            base.Deserialize(archive, reader);
            // The target combines the owner diagram's device access and port with an Int32 that
            // must follow the base data in the stream.
            ShowDiag_DiagramTarget = new DiagramID(DiagramDocOwner.DiagramID.DeviceAccess, DiagramDocOwner.Port, reader.ReadInt32());
        }

        public override List<ParameterID> GetUsedParameters(bool IncludeSubObjects)
        {
            if (IncludeSubObjects)
                return base.GetUsedParameters(IncludeSubObjects);
            // Without sub-objects the list is empty; the button adds no parameters of its own.
            return new List<ParameterID>();
        }

        public override void Dispose()
        {
 	        base.Dispose();
        }

        protected internal ShowDiagramButtonDoc(DiagramDoc diagramDocOwner, int nDrawObjID)
            : base(diagramDocOwner, nDrawObjID)
        {
            // Assigning the field directly skips the setter, so construction raises no change
            // event.
            m_DiagramTarget = null;
        }
    }
}
