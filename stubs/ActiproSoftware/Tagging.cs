// Stand-in for the tagging and utility parts of the syntax-editor control library
// (ActiproSoftware.Text.Tagging, ActiproSoftware.Text.Utility): taggers that classify tokens or hold
// tagged ranges of a document, a document's property bag, and the string resources of the library.
using System;
using System.Collections.Generic;
using System.Linq;
using ActiproSoftware.Text.Lexing;
using ActiproSoftware.Text.Parsing;
using ActiproSoftware.Text.Parsing.LLParser;
using ActiproSoftware.Text.Utility;

namespace ActiproSoftware.Text.Tagging
{
    public interface ITag { }

    public interface IClassificationTag : ITag { IClassificationType ClassificationType { get; } }

    public interface ITokenTag : IClassificationTag { IToken Token { get; } }

    public interface ISquiggleTag : ITag { string Description { get; } }

    public interface ITagRange<out T> where T : ITag
    {
        TextSnapshotRange SnapshotRange { get; }
        T Tag { get; }
    }

    public interface ITagger<out T> where T : ITag
    {
        IEnumerable<ITagRange<T>> GetTags(TextSnapshotRange range);
    }

    public interface ICodeDocumentTaggerProvider
    {
        ITagger<T> GetTagger<T>(ICodeDocument document) where T : ITag;
    }
}

namespace ActiproSoftware.Text.Tagging.Implementation
{
    public class ClassificationTag : IClassificationTag
    {
        public ClassificationTag(IClassificationType classificationType) { ClassificationType = classificationType; }
        public IClassificationType ClassificationType { get; private set; }
    }

    internal sealed class TokenTag : ITokenTag
    {
        public TokenTag(IToken token, IClassificationType type) { Token = token; ClassificationType = type; }
        public IToken Token { get; private set; }
        public IClassificationType ClassificationType { get; private set; }
    }

    public class SquiggleTag : ISquiggleTag
    {
        public SquiggleTag(string description) { Description = description; }
        public string Description { get; private set; }
    }

    public class TagSnapshotRange<T> : ITagRange<T> where T : ITag
    {
        public TagSnapshotRange(TextSnapshotRange range, T tag) { SnapshotRange = range; Tag = tag; }
        public TextSnapshotRange SnapshotRange { get; private set; }
        public T Tag { get; private set; }
    }

    /// <summary>A tag on a range of one text version; the range follows later edits.</summary>
    public class TagVersionRange<T> where T : ITag
    {
        public TagVersionRange(ITextVersionRange versionRange, T tag) { VersionRange = versionRange; Tag = tag; }
        public ITextVersionRange VersionRange { get; private set; }
        public T Tag { get; private set; }
    }

    /// <summary>Classifies each token of the document with the language's lexer.</summary>
    public abstract class TokenTagger : ITagger<ITokenTag>
    {
        protected TokenTagger(ICodeDocument document) { Document = document; }

        public ICodeDocument Document { get; private set; }

        public abstract IClassificationType ClassifyToken(IToken token);

        public IEnumerable<ITagRange<ITokenTag>> GetTags(TextSnapshotRange range)
        {
            var reader = range.Snapshot.GetReader(range.StartOffset);
            IToken token;
            while ((token = reader.ReadToken()) != null && token.StartOffset < Math.Max(range.EndOffset, range.StartOffset + 1))
            {
                if (token.Length == 0) break;
                var type = ClassifyToken(token);
                if (type != null)
                    yield return new TagSnapshotRange<ITokenTag>(new TextSnapshotRange(range.Snapshot, token.TextRange), new TokenTag(token, type));
            }
        }
    }

    /// <summary>Holds tags that others add to ranges of a document.</summary>
    public class CollectionTagger<T> : ITagger<T> where T : ITag
    {
        private readonly List<TagVersionRange<T>> tags = new List<TagVersionRange<T>>();

        public CollectionTagger(string key, IEnumerable<object> orderings, ICodeDocument document, bool isForLanguage)
        {
            Key = key;
            Document = document;
        }

        public string Key { get; private set; }
        public ICodeDocument Document { get; private set; }
        public int Count { get { return tags.Count; } }

        public void Add(TagVersionRange<T> tag) { tags.Add(tag); }
        public void Clear() { tags.Clear(); }

        public IEnumerable<ITagRange<T>> GetTags(TextSnapshotRange range)
        {
            foreach (var tag in tags.ToList())
            {
                var current = tag.VersionRange.Translate(range.Snapshot);
                if (current.EndOffset >= range.StartOffset && current.StartOffset <= range.EndOffset)
                    yield return new TagSnapshotRange<T>(new TextSnapshotRange(range.Snapshot, current), tag.Tag);
            }
        }
    }

    /// <summary>Marks the parse errors of a document.</summary>
    public class ParseErrorTagger : ITagger<ISquiggleTag>
    {
        public ParseErrorTagger(ICodeDocument document) { Document = document; }
        public ICodeDocument Document { get; private set; }

        public IEnumerable<ITagRange<ISquiggleTag>> GetTags(TextSnapshotRange range)
        {
            var data = Document.ParseData as ILLParseData;
            if (data == null) yield break;
            foreach (var error in data.Errors)
                if (error.TextRange.EndOffset >= range.StartOffset && error.TextRange.StartOffset <= range.EndOffset)
                    yield return new TagSnapshotRange<ISquiggleTag>(new TextSnapshotRange(data.Snapshot, error.TextRange), new SquiggleTag(error.Description));
        }
    }

