/*
 * Pastes RsLogix 500 rungs by first attaching rung comments read through the clipboard bridge,
 * then running the shared base paste.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using CliCpp;
using ZalveLia.Workbench.Mlge.LD.Internal;
using SELDALOR.TextBaseLadderEditor;

namespace SELDALOR.GraphicalCopyPaste
{
    public class RsLogix500ToCcwGraphicalPaste : CcwInstructionsGraphicalPaste
    {
        public override void DoPaste()
        {
            // Comments are set before base.DoPaste so that the Do call sees them.
            LdTextEditorPasteGraphics.RungComments = ExtractRungComments();
            base.DoPaste();
        }

        private List<string> ExtractRungComments()
        {
            return ClipboardBridge.ReadClipperboardEx();
        }
    }
}
