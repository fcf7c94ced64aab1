// Stand-in for the text model of the syntax-editor control library (ActiproSoftware.Text): positions,
// ranges, snapshots of a document's text, character and token readers over a snapshot, text changes
// with undo, and a syntax language as a bag of services. Written from what the ladder text editor
// calls; the lexing and parsing are done by the language's own lexer and parser.
using System;
using System.Collections.Generic;
using System.Linq;
using ActiproSoftware.Text.Lexing;
using ActiproSoftware.Text.Parsing;
using ActiproSoftware.Text.Utility;

namespace ActiproSoftware.Text
{
    public struct TextPosition : IEquatable<TextPosition>
    {
        public TextPosition(int line, int character) : this() { Line = line; Character = character; }
        public int Line { get; private set; }
        public int Character { get; private set; }
        public bool Equals(TextPosition other) { return Line == other.Line && Character == other.Character; }
        public override bool Equals(object obj) { return obj is TextPosition && Equals((TextPosition)obj); }
        public override int GetHashCode() { return Line * 397 ^ Character; }
        public static bool operator ==(TextPosition a, TextPosition b) { return a.Equals(b); }
        public static bool operator !=(TextPosition a, TextPosition b) { return !a.Equals(b); }
        public override string ToString() { return "(" + Line + "," + Character + ")"; }
    }

    public struct TextPositionRange
    {
        public TextPositionRange(TextPosition start, TextPosition end) : this() { StartPosition = start; EndPosition = end; }
        public TextPosition StartPosition { get; private set; }
        public TextPosition EndPosition { get; private set; }
    }

    public struct TextRange : IEquatable<TextRange>
    {
        public TextRange(int offset) : this(offset, offset) { }
        public TextRange(int startOffset, int endOffset) : this() { StartOffset = startOffset; EndOffset = endOffset; }
        public int StartOffset { get; private set; }
        public int EndOffset { get; private set; }
        public int Length { get { return EndOffset - StartOffset; } }
        public bool Equals(TextRange other) { return StartOffset == other.StartOffset && EndOffset == other.EndOffset; }
        public override bool Equals(object obj) { return obj is TextRange && Equals((TextRange)obj); }
        public override int GetHashCode() { return StartOffset * 397 ^ EndOffset; }
        public static bool operator ==(TextRange a, TextRange b) { return a.Equals(b); }
        public static bool operator !=(TextRange a, TextRange b) { return !a.Equals(b); }
    }

    /// <summary>An offset within one snapshot; it reads as its plain offset.</summary>
    public struct TextSnapshotOffset
    {
        public TextSnapshotOffset(ITextSnapshot snapshot, int offset) : this() { Snapshot = snapshot; Offset = offset; }
        public ITextSnapshot Snapshot { get; private set; }
        public int Offset { get; private set; }
        public TextPosition Position { get { return Snapshot.OffsetToPosition(Offset); } }
        public static implicit operator int(TextSnapshotOffset offset) { return offset.Offset; }
    }

    public struct TextSnapshotRange
    {
        public TextSnapshotRange(TextSnapshotOffset offset) : this(offset.Snapshot, offset.Offset, offset.Offset) { }
        public TextSnapshotRange(ITextSnapshot snapshot, TextRange range) : this(snapshot, range.StartOffset, range.EndOffset) { }
        public TextSnapshotRange(ITextSnapshot snapshot, int startOffset, int endOffset) : this()
        {
            Snapshot = snapshot;
            TextRange = new TextRange(Math.Max(0, startOffset), Math.Min(snapshot.Length, endOffset));
        }
        public ITextSnapshot Snapshot { get; private set; }
        public TextRange TextRange { get; private set; }
        public int StartOffset { get { return TextRange.StartOffset; } }
        public int EndOffset { get { return TextRange.EndOffset; } }
        public string Text { get { return Snapshot.GetSubstring(TextRange); } }
        public TextPosition StartPosition { get { return Snapshot.OffsetToPosition(StartOffset); } }
        public TextPosition EndPosition { get { return Snapshot.OffsetToPosition(EndOffset); } }
        public ITextSnapshotLine StartLine { get { return Snapshot.Lines[StartPosition.Line]; } }
        public ITextSnapshotLine EndLine { get { return Snapshot.Lines[EndPosition.Line]; } }
        public ITextVersionRange ToVersionRange(TextRangeTrackingModes modes) { return new TextVersionRange(Snapshot, TextRange, modes); }
    }

