/*
 * Adds function block system variable updates to POU collection edits: after each insert or
 * removal, if the aggregator is an Isa5FunctionBlock, its UpdateSystemVariables runs.
 */
using System.Collections.Generic;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.Control
{
    public class Isa5SubPouCollection : Isa5PouCollection
    {
        public Isa5SubPouCollection()
        {
        }

        public Isa5SubPouCollection(IEnumerable<IAcfPou> pous)
            : base(pous)
        {
        }

        protected override void InsertItemCore(int index, IAcfPou item)
        {
            // Base insertion runs first, so the update sees the new item and a rejected duplicate
            // throws before any update.
            base.InsertItemCore(index, item);
            SyncFunctionBlockSystemVariables();
        }

        protected override void RemoveItemCore(int index)
        {
            base.RemoveItemCore(index);
            SyncFunctionBlockSystemVariables();
        }

        private void SyncFunctionBlockSystemVariables()
        {
            var fb = Aggregator as Isa5FunctionBlock;
            if (fb == null)
            {
                return;
            }
            fb.UpdateSystemVariables();
        }
    }
}
