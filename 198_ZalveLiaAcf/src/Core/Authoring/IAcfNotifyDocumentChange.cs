/*
 * Declares DocumentSaving and DocumentSaved events, each with its own event-args type.
 */
using System;

namespace ZalveLia.Acf.Core.Authoring
{
	public interface IAcfNotifyDocumentChange
    {
        event EventHandler<AcfDocumentSavingEventArgs> DocumentSaving;
        event EventHandler<AcfDocumentSavedEventArgs> DocumentSaved;
    }
}
