/*
 * Declares twenty-one handlers, each shaped like an EventHandler (sender, EventArgs) so it can be
 * attached to events directly. Most come in pairs, an onQuery handler beside the handler of the
 * same name without Query, for SelectAll, Copy, Cut, Delete, Paste, PasteNextTBXCBItem, Undo,
 * Redo, Save and SaveAs. OnInsert alone has no query partner and starts with a capital O.
 */
using System;

namespace ZalveLia.Workbench.Core {
    public interface IVsCommand {
        void onQuerySelectAll(Object sender, EventArgs e);

        void onSelectAll(Object sender, EventArgs e);

        void onQueryCopy(Object sender, EventArgs e);

        void onCopy(Object sender, EventArgs e);

        void onQueryCut(Object sender, EventArgs e);

        void onQueryDelete(Object sender, EventArgs e);

        void onCut(Object sender, EventArgs e);

        void onDelete(Object sender, EventArgs e);

        void onQueryPaste(Object sender, EventArgs e);

        void onPaste(Object sender, EventArgs e);

        void onQueryPasteNextTBXCBItem(Object sender, EventArgs e);

        void onPasteNextTBXCBItem(Object sender, EventArgs e);

        void onQueryUndo(Object sender, EventArgs e);

        void onUndo(Object sender, EventArgs e);

        void onQueryRedo(Object sender, EventArgs e);

        void onRedo(Object sender, EventArgs e);

        void onSaveAs(Object sender, EventArgs e);

        void onQuerySaveAs(Object sender, EventArgs e);

        void onSave(Object sender, EventArgs e);

        void onQuerySave(Object sender, EventArgs e);

        void OnInsert(Object sender, EventArgs e);
    }
}