    [Flags]
    public enum TextRangeTrackingModes { Default = 0, LeftEdgeGreedy = 1, RightEdgeGreedy = 2, ExpandFirstLine = 4, ExpandLastLine = 8 }

    /// <summary>A range of one text version; later versions map it by the changes made since.</summary>
    public interface ITextVersionRange
    {
        TextRange TextRange { get; }
        TextRange Translate(ITextSnapshot snapshot);
    }

    internal sealed class TextVersionRange : ITextVersionRange
    {
        private readonly ITextSnapshot origin;
        private readonly TextRangeTrackingModes modes;
        public TextVersionRange(ITextSnapshot snapshot, TextRange range, TextRangeTrackingModes modes) { origin = snapshot; TextRange = range; this.modes = modes; }
        public TextRange TextRange { get; private set; }
        public TextRange Translate(ITextSnapshot snapshot)
        {
            var doc = origin.Document as Implementation.TextDocument;
            if (doc == null || snapshot.Version.Number <= origin.Version.Number) return TextRange;
            int start = TextRange.StartOffset, end = TextRange.EndOffset;
            foreach (var op in doc.OperationsBetween(origin.Version.Number, snapshot.Version.Number))
            {
                start = op.Shift(start, (modes & TextRangeTrackingModes.LeftEdgeGreedy) != 0);
                end = op.Shift(end, (modes & TextRangeTrackingModes.RightEdgeGreedy) == 0);
            }
            return new TextRange(start, Math.Max(start, end));
        }
    }

    public interface ITextVersion { int Number { get; } }

    public interface ITextSnapshotLine
    {
        int Index { get; }
        int StartOffset { get; }
        int EndOffset { get; }
        int EndOffsetIncludingLineTerminator { get; }
        string Text { get; }
    }

    public interface ITextSnapshotLineCollection : IReadOnlyList<ITextSnapshotLine> { }

    public interface ITextSnapshot
    {
        ITextDocument Document { get; }
        ITextVersion Version { get; }
        string Text { get; }
        int Length { get; }
        ITextSnapshotLineCollection Lines { get; }
        TextRange SnapshotRange { get; }
        string GetSubstring(int offset, int length);
        string GetSubstring(TextRange range);
        TextPosition OffsetToPosition(int offset);
        int PositionToOffset(TextPosition position);
        ITextSnapshotReader GetReader(int offset);
        ITextBufferReader GetMergedBufferReader();
    }

    /// <summary>Reads characters of a text forward and backward.</summary>
    public interface ITextBufferReader
    {
        int Offset { get; set; }
        int Length { get; }
        bool IsAtEnd { get; }
        bool IsAtStart { get; }
        char Read();
        char Peek();
        char ReadReverse();
        char PeekReverse();
        string GetSubstring(int offset, int length);
    }

    /// <summary>Reads the tokens of a snapshot as its language's lexer cuts them.</summary>
    public interface ITextSnapshotReader
    {
        ITextSnapshot Snapshot { get; }
        int Offset { get; set; }
        IToken Token { get; }
        bool IsAtSnapshotEnd { get; }
        IToken ReadToken();
        IToken ReadTokenReverse();
        IToken PeekToken();
        void GoToCurrentSnapshotLineStart();
    }

    public interface ITextChangeType
    {
        string Key { get; }
        string Description { get; }
    }

    public interface ITextChange
    {
        ITextChangeType Type { get; }
        bool IsUndo { get; }
        bool IsRedo { get; }
        TextPositionRange SelectionPositionRange { get; }
        bool InsertText(int offset, string text);
        bool DeleteText(int offset, int length);
        bool ReplaceText(TextRange range, string text);
        bool Apply();
    }

    public interface IUndoHistory
    {
        IList<ITextChange> UndoStack { get; }
        IList<ITextChange> RedoStack { get; }
        bool Undo();
        bool Redo();
        void Clear();
    }

    public interface ITextDocument
    {
        ITextSnapshot CurrentSnapshot { get; }
        string Text { get; }
        bool IsReadOnly { get; set; }
        bool IsModified { get; set; }
        IUndoHistory UndoHistory { get; }
        InstanceProperties Properties { get; }
        ITextChange CreateTextChange(ITextChangeType type);
        bool SetText(ITextChangeType type, string text);
        bool SetText(string text);
        bool InsertText(ITextChangeType type, int offset, string text);
        event EventHandler<TextSnapshotChangedEventArgs> TextChanged;
        event EventHandler<TextSnapshotChangingEventArgs> TextChanging;
    }

