using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Workbench.Mlge.Aam;

namespace ZalveLia.Workbench.Mlge.LD.Internal
{
    /// <summary>
    /// The graphical ladder editor's view of one POU body, as the editor hands it to the plug-ins that
    /// work beside it (the text editor, paste handlers, custom controls): its document, the
    /// expressions selected in it, and its scrolling.
    /// </summary>
    public interface IWbLdLanguageContainerView
    {
        IWbLanguageContainerDocument LanguageContainerDocument { get; }

        IWbLdExpressionSelection ExpressionSelection { get; }

        IWbLdScrollControl ScrollControl { get; }
    }

    /// <summary>The view's document, for plug-ins that only have the view as an object.</summary>
    public interface IWbLdLanguageContainerDocumentProvider
    {
        IWbLanguageContainerDocument LanguageContainerDocument { get; }
    }

    /// <summary>The selected expressions (rungs, branches, instructions) of a ladder view.</summary>
    public interface IWbLdExpressionSelection : ICollection<IAcfExpression>, INotifyCollectionChanged
    {
        void AddRange(IEnumerable<IAcfExpression> expressions);
    }

    public interface IWbLdScrollControl
    {
        /// <summary>Scrolls the view so that an expression shows.</summary>
        void ScrollIntoView(IAcfExpression expression);
    }

    /// <summary>Pastes into a ladder view what the clipboard holds, where it can.</summary>
    public interface IWbLdPasteHandler
    {
        bool CanPaste(IWbLdLanguageContainerView view);

        void OnPaste(IWbLdLanguageContainerView view);
    }

    /// <summary>Makes the control that the ladder editor shows around its view.</summary>
    public interface IWbLdCustomControlProvider : ZalveLia.Workbench.Internal.Mlge.IWbCustomControlProvider
    {
        System.Windows.Forms.Control CreateCustomControl(IWbLdLanguageContainerView view, IServiceProvider serviceProvider);
    }
}
