/*
 * Extends the document interface with Undo and Redo, and with read-only flags IsUndoEnabled and
 * IsRedoEnabled that callers can check before invoking them.
 */
using System;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfDocumentUndoRedo : IAcfDocument, IAcfServiceProviderElement, IAcfElement, IAcfVerifiablePart, IAcfCommentedPart, IAcfNotifyChange, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider, System.IServiceProvider, IAcfNotifyDocumentChange
    {
        bool IsUndoEnabled { get; }

        bool IsRedoEnabled { get; }

        void Undo();

        void Redo();
    }
}