    public interface ICodeDocument : ITextDocument
    {
        ISyntaxLanguage Language { get; set; }
        IParseData ParseData { get; }
        void QueueParseRequest();
        event EventHandler ParseDataChanged;
    }

    /// <summary>The document of an editor.</summary>
    public interface IEditorDocument : ICodeDocument { }

    public class TextSnapshotChangingEventArgs : EventArgs
    {
        public TextSnapshotChangingEventArgs(ITextSnapshot oldSnapshot, ITextChange change) { OldSnapshot = oldSnapshot; TextChange = change; }
        public ITextSnapshot OldSnapshot { get; private set; }
        public ITextChange TextChange { get; private set; }
        public bool Cancel { get; set; }
    }

    public class TextSnapshotChangedEventArgs : EventArgs
    {
        public TextSnapshotChangedEventArgs(ITextSnapshot oldSnapshot, ITextSnapshot newSnapshot, ITextChange change, TextRange changed)
        { OldSnapshot = oldSnapshot; NewSnapshot = newSnapshot; TextChange = change; ChangedSnapshotRange = new TextSnapshotRange(newSnapshot, changed); }
        public ITextSnapshot OldSnapshot { get; private set; }
        public ITextSnapshot NewSnapshot { get; private set; }
        public ITextChange TextChange { get; private set; }
        public TextSnapshotRange ChangedSnapshotRange { get; private set; }
        public string TypedText { get; set; }
        public bool Handled { get; set; }
    }

    public interface IClassificationType
    {
        string Key { get; }
        string Description { get; }
    }

    /// <summary>A language: a name and the services (lexer, parser, taggers, IntelliPrompt providers) registered on it.</summary>
    public interface ISyntaxLanguage
    {
        string Key { get; }
        T GetService<T>() where T : class;
        object GetService(Type serviceType);
        void RegisterService<T>(T service) where T : class;
        IEnumerable<object> Services { get; }
    }

    public class SyntaxLanguage : ISyntaxLanguage
    {
        private readonly List<KeyValuePair<Type, object>> services = new List<KeyValuePair<Type, object>>();

        public SyntaxLanguage(string key) { Key = key; }

        public string Key { get; private set; }

        public IEnumerable<object> Services { get { return services.Select(s => s.Value); } }

        public void RegisterService<T>(T service) where T : class
        {
            services.RemoveAll(s => s.Key == typeof(T));
            services.Add(new KeyValuePair<Type, object>(typeof(T), service));
        }

        public object GetService(Type serviceType)
        {
            foreach (var s in services)
                if (s.Key == serviceType) return s.Value;
            foreach (var s in services)
                if (serviceType.IsInstanceOfType(s.Value)) return s.Value;
            return null;
        }

        public T GetService<T>() where T : class { return GetService(typeof(T)) as T; }

        /// <summary>Parses a text with the language's parser, apart from any document.</summary>
        public IParseData Parse(string text)
        {
            var parser = GetService<IParser>();
            if (parser == null) return null;
            var document = new Implementation.TextDocument();
            document.SetText(text);
            return parser.Parse(new Parsing.Implementation.ParseRequest(document.CurrentSnapshot, document));
        }
    }
}

namespace ActiproSoftware.Text.Implementation
{
    public class ClassificationType : IClassificationType
    {
        public ClassificationType(string key, string description) { Key = key; Description = description; }
        public string Key { get; private set; }
        public string Description { get; private set; }
    }

    /// <summary>One edit of a text: delete a length at an offset and put text in its place.</summary>
    internal sealed class TextOperation
    {
        public int Offset, DeletedLength;
        public string DeletedText, InsertedText;
        public int Shift(int offset, bool stayBeforeInsert)
        {
            if (offset < Offset || (offset == Offset && stayBeforeInsert)) return offset;
            if (offset < Offset + DeletedLength) return Offset + InsertedText.Length;
            return offset - DeletedLength + InsertedText.Length;
        }
    }

    internal sealed class TextVersion : ITextVersion
    {
        public TextVersion(int number) { Number = number; }
        public int Number { get; private set; }
    }

    internal sealed class TextSnapshotLine : ITextSnapshotLine
    {
        public TextSnapshotLine(string text, int index, int start, int end, int endWithTerminator)
        { Index = index; StartOffset = start; EndOffset = end; EndOffsetIncludingLineTerminator = endWithTerminator; Text = text.Substring(start, end - start); }
        public int Index { get; private set; }
        public int StartOffset { get; private set; }
        public int EndOffset { get; private set; }
        public int EndOffsetIncludingLineTerminator { get; private set; }
        public string Text { get; private set; }
    }

