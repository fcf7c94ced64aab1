// Stand-in for the editor control of the syntax-editor control library
// (ActiproSoftware.Windows.Controls.SyntaxEditor): a WPF control over an editor document, with a view
// (selection, caret, scrolling), the events and sinks it raises to the language's services, highlighting
// styles and IntelliPrompt sessions. The text is shown in a plain text box; lexing, parsing, colouring
// rules and tips come from the language.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TextRange = ActiproSoftware.Text.TextRange;
using System.Windows.Media;
using ActiproSoftware.Text;
using ActiproSoftware.Text.Implementation;
using ActiproSoftware.Text.Lexing;
using ActiproSoftware.Text.Parsing;
using ActiproSoftware.Text.Utility;
using ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting;
using ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor
{
    public class EditorSnapshotChangingEventArgs : TextSnapshotChangingEventArgs
    {
        public EditorSnapshotChangingEventArgs(TextSnapshotChangingEventArgs e) : base(e.OldSnapshot, e.TextChange) { }
    }

    public class EditorSnapshotChangedEventArgs : TextSnapshotChangedEventArgs
    {
        public EditorSnapshotChangedEventArgs(TextSnapshotChangedEventArgs e)
            : base(e.OldSnapshot, e.NewSnapshot, e.TextChange, e.ChangedSnapshotRange.TextRange) { TypedText = e.TypedText; }
    }

    public class EditorViewSelectionEventArgs : EventArgs
    {
        public EditorViewSelectionEventArgs(IEditorView view) { View = view; }
        public IEditorView View { get; private set; }
    }

    public enum WordWrapMode { None, Word, Character }
    public enum CutCopyDragAction { Clipboard, Drag, Drop }
    public enum PasteDragDropAction { Clipboard, DragEnter, DragOver, Drop }

    /// <summary>The formats of data being cut, copied, dragged or pasted.</summary>
    public class DataStore
    {
        private readonly Dictionary<string, object> data = new Dictionary<string, object>();
        public object GetData(string format) { object o; return data.TryGetValue(format, out o) ? o : null; }
        public bool GetDataPresent(string format) { return data.ContainsKey(format); }
        public void SetData(string format, object value, bool autoConvert) { data[format] = value; }
        public IDataObject ToDataObject()
        {
            var result = new DataObject();
            foreach (var pair in data) result.SetData(pair.Key, pair.Value);
            return result;
        }
    }

    public class CutCopyDragEventArgs : EventArgs
    {
        public CutCopyDragEventArgs(CutCopyDragAction action, DataStore store) { Action = action; DataStore = store; }
        public CutCopyDragAction Action { get; private set; }
        public DataStore DataStore { get; private set; }
    }

    public class PasteDragDropEventArgs : EventArgs
    {
        public PasteDragDropEventArgs(PasteDragDropAction action, DataStore store, string text) { Action = action; DataStore = store; Text = text; }
        public PasteDragDropAction Action { get; private set; }
        public DataStore DataStore { get; private set; }
        public string Text { get; set; }
    }

    public interface IEditorDocumentTextChangeEventSink
    {
        void NotifyDocumentTextChanging(SyntaxEditor editor, EditorSnapshotChangingEventArgs e);
        void NotifyDocumentTextChanged(SyntaxEditor editor, EditorSnapshotChangedEventArgs e);
    }

    public interface ICodeDocumentPropertyChangeEventSink
    {
        void NotifyFileNameChanged(ICodeDocument document, StringPropertyChangedEventArgs e);
        void NotifyParseDataChanged(ICodeDocument document, ParseDataPropertyChangedEventArgs e);
    }

    public interface IEditorViewSelectionChangeEventSink
    {
        void NotifySelectionChanged(IEditorView view, EditorViewSelectionEventArgs e);
    }

    public interface IEditorViewSelection
    {
        TextSnapshotOffset StartSnapshotOffset { get; }
        TextSnapshotOffset EndSnapshotOffset { get; }
        int Length { get; }
        void Collapse();
        void SelectRange(TextRange range);
    }

    public interface IEditorViewScroller
    {
        void ScrollIntoView(TextPosition position, bool center);
        void ScrollToCaret();
    }

    public interface ICaret
    {
        int Offset { get; set; }
        TextPosition Position { get; set; }
    }

    public interface IEditorView
    {
        SyntaxEditor SyntaxEditor { get; }
        ITextSnapshot CurrentSnapshot { get; }
        IEditorViewSelection Selection { get; }
        IEditorViewScroller Scroller { get; }
        bool HasFocus { get; }
        bool Focus();
        ITextSnapshotReader GetReader();
        event EventHandler HasFocusChanged;
    }

    /// <summary>The text box shown for the document, kept in step with the document's text.</summary>
    internal sealed class EditorView : IEditorView, IEditorViewSelection, IEditorViewScroller, ICaret
    {
        private readonly SyntaxEditor editor;
        private int anchor;
        private int active;

        public EditorView(SyntaxEditor editor) { this.editor = editor; }

        public SyntaxEditor SyntaxEditor { get { return editor; } }
        public ITextSnapshot CurrentSnapshot { get { return editor.Document.CurrentSnapshot; } }
        public IEditorViewSelection Selection { get { return this; } }
        public IEditorViewScroller Scroller { get { return this; } }
        public bool HasFocus { get; private set; }
        public event EventHandler HasFocusChanged;

        public bool Focus()
        {
            HasFocus = true;
            if (HasFocusChanged != null) HasFocusChanged(this, EventArgs.Empty);
            return true;
        }

        public ITextSnapshotReader GetReader() { return CurrentSnapshot.GetReader(Math.Max(0, active - 1)); }

        public TextSnapshotOffset StartSnapshotOffset { get { return new TextSnapshotOffset(CurrentSnapshot, Clamp(anchor)); } }
        public TextSnapshotOffset EndSnapshotOffset { get { return new TextSnapshotOffset(CurrentSnapshot, Clamp(active)); } }
        public int Length { get { return Math.Abs(active - anchor); } }
        public void Collapse() { anchor = active; editor.OnViewSelectionChangedCore(this); }
        public void SelectRange(TextRange range) { anchor = range.StartOffset; active = range.EndOffset; editor.OnViewSelectionChangedCore(this); }

        public int Offset { get { return Clamp(active); } set { anchor = active = Clamp(value); editor.OnViewSelectionChangedCore(this); } }
        public TextPosition Position
        {
            get { return CurrentSnapshot.OffsetToPosition(Offset); }
            set { Offset = CurrentSnapshot.PositionToOffset(value); }
        }

        public TextPosition ScrolledTo { get; private set; }
        public void ScrollIntoView(TextPosition position, bool center) { ScrolledTo = position; }
        public void ScrollToCaret() { ScrolledTo = Position; }

        private int Clamp(int offset) { return Math.Max(0, Math.Min(offset, CurrentSnapshot.Length)); }
    }

    /// <summary>The editor control: a document, a view, and the language's services told of each change.</summary>
    public class SyntaxEditor : Control
    {
        private IEditorDocument document;
        private readonly EditorView view;

        public SyntaxEditor()
        {
            view = new EditorView(this);
            IntelliPrompt = new IntelliPromptManager();
            Document = new EditorDocument();
        }

        public IEditorDocument Document
        {
            get { return document; }
            set
            {
                if (document != null)
                {
                    document.TextChanging -= OnTextChanging;
                    document.TextChanged -= OnTextChanged;
                    document.ParseDataChanged -= OnParseDataChanged;
                }
                document = value;
                document.TextChanging += OnTextChanging;
                document.TextChanged += OnTextChanged;
                document.ParseDataChanged += OnParseDataChanged;
            }
        }

        public IEditorView ActiveView { get { return view; } }
        public ICaret Caret { get { return view; } }
        public IntelliPromptManager IntelliPrompt { get; private set; }
        public string Text { get { return document.Text; } set { document.SetText(value); } }

        public bool IsLineNumberMarginVisible { get; set; }
        public WordWrapMode WordWrapMode { get; set; }
        public bool IsCurrentLineHighlightingEnabled { get; set; }
        public bool AreLineModificationMarksVisible { get; set; }
        public bool CanSplitHorizontally { get; set; }

        public event EventHandler<EditorSnapshotChangingEventArgs> DocumentTextChanging;
        public event EventHandler<EditorSnapshotChangedEventArgs> DocumentTextChanged;
        public event EventHandler<RoutedEventArgs> DocumentParseDataChanged;

        private IEnumerable<T> Sinks<T>() where T : class
        {
            return document.Language == null ? Enumerable.Empty<T>() : document.Language.Services.OfType<T>();
        }

        private void OnTextChanging(object sender, TextSnapshotChangingEventArgs e)
        {
            var args = new EditorSnapshotChangingEventArgs(e);
            foreach (var sink in Sinks<IEditorDocumentTextChangeEventSink>()) sink.NotifyDocumentTextChanging(this, args);
            if (DocumentTextChanging != null) DocumentTextChanging(this, args);
            e.Cancel = args.Cancel;
        }

        private void OnTextChanged(object sender, TextSnapshotChangedEventArgs e)
        {
            view.Offset = e.ChangedSnapshotRange.EndOffset;
            var args = new EditorSnapshotChangedEventArgs(e);
            if (DocumentTextChanged != null) DocumentTextChanged(this, args);
            foreach (var sink in Sinks<IEditorDocumentTextChangeEventSink>()) sink.NotifyDocumentTextChanged(this, args);
        }

        private void OnParseDataChanged(object sender, EventArgs e)
        {
            var args = new ParseDataPropertyChangedEventArgs(null, document.ParseData);
            foreach (var sink in Sinks<ICodeDocumentPropertyChangeEventSink>()) sink.NotifyParseDataChanged(document, args);
            if (DocumentParseDataChanged != null) DocumentParseDataChanged(this, new RoutedEventArgs());
        }

        internal void OnViewSelectionChangedCore(IEditorView changed)
        {
            var args = new EditorViewSelectionEventArgs(changed);
            OnViewSelectionChanged(args);
            foreach (var sink in Sinks<IEditorViewSelectionChangeEventSink>()) sink.NotifySelectionChanged(changed, args);
        }

        protected virtual void OnViewSelectionChanged(EditorViewSelectionEventArgs e) { }

        /// <summary>Text is cut, copied or dragged: the data store holds it under "Text".</summary>
        protected virtual void OnCutCopyDrag(CutCopyDragEventArgs e) { }

        /// <summary>Text is pasted or dropped: e.Text is what goes in.</summary>
        protected virtual void OnPasteDragDrop(PasteDragDropEventArgs e) { }

        public DataStore CopySelection(CutCopyDragAction action)
        {
            var store = new DataStore();
            int start = Math.Min(view.StartSnapshotOffset, view.EndSnapshotOffset);
            store.SetData("Text", document.CurrentSnapshot.GetSubstring(start, view.Length), false);
            OnCutCopyDrag(new CutCopyDragEventArgs(action, store));
            return store;
        }

        public void Paste(PasteDragDropAction action, DataStore store)
        {
            var e = new PasteDragDropEventArgs(action, store, store.GetData("Text") as string);
            OnPasteDragDrop(e);
            if (string.IsNullOrEmpty(e.Text)) return;
            var change = document.CreateTextChange(null);
            int start = Math.Min(view.StartSnapshotOffset, view.EndSnapshotOffset);
            change.ReplaceText(new TextRange(start, start + view.Length), e.Text);
            change.Apply();
        }
    }
}

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting
{
    public enum HighlightingStyleLineStyle { Default, Solid, Dot, Dash, Wave }

    public interface IHighlightingStyle
    {
        Brush Foreground { get; }
        Brush Background { get; }
        bool? Bold { get; }
        bool? Italic { get; }
    }

    public interface IHighlightingStyleRegistry
    {
        IClassificationType GetClassificationType(string key);
        IHighlightingStyle this[IClassificationType type] { get; }
        void Register(IClassificationType type, IHighlightingStyle style);
    }

    /// <summary>The registry of classification types and their styles shared by all editors.</summary>
    public static class AmbientHighlightingStyleRegistry
    {
        private sealed class Registry : IHighlightingStyleRegistry
        {
            private readonly Dictionary<string, KeyValuePair<IClassificationType, IHighlightingStyle>> entries =
                new Dictionary<string, KeyValuePair<IClassificationType, IHighlightingStyle>>();

            public IClassificationType GetClassificationType(string key)
            {
                lock (entries)
                {
                    KeyValuePair<IClassificationType, IHighlightingStyle> entry;
                    return entries.TryGetValue(key, out entry) ? entry.Key : null;
                }
            }

            public IHighlightingStyle this[IClassificationType type]
            {
                get
                {
                    lock (entries)
                    {
                        KeyValuePair<IClassificationType, IHighlightingStyle> entry;
                        return type != null && entries.TryGetValue(type.Key, out entry) ? entry.Value : null;
                    }
                }
            }

            public void Register(IClassificationType type, IHighlightingStyle style)
            {
                lock (entries) entries[type.Key] = new KeyValuePair<IClassificationType, IHighlightingStyle>(type, style);
            }
        }

        public static IHighlightingStyleRegistry Instance { get; } = new Registry();
    }
}

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting.Implementation
{
    public class HighlightingStyle : IHighlightingStyle
    {
        public HighlightingStyle() { }
        public HighlightingStyle(Brush foreground, Brush background) { Foreground = foreground; Background = background; }
        public HighlightingStyle(Brush foreground, Brush background, bool? bold, bool? italic, HighlightingStyleLineStyle underline)
        { Foreground = foreground; Background = background; Bold = bold; Italic = italic; UnderlineStyle = underline; }
        public Brush Foreground { get; private set; }
        public Brush Background { get; private set; }
        public bool? Bold { get; private set; }
        public bool? Italic { get; private set; }
        public HighlightingStyleLineStyle UnderlineStyle { get; private set; }
    }
}

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt
{
    public static class IntelliPromptSessionTypes
    {
        public static readonly object QuickInfo = "QuickInfo";
        public static readonly object ParameterInfo = "ParameterInfo";
    }

    public interface IIntelliPromptSession
    {
        IEditorView View { get; }
        bool IsOpen { get; }
        object SessionType { get; }
        void Open(IEditorView view, TextRange range);
        void Close(bool cancelled);
    }

    public interface IContentProvider { object GetContent(); }

    public interface IParameterizedContentProvider : IContentProvider { }

    public interface ISignatureItem
    {
        IContentProvider ContentProvider { get; }
        object Tag { get; }
    }

    public interface IParameterInfoSession : IIntelliPromptSession
    {
        IList<ISignatureItem> Items { get; }
        ISignatureItem Selection { get; set; }
        void Refresh();
    }

    /// <summary>The sessions open in an editor, by session type.</summary>
    public class IntelliPromptManager
    {
        public IntelliPromptSessionCollection Sessions { get; } = new IntelliPromptSessionCollection();
    }

    public class IntelliPromptSessionCollection
    {
        private readonly Dictionary<object, IIntelliPromptSession> sessions = new Dictionary<object, IIntelliPromptSession>();
        public IIntelliPromptSession this[object sessionType]
        {
            get { IIntelliPromptSession s; return sessions.TryGetValue(sessionType, out s) ? s : null; }
        }
        internal void Set(object type, IIntelliPromptSession session)
        {
            if (session == null) sessions.Remove(type); else sessions[type] = session;
        }
    }
}

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt.Implementation
{
    public abstract class IntelliPromptSessionBase : IIntelliPromptSession
    {
        public IEditorView View { get; private set; }
        public bool IsOpen { get; private set; }
        public TextRange SnapshotRange { get; private set; }
        public abstract object SessionType { get; }

        public void Open(IEditorView view, TextRange range)
        {
            View = view;
            SnapshotRange = range;
            IsOpen = true;
            if (view != null && view.SyntaxEditor != null) view.SyntaxEditor.IntelliPrompt.Sessions.Set(SessionType, this);
        }

        public void Close(bool cancelled)
        {
            IsOpen = false;
            if (View != null && View.SyntaxEditor != null && View.SyntaxEditor.IntelliPrompt.Sessions[SessionType] == this)
                View.SyntaxEditor.IntelliPrompt.Sessions.Set(SessionType, null);
        }
    }

    public class QuickInfoSession : IntelliPromptSessionBase
    {
        public object Context { get; set; }
        public object Content { get; set; }
        public override object SessionType { get { return IntelliPromptSessionTypes.QuickInfo; } }
    }

    public class SignatureItem : ISignatureItem
    {
        public SignatureItem(IContentProvider contentProvider, object tag) { ContentProvider = contentProvider; Tag = tag; }
        public IContentProvider ContentProvider { get; private set; }
        public object Tag { get; private set; }
    }

    public class ParameterInfoSession : IntelliPromptSessionBase, IParameterInfoSession
    {
        public IList<ISignatureItem> Items { get; } = new List<ISignatureItem>();
        public ISignatureItem Selection { get; set; }
        public override object SessionType { get { return IntelliPromptSessionTypes.ParameterInfo; } }

        /// <summary>The content shown now: that of the selected item, else the first.</summary>
        public object Content { get; private set; }

        public void Refresh()
        {
            var item = Selection ?? Items.FirstOrDefault();
            Content = item != null && item.ContentProvider != null ? item.ContentProvider.GetContent() : null;
        }
    }

    /// <summary>Offers quick info for an offset: the provider makes a context, then opens a session on it.</summary>
    public abstract class QuickInfoProviderBase
    {
        protected QuickInfoProviderBase(string key, params Ordering[] orderings) { Key = key; Orderings = orderings; }
        public string Key { get; private set; }
        public IEnumerable<Ordering> Orderings { get; private set; }
        protected abstract IEnumerable<Type> ContextTypes { get; }
        public abstract object GetContext(IEditorView view, int offset);
        protected abstract bool RequestSession(IEditorView view, object context);

        /// <summary>Asks for a tip at an offset, as the mouse resting there would.</summary>
        public bool RequestSession(IEditorView view, int offset)
        {
            var context = GetContext(view, offset);
            return context != null && ContextTypes.Contains(context.GetType()) && RequestSession(view, context);
        }
    }

    /// <summary>Quick info for the squiggles of parse errors: their descriptions.</summary>
    public class SquiggleTagQuickInfoProvider : QuickInfoProviderBase
    {
        public SquiggleTagQuickInfoProvider() : base("SquiggleTag") { }
        protected override IEnumerable<Type> ContextTypes { get { return new[] { typeof(string) }; } }

        public override object GetContext(IEditorView view, int offset)
        {
            var data = view.SyntaxEditor.Document.ParseData as ActiproSoftware.Text.Parsing.LLParser.ILLParseData;
            if (data == null) return null;
            var error = data.Errors.FirstOrDefault(e => e.TextRange.StartOffset <= offset && offset <= e.TextRange.EndOffset);
            return error != null ? error.Description : null;
        }

        protected override bool RequestSession(IEditorView view, object context)
        {
            var session = new QuickInfoSession { Context = context, Content = context };
            session.Open(view, new TextRange(view.Selection.EndSnapshotOffset.Offset));
            return true;
        }
    }

    public abstract class ParameterInfoProviderBase
    {
        protected ParameterInfoProviderBase(string key) { Key = key; }
        public string Key { get; private set; }
        public abstract bool RequestSession(IEditorView view);
    }

    /// <summary>Makes a text block from simple HTML markup: b, i, u, br and span with a color style.</summary>
    public class HtmlContentProvider : IContentProvider
    {
        private readonly string html;

        public HtmlContentProvider(string html) { this.html = html ?? string.Empty; }

        public static string Escape(string text)
        {
            return text == null ? null : text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        private static string Unescape(string text) { return text.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&amp;", "&"); }

        public object GetContent()
        {
            var block = new TextBlock();
            var stack = new Stack<Span>();
            stack.Push(new Span());
            foreach (Match m in Regex.Matches(html, @"<(/?)(\w+)([^>]*)>|([^<]+)"))
            {
                if (m.Groups[4].Success) { stack.Peek().Inlines.Add(new Run(Unescape(m.Groups[4].Value))); continue; }
                string tag = m.Groups[2].Value.ToLowerInvariant();
                if (tag == "br") { stack.Peek().Inlines.Add(new LineBreak()); continue; }
                if (m.Groups[1].Value == "/") { if (stack.Count > 1) { var done = stack.Pop(); stack.Peek().Inlines.Add(done); } continue; }
                Span span = tag == "b" ? new Bold() : tag == "i" ? new Italic() : tag == "u" ? new Underline() : new Span();
                var color = Regex.Match(m.Groups[3].Value, @"color:\s*([#\w]+)");
                if (color.Success)
                {
                    try { span.Foreground = (Brush)new BrushConverter().ConvertFromString(color.Groups[1].Value); }
                    catch (FormatException) { }
                }
                stack.Push(span);
            }
            while (stack.Count > 1) { var done = stack.Pop(); stack.Peek().Inlines.Add(done); }
            block.Inlines.Add(stack.Pop());
            return block;
        }
    }
}

namespace ActiproSoftware.Text.Analysis.Implementation
{
    using ActiproSoftware.Windows.Controls.SyntaxEditor;

    /// <summary>Corrects the text of tokens as they are typed: each token of a changed range whose corrected
    /// text differs is replaced by it in one "Auto-correct" change.</summary>
    public abstract class AutoCaseCorrector : IEditorDocumentTextChangeEventSink
    {
        private sealed class AutoCorrectType : ITextChangeType
        {
            public string Key { get { return "AutoCorrect"; } }
            public string Description { get { return "Auto-correct"; } }
        }

        private ITextDocument document;

        void IEditorDocumentTextChangeEventSink.NotifyDocumentTextChanging(SyntaxEditor editor, EditorSnapshotChangingEventArgs e)
        {
            OnDocumentTextChanging(editor, e);
        }

        void IEditorDocumentTextChangeEventSink.NotifyDocumentTextChanged(SyntaxEditor editor, EditorSnapshotChangedEventArgs e)
        {
            document = editor.Document;
            OnDocumentTextChanged(editor, e);
        }

        protected virtual void OnDocumentTextChanging(SyntaxEditor editor, EditorSnapshotChangingEventArgs e) { }

        protected virtual void OnDocumentTextChanged(SyntaxEditor editor, EditorSnapshotChangedEventArgs e) { }

        protected abstract string GetCaseCorrectText(ITextSnapshot snapshot, IToken token);

        protected void AutoCorrect(TextSnapshotRange range)
        {
            var snapshot = range.Snapshot;
            var target = document ?? snapshot.Document;
            var change = target.CreateTextChange(new AutoCorrectType());
            bool any = false;
            var reader = snapshot.GetReader(range.StartOffset);
            IToken token;
            while ((token = reader.ReadToken()) != null && token.Length > 0 && token.StartOffset <= range.EndOffset)
            {
                var text = GetCaseCorrectText(snapshot, token);
                if (text == null || text == snapshot.GetSubstring(token.TextRange)) continue;
                change.ReplaceText(token.TextRange, text);
                any = true;
            }
            if (any) change.Apply();
        }
    }
}