    public abstract class TaggerProviderBase<TTagger> where TTagger : class
    {
    }

    /// <summary>Gives each document one tagger of a type, kept in the document's properties under that type.</summary>
    public class CodeDocumentTaggerProvider<TTagger> : TaggerProviderBase<TTagger>, ICodeDocumentTaggerProvider where TTagger : class
    {
        private readonly Type taggerType;

        public CodeDocumentTaggerProvider(Type taggerType) { this.taggerType = taggerType; }

        public ITagger<T> GetTagger<T>(ICodeDocument document) where T : ITag
        {
            if (!typeof(ITagger<T>).IsAssignableFrom(taggerType)) return null;
            return (ITagger<T>)document.Properties.GetOrCreateSingleton<TTagger>(taggerType,
                () => (TTagger)Activator.CreateInstance(taggerType, document));
        }
    }
}

namespace ActiproSoftware.Text.Utility
{
    using ActiproSoftware.Text.Utility.PropertyDictionary;

    /// <summary>A document's properties: values kept by key.</summary>
    public class InstanceProperties
    {
        private readonly Dictionary<object, object> values = new Dictionary<object, object>();

        public bool TryGetValue<T>(object key, out T value)
        {
            object o;
            if (values.TryGetValue(key, out o) && o is T) { value = (T)o; return true; }
            value = default(T);
            return false;
        }

        public T GetOrCreateSingleton<T>(object key, Creator<T> creator)
        {
            T value;
            if (TryGetValue(key, out value)) return value;
            value = creator();
            values[key] = value;
            return value;
        }

        public object this[object key]
        {
            get { object o; return values.TryGetValue(key, out o) ? o : null; }
            set { values[key] = value; }
        }

        public bool Remove(object key) { return values.Remove(key); }
    }

    public enum OrderPlacement { Before, After }

    /// <summary>Where a provider goes among others of its kind.</summary>
    public class Ordering
    {
        public Ordering(string key, OrderPlacement placement) { Key = key; Placement = placement; }
        public string Key { get; private set; }
        public OrderPlacement Placement { get; private set; }
    }

    public class StringPropertyChangedEventArgs : EventArgs
    {
        public StringPropertyChangedEventArgs(string oldValue, string newValue) { OldValue = oldValue; NewValue = newValue; }
        public string OldValue { get; private set; }
        public string NewValue { get; private set; }
    }
}

namespace ActiproSoftware.Text.Utility.PropertyDictionary
{
    public delegate T Creator<T>();
}

namespace ActiproSoftware.Text.Parsing
{
    public class ParseDataPropertyChangedEventArgs : EventArgs
    {
        public ParseDataPropertyChangedEventArgs(IParseData oldValue, IParseData newValue) { OldValue = oldValue; NewValue = newValue; }
        public IParseData OldValue { get; private set; }
        public IParseData NewValue { get; private set; }
    }
}

namespace ActiproSoftware.Products
{
    /// <summary>String resources of the library, which a program may replace.</summary>
    public abstract class StringResourcesBase
    {
        private readonly Dictionary<string, string> custom = new Dictionary<string, string>();
        private readonly Dictionary<string, string> defaults;

        protected StringResourcesBase(Dictionary<string, string> defaults) { this.defaults = defaults; }

        public void SetCustomString(string name, string value) { custom[name] = value; }

        public string GetString(string name)
        {
            string value;
            if (custom.TryGetValue(name, out value)) return value;
            return defaults.TryGetValue(name, out value) ? value : name;
        }
    }
}

namespace ActiproSoftware.Products.Text.LLParser
{
    public enum SRName { ParseErrorTerminalExpected, ParseErrorNonTerminalExpected, ParseErrorCompletedParsingBeforeEof }

    public static class SR
    {
        private sealed class Resources : StringResourcesBase
        {
            public Resources() : base(new Dictionary<string, string>
            {
                { "ParseErrorTerminalExpected", "'{0}' expected." },
                { "ParseErrorNonTerminalExpected", "{0} expected." },
                { "ParseErrorCompletedParsingBeforeEof", "Parsing completed before the end of the document." },
            }) { }
        }

        private static readonly Resources Strings = new Resources();
        public static void SetCustomString(string name, string value) { Strings.SetCustomString(name, value); }
        public static string GetString(SRName name) { return Strings.GetString(name.ToString()); }
    }
}

namespace ActiproSoftware.Products.SyntaxEditor
{
    public enum SRName { UIMenuItemCopyText, UIMenuItemCutText, UIMenuItemDeleteText, UIMenuItemPasteText, UIMenuItemSelectAllText, UIMenuItemRedoText, UIMenuItemUndoText }

    public static class SR
    {
        private sealed class Resources : StringResourcesBase
        {
            public Resources() : base(new Dictionary<string, string>
            {
                { "UIMenuItemCopyText", "_Copy" }, { "UIMenuItemCutText", "Cu_t" }, { "UIMenuItemDeleteText", "_Delete" },
                { "UIMenuItemPasteText", "_Paste" }, { "UIMenuItemSelectAllText", "Select _All" },
                { "UIMenuItemRedoText", "_Redo" }, { "UIMenuItemUndoText", "_Undo" },
            }) { }
        }

        private static readonly Resources Strings = new Resources();
        public static void SetCustomString(string name, string value) { Strings.SetCustomString(name, value); }
        public static string GetString(SRName name) { return Strings.GetString(name.ToString()); }
    }
}