    internal sealed class TextSnapshotLineCollection : List<ITextSnapshotLine>, ITextSnapshotLineCollection { }

    public class TextSnapshot : ITextSnapshot
    {
        private TextSnapshotLineCollection lines;

        public TextSnapshot(ITextDocument document, int version, string text)
        {
            Document = document;
            Version = new TextVersion(version);
            Text = text ?? string.Empty;
        }

        public ITextDocument Document { get; private set; }
        public ITextVersion Version { get; private set; }
        public string Text { get; private set; }
        public int Length { get { return Text.Length; } }
        public TextRange SnapshotRange { get { return new TextRange(0, Length); } }

        public ITextSnapshotLineCollection Lines
        {
            get
            {
                if (lines == null)
                {
                    lines = new TextSnapshotLineCollection();
                    int start = 0;
                    for (int i = 0; i <= Text.Length; i++)
                    {
                        if (i == Text.Length)
                        {
                            lines.Add(new TextSnapshotLine(Text, lines.Count, start, i, i));
                            break;
                        }
                        if (Text[i] == '\n' || Text[i] == '\r')
                        {
                            int end = i;
                            if (Text[i] == '\r' && i + 1 < Text.Length && Text[i + 1] == '\n') i++;
                            lines.Add(new TextSnapshotLine(Text, lines.Count, start, end, i + 1));
                            start = i + 1;
                        }
                    }
                }
                return lines;
            }
        }

        public string GetSubstring(int offset, int length)
        {
            offset = Math.Max(0, Math.Min(offset, Length));
            return Text.Substring(offset, Math.Max(0, Math.Min(length, Length - offset)));
        }

        public string GetSubstring(TextRange range) { return GetSubstring(range.StartOffset, range.Length); }

        public TextPosition OffsetToPosition(int offset)
        {
            offset = Math.Max(0, Math.Min(offset, Length));
            foreach (var line in Lines)
                if (offset < line.EndOffsetIncludingLineTerminator || line.Index == Lines.Count - 1)
                    return new TextPosition(line.Index, Math.Min(offset, line.EndOffset) - line.StartOffset);
            return new TextPosition(0, 0);
        }

        public int PositionToOffset(TextPosition position)
        {
            var line = Lines[Math.Max(0, Math.Min(position.Line, Lines.Count - 1))];
            return Math.Min(line.StartOffset + position.Character, line.EndOffset);
        }

        public ITextBufferReader GetMergedBufferReader() { return new StringBufferReader(Text); }

        public ITextSnapshotReader GetReader(int offset) { return new TextSnapshotReader(this, offset); }
    }

    /// <summary>Reads the characters of a string.</summary>
    public class StringBufferReader : ITextBufferReader
    {
        private readonly string text;
        private int offset;
        public StringBufferReader(string text) { this.text = text ?? string.Empty; }
        public int Offset { get { return offset; } set { offset = Math.Max(0, Math.Min(value, text.Length)); } }
        public int Length { get { return text.Length; } }
        public bool IsAtEnd { get { return offset >= text.Length; } }
        public bool IsAtStart { get { return offset <= 0; } }
        public char Read() { return IsAtEnd ? '\0' : text[offset++]; }
        public char Peek() { return IsAtEnd ? '\0' : text[offset]; }
        public char ReadReverse() { return IsAtStart ? '\0' : text[--offset]; }
        public char PeekReverse() { return IsAtStart ? '\0' : text[offset - 1]; }
        public string GetSubstring(int start, int length)
        {
            start = Math.Max(0, Math.Min(start, text.Length));
            return text.Substring(start, Math.Max(0, Math.Min(length, text.Length - start)));
        }
    }

    /// <summary>Token reader over a snapshot: the language's lexer cuts the whole text once, and the reader moves over its tokens.</summary>
    internal sealed class TextSnapshotReader : ITextSnapshotReader
    {
        private readonly List<IToken> tokens;
        private int index;

        public TextSnapshotReader(TextSnapshot snapshot, int offset)
        {
            Snapshot = snapshot;
            var doc = snapshot.Document as ICodeDocument;
            var lexer = doc != null && doc.Language != null ? doc.Language.GetService<IMergableLexer>() : null;
            tokens = lexer != null ? Lexing.Implementation.LexerRunner.Tokenize(lexer, snapshot.Text, snapshot) : new List<IToken>();
            Offset = offset;
        }

        public ITextSnapshot Snapshot { get; private set; }

        /// <summary>The offset of the reader; setting it moves to the token that holds it.</summary>
        public int Offset
        {
            get { return index < tokens.Count ? tokens[index].StartOffset : Snapshot.Length; }
            set
            {
                index = tokens.FindIndex(t => value < t.EndOffset);
                if (index < 0) index = tokens.Count;
            }
        }

        /// <summary>The token at the reader's position.</summary>
        public IToken Token { get { return index >= 0 && index < tokens.Count ? tokens[index] : null; } }

        public bool IsAtSnapshotEnd { get { return index >= tokens.Count || tokens[index].StartOffset >= Snapshot.Length; } }

        public IToken ReadToken()
        {
            if (index >= tokens.Count) return null;
            var token = tokens[index++];
            return token;
        }

        public IToken PeekToken() { return index < tokens.Count ? tokens[index] : null; }

        public IToken ReadTokenReverse()
        {
            if (index <= 0) { index = 0; return null; }
            index--;
            return tokens[index];
        }

        public void GoToCurrentSnapshotLineStart()
        {
            var line = Snapshot.Lines[Snapshot.OffsetToPosition(Offset).Line];
            Offset = line.StartOffset;
        }
    }

    internal sealed class TextChange : ITextChange
    {
        private readonly TextDocument document;
        internal readonly List<TextOperation> Operations = new List<TextOperation>();

        public TextChange(TextDocument document, ITextChangeType type) { this.document = document; Type = type; }

        public ITextChangeType Type { get; private set; }
        public bool IsUndo { get; internal set; }
        public bool IsRedo { get; internal set; }
        public TextPositionRange SelectionPositionRange { get; internal set; }
        internal TextRange ChangedRange;

        public bool InsertText(int offset, string text) { return ReplaceText(new TextRange(offset, offset), text); }
        public bool DeleteText(int offset, int length) { return ReplaceText(new TextRange(offset, offset + length), string.Empty); }

        public bool ReplaceText(TextRange range, string text)
        {
            Operations.Add(new TextOperation { Offset = range.StartOffset, DeletedLength = range.Length, InsertedText = text ?? string.Empty });
            return true;
        }

        public bool Apply() { return document.Apply(this); }
    }

    internal sealed class UndoHistory : IUndoHistory
    {
        private readonly TextDocument document;
        public UndoHistory(TextDocument document) { this.document = document; }
        public IList<ITextChange> UndoStack { get; } = new List<ITextChange>();
        public IList<ITextChange> RedoStack { get; } = new List<ITextChange>();
        public void Clear() { UndoStack.Clear(); RedoStack.Clear(); }
        public bool Undo() { return document.Revert(UndoStack, RedoStack, true); }
        public bool Redo() { return document.Revert(RedoStack, UndoStack, false); }
    }

    /// <summary>A text document: each change makes a new snapshot with the next version number.</summary>
    public class TextDocument : ITextDocument
    {
        private readonly List<List<TextOperation>> history = new List<List<TextOperation>>();
        private readonly UndoHistory undoHistory;

        public TextDocument()
        {
            undoHistory = new UndoHistory(this);
            CurrentSnapshot = new TextSnapshot(this, 0, string.Empty);
        }

        public ITextSnapshot CurrentSnapshot { get; private set; }
        public string Text { get { return CurrentSnapshot.Text; } set { SetText(value); } }
        public bool IsReadOnly { get; set; }
        public bool IsModified { get; set; }
        public IUndoHistory UndoHistory { get { return undoHistory; } }
        public InstanceProperties Properties { get; } = new InstanceProperties();

        public event EventHandler<TextSnapshotChangedEventArgs> TextChanged;
        public event EventHandler<TextSnapshotChangingEventArgs> TextChanging;

        public ITextChange CreateTextChange(ITextChangeType type) { return new TextChange(this, type); }

        public bool SetText(string text) { return SetText(null, text); }

        public bool InsertText(ITextChangeType type, int offset, string text)
        {
            var change = new TextChange(this, type);
            change.InsertText(offset, text);
            return change.Apply();
        }

        public bool SetText(ITextChangeType type, string text)
        {
            var change = new TextChange(this, type);
            change.ReplaceText(CurrentSnapshot.SnapshotRange, text);
            return change.Apply();
        }

        internal IEnumerable<TextOperation> OperationsBetween(int fromVersion, int toVersion)
        {
            for (int v = fromVersion; v < toVersion && v < history.Count; v++)
                foreach (var op in history[v]) yield return op;
        }

        internal bool Apply(TextChange change)
        {
            if (IsReadOnly || change.Operations.Count == 0) return false;
            var changing = new TextSnapshotChangingEventArgs(CurrentSnapshot, change);
            OnTextChanging(changing);
            if (changing.Cancel) return false;
            // Operations are applied from the highest offset down, so each offset refers to the text as it was.
            var text = CurrentSnapshot.Text;
            var ordered = change.Operations.OrderByDescending(o => o.Offset).ToList();
            int low = int.MaxValue, high = 0;
            foreach (var op in ordered)
            {
                int start = Math.Max(0, Math.Min(op.Offset, text.Length));
                int length = Math.Max(0, Math.Min(op.DeletedLength, text.Length - start));
                op.Offset = start;
                op.DeletedLength = length;
                op.DeletedText = text.Substring(start, length);
                text = text.Substring(0, start) + op.InsertedText + text.Substring(start + length);
                low = Math.Min(low, start);
                high = Math.Max(high, start + op.InsertedText.Length);
            }
            // Shifts are recorded in the order they apply, highest offset first.
            history.Add(ordered);
            var old = CurrentSnapshot;
            CurrentSnapshot = new TextSnapshot(this, old.Version.Number + 1, text);
            change.ChangedRange = new TextRange(low, Math.Max(low, high));
            change.SelectionPositionRange = new TextPositionRange(CurrentSnapshot.OffsetToPosition(low), CurrentSnapshot.OffsetToPosition(Math.Max(low, high)));
            if (!change.IsUndo && !change.IsRedo)
            {
                undoHistory.UndoStack.Add(change);
                undoHistory.RedoStack.Clear();
            }
            IsModified = true;
            OnTextChanged(new TextSnapshotChangedEventArgs(old, CurrentSnapshot, change, change.ChangedRange));
            return true;
        }

        internal bool Revert(IList<ITextChange> from, IList<ITextChange> to, bool undo)
        {
            if (from.Count == 0) return false;
            var last = (TextChange)from[from.Count - 1];
            from.RemoveAt(from.Count - 1);
            var reverse = new TextChange(this, last.Type) { IsUndo = undo, IsRedo = !undo };
            // Undoing the operations in reverse order of application restores the text.
            foreach (var op in Enumerable.Reverse(last.Operations))
                reverse.ReplaceText(new TextRange(op.Offset, op.Offset + op.InsertedText.Length), op.DeletedText);
            bool done = Apply(reverse);
            if (done) to.Add(reverse);
            return done;
        }

        protected virtual void OnTextChanging(TextSnapshotChangingEventArgs e) { if (TextChanging != null) TextChanging(this, e); }
        protected virtual void OnTextChanged(TextSnapshotChangedEventArgs e) { if (TextChanged != null) TextChanged(this, e); }
    }

    /// <summary>A document whose language lexes and parses it; a parse runs after each change, in the caller's thread
    /// unless a parse request dispatcher is set.</summary>
    public class CodeDocument : TextDocument, ICodeDocument
    {
        private ISyntaxLanguage language;

        public ISyntaxLanguage Language
        {
            get { return language; }
            set { language = value; QueueParseRequest(); }
        }

        public IParseData ParseData { get; private set; }

        public event EventHandler ParseDataChanged;

        public void QueueParseRequest()
        {
            var parser = language != null ? language.GetService<IParser>() : null;
            if (parser == null) return;
            var snapshot = CurrentSnapshot;
            var request = new ActiproSoftware.Text.Parsing.Implementation.ParseRequest(snapshot, this);
            var dispatcher = AmbientParseRequestDispatcherProvider.Dispatcher;
            if (dispatcher != null)
                dispatcher.QueueRequest(request, () => SetParseData(parser.Parse(request)));
            else
                SetParseData(parser.Parse(request));
        }

        private void SetParseData(IParseData data)
        {
            ParseData = data;
            OnParseDataChanged(EventArgs.Empty);
        }

        protected virtual void OnParseDataChanged(EventArgs e) { if (ParseDataChanged != null) ParseDataChanged(this, e); }

        protected override void OnTextChanged(TextSnapshotChangedEventArgs e)
        {
            base.OnTextChanged(e);
            QueueParseRequest();
        }
    }

    /// <summary>The document of an editor: a code document whose language lexes and parses it.</summary>
    public class EditorDocument : CodeDocument, IEditorDocument { }
}
