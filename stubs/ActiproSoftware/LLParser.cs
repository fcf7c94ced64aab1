// Stand-in for the LL parser framework of the syntax-editor control library
// (ActiproSoftware.Text.Parsing.LLParser): a grammar is written in C# as terminals, non-terminals and
// EBNF terms (sequence +, alternatives |, quantifiers, labels, error and completion callbacks), with
// tree construction after '>'. The parser here is a recursive-descent LL(1) engine over the grammar it
// is given: it picks alternatives by the first tokens of each, builds the syntax tree from the labels,
// and on an error calls the grammar's own recovery callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using ActiproSoftware.Text.Implementation;
using ActiproSoftware.Text.Lexing;
using ActiproSoftware.Text.Lexing.Implementation;
using ActiproSoftware.Text.Parsing.Implementation;
using ActiproSoftware.Text.Parsing.LLParser.Implementation;

namespace ActiproSoftware.Text.Parsing.LLParser
{
    public interface ILLParseData : IParseData
    {
        IAstNode Ast { get; }
        ITextSnapshot Snapshot { get; }
        IList<IParseError> Errors { get; }
    }

    /// <summary>Reads the tokens that the grammar sees; Push and Pop save and restore its position.</summary>
    public interface ITokenReader
    {
        IToken LookAheadToken { get; }
        IToken Token { get; }
        bool IsAtEnd { get; }
        int Offset { get; }
        bool Advance();
        bool AdvanceTo(params int[] tokenIds);
        void Push();
        void Pop();
    }

    public interface IParserState
    {
        ITokenReader TokenReader { get; }
        ITextSnapshot Snapshot { get; }
        void ReportError(ParseErrorLevel level, string description, IToken token);
    }

    public interface IParserErrorResult { }

    public static class ParserErrorResults
    {
        private sealed class Result : IParserErrorResult
        {
            public readonly string Name;
            public Result(string name) { Name = name; }
            public override string ToString() { return Name; }
        }

        /// <summary>The error is reported and parsing goes on after the failed term.</summary>
        public static readonly IParserErrorResult Continue = new Result("Continue");

        /// <summary>Parsing goes on after the failed term and no error is reported.</summary>
        public static readonly IParserErrorResult Ignore = new Result("Ignore");

        /// <summary>The error goes on to the enclosing term.</summary>
        public static readonly IParserErrorResult Default = new Result("Default");
    }

    public delegate IParserErrorResult ParserErrorDelegate(IParserState state);
    public delegate void ParserDelegate(IParserState state);
    public delegate bool CanMatchDelegate(IParserState state);

    public interface IAstNodeMatch
    {
        string Label { get; }
        IAstNode Node { get; }
    }

    /// <summary>The nodes matched by the terms of one production alternative, in order.</summary>
    public interface IAstNodeMatchCollection : IReadOnlyList<IAstNodeMatch>
    {
        int StartOffset { get; }
        int EndOffset { get; }
    }

    public interface ITreeConstructionNode
    {
        IAstNode CreateNode(IAstNodeMatchCollection matches);
    }

    /// <summary>An EBNF term of a grammar.</summary>
    public abstract class EbnfTerm
    {
        internal string Label;
        internal ParserErrorDelegate ErrorCallback;
        internal ParserDelegate CompleteCallback;

        /// <summary>The term that the fluent methods change: a symbol is shared, so it is first wrapped.</summary>
        internal virtual EbnfTerm Own() { return this; }

        public EbnfTerm SetLabel(string label) { var t = Own(); t.Label = label; return t; }
        public EbnfTerm OnError(ParserErrorDelegate callback) { var t = Own(); t.ErrorCallback = callback; return t; }
        public EbnfTerm OnErrorContinue() { return OnError(s => ParserErrorResults.Continue); }
        public EbnfTerm OnComplete(ParserDelegate callback) { var t = Own(); t.CompleteCallback = callback; return t; }
        public EbnfTerm Optional() { return new EbnfQuantifier(this, 0, 1); }
        public EbnfTerm ZeroOrMore() { return new EbnfQuantifier(this, 0, int.MaxValue); }
        public EbnfTerm OneOrMore() { return new EbnfQuantifier(this, 1, int.MaxValue); }
        public Production ToProduction() { return new Production(this, null); }

        public static EbnfTerm operator +(EbnfTerm left, EbnfTerm right) { return new EbnfSequence(left, right); }
        public static Production operator |(EbnfTerm left, EbnfTerm right) { return new Production(left, null) | new Production(right, null); }
        public static Production operator >(EbnfTerm term, ITreeConstructionNode construction) { return new Production(term, construction); }
        public static Production operator <(EbnfTerm term, ITreeConstructionNode construction) { throw new NotSupportedException(); }

        internal abstract void CollectFirst(HashSet<int> first, HashSet<NonTerminal> seen);
        internal abstract bool IsNullable(HashSet<NonTerminal> seen);
        internal abstract Outcome Parse(LLParserEngine engine, MatchList matches);

        internal HashSet<int> First()
        {
            var first = new HashSet<int>();
            CollectFirst(first, new HashSet<NonTerminal>());
            return first;
        }

        internal virtual bool CanStart(LLParserEngine engine)
        {
            return First().Contains(engine.Reader.LookAheadToken.Id);
        }

        internal abstract string ExpectedText { get; }
    }

    public class Terminal : EbnfTerm
    {
        public Terminal(int id, ITokenIdProvider tokenIdProvider) { Id = id; TokenIdProvider = tokenIdProvider; }
        public int Id { get; private set; }
        public ITokenIdProvider TokenIdProvider { get; private set; }
        public string ErrorAlias { get; set; }
        internal override EbnfTerm Own() { return new EbnfSymbolReference(this); }
        internal override void CollectFirst(HashSet<int> first, HashSet<NonTerminal> seen) { first.Add(Id); }
        internal override bool IsNullable(HashSet<NonTerminal> seen) { return false; }
        internal override string ExpectedText
        {
            get { return ErrorAlias ?? (TokenIdProvider != null ? TokenIdProvider.GetDescription(Id) : null) ?? Id.ToString(); }
        }

        internal override Outcome Parse(LLParserEngine engine, MatchList matches)
        {
            var token = engine.Reader.LookAheadToken;
            if (token.Id != Id) return Outcome.NoMatch(engine.Expected(this));
            engine.Reader.Advance();
            var node = new DefaultAstNode(engine.Snapshot.GetSubstring(token.TextRange)) { StartOffset = token.StartOffset, EndOffset = token.EndOffset };
            return Outcome.Success(node);
        }
    }

    public class NonTerminal : EbnfTerm
    {
        public NonTerminal(string key) { Key = key; }
        public string Key { get; private set; }
        public string ErrorAlias { get; set; }
        public Production Production { get; set; }

        /// <summary>Decides whether the non-terminal may start at the reader's position, instead of its first tokens.</summary>
        public CanMatchDelegate CanMatchCallback { get; set; }

        public EbnfTerm ToTerm() { return new EbnfSymbolReference(this); }

        public bool CanMatch(IParserState state)
        {
            if (CanMatchCallback != null) return CanMatchCallback(state);
            return First().Contains(state.TokenReader.LookAheadToken.Id);
        }

        internal override EbnfTerm Own() { return new EbnfSymbolReference(this); }
        internal override bool CanStart(LLParserEngine engine) { return CanMatch(engine); }

        internal override void CollectFirst(HashSet<int> first, HashSet<NonTerminal> seen)
        {
            if (!seen.Add(this) || Production == null) return;
            foreach (var alternative in Production.Alternatives) alternative.Term.CollectFirst(first, seen);
        }

        internal override bool IsNullable(HashSet<NonTerminal> seen)
        {
            if (!seen.Add(this) || Production == null) return false;
            return Production.Alternatives.Any(a => a.Term.IsNullable(new HashSet<NonTerminal>(seen)));
        }

        internal override string ExpectedText { get { return ErrorAlias ?? Key; } }

        internal override Outcome Parse(LLParserEngine engine, MatchList matches)
        {
            var alternative = Production.Choose(engine);
            // A non-terminal that says it can always match is tried with its first alternative.
            if (alternative == null && CanMatchCallback != null && CanMatchCallback(engine)) alternative = Production.Alternatives[0];
            if (alternative == null) return Outcome.NoMatch(engine.Expected(this));
            var start = engine.Position;
            var inner = new MatchList(engine.Reader.LookAheadToken.StartOffset);
            var outcome = engine.ParseTerm(alternative.Term);
            if (!outcome.IsSuccess) return outcome;
            inner.Add(alternative.Term.Label, outcome.Node, outcome.Inner);
            inner.EndOffset = engine.Reader.Token != null && engine.Position > start ? engine.Reader.Token.EndOffset : inner.StartOffset;
            IAstNode node;
            if (alternative.Construction != null)
                node = TreeConstruction.Create(alternative.Construction, inner.Top());
            else
            {
                // Without a tree construction the node carries the non-terminal's name and the nodes of its terms.
                var defaultNode = new DefaultAstNode(Key);
                if (alternative.Term is EbnfSequence && outcome.Node != null)
                    foreach (var child in outcome.Node.Children) defaultNode.AddChild(child);
                else
                    defaultNode.AddChild(outcome.Node);
                node = defaultNode;
            }
            if (node != null && node.StartOffset == null && engine.Position > start)
            {
                node.StartOffset = inner.StartOffset;
                node.EndOffset = inner.EndOffset;
            }
            return Outcome.Success(node);
        }
    }

    /// <summary>The alternatives of a non-terminal, each with the tree construction that follows its '>'.</summary>
    public class Production
    {
        internal readonly List<Alternative> Alternatives = new List<Alternative>();

        internal Production(EbnfTerm term, ITreeConstructionNode construction)
        {
            Alternatives.Add(new Alternative { Term = term, Construction = construction });
        }

        private Production() { }

        public EbnfTerm ZeroOrMore() { return new EbnfAlternation(this).ZeroOrMore(); }
        public EbnfTerm OneOrMore() { return new EbnfAlternation(this).OneOrMore(); }
        public EbnfTerm Optional() { return new EbnfAlternation(this).Optional(); }
        public EbnfTerm SetLabel(string label) { return new EbnfAlternation(this).SetLabel(label); }

        public static Production operator |(Production left, Production right)
        {
            var result = new Production();
            result.Alternatives.AddRange(left.Alternatives);
            result.Alternatives.AddRange(right.Alternatives);
            return result;
        }

        public static Production operator |(Production left, EbnfTerm right) { return left | new Production(right, null); }
        public static Production operator |(EbnfTerm left, Production right) { return new Production(left, null) | right; }

        internal Alternative Choose(LLParserEngine engine)
        {
            foreach (var alternative in Alternatives)
                if (alternative.Term.CanStart(engine)) return alternative;
            foreach (var alternative in Alternatives)
                if (alternative.Term.IsNullable(new HashSet<NonTerminal>())) return alternative;
            return null;
        }

        internal sealed class Alternative
        {
            public EbnfTerm Term;
            public ITreeConstructionNode Construction;
        }
    }
}

namespace ActiproSoftware.Text.Parsing.LLParser.Implementation
{
    /// <summary>A use of a terminal or non-terminal at one place of a grammar, with its own label and callbacks.</summary>
    public sealed class EbnfSymbolReference : EbnfTerm
    {
        internal readonly EbnfTerm Symbol;
        internal EbnfSymbolReference(EbnfTerm symbol) { Symbol = symbol; }
        internal override void CollectFirst(HashSet<int> first, HashSet<NonTerminal> seen) { Symbol.CollectFirst(first, seen); }
        internal override bool IsNullable(HashSet<NonTerminal> seen) { return Symbol.IsNullable(seen); }
        internal override bool CanStart(LLParserEngine engine) { return Symbol.CanStart(engine); }
        internal override string ExpectedText { get { return Symbol.ExpectedText; } }
        internal override Outcome Parse(LLParserEngine engine, MatchList matches) { return Symbol.Parse(engine, matches); }
    }

    public sealed class EbnfSequence : EbnfTerm
    {
        internal readonly List<EbnfTerm> Terms = new List<EbnfTerm>();

        internal EbnfSequence(EbnfTerm left, EbnfTerm right)
        {
            // An unlabelled sequence on the left is extended, so a + b + c is one sequence of three.
            var leftSequence = left as EbnfSequence;
            if (leftSequence != null && leftSequence.Label == null && leftSequence.ErrorCallback == null && leftSequence.CompleteCallback == null)
                Terms.AddRange(leftSequence.Terms);
            else
                Terms.Add(left);
            Terms.Add(right);
        }

        internal override void CollectFirst(HashSet<int> first, HashSet<NonTerminal> seen)
        {
            foreach (var term in Terms)
            {
                term.CollectFirst(first, new HashSet<NonTerminal>(seen));
                if (!term.IsNullable(new HashSet<NonTerminal>())) break;
            }
        }

        internal override bool IsNullable(HashSet<NonTerminal> seen) { return Terms.All(t => t.IsNullable(new HashSet<NonTerminal>(seen))); }
        internal override string ExpectedText { get { return Terms[0].ExpectedText; } }

        internal override bool CanStart(LLParserEngine engine)
        {
            foreach (var term in Terms)
            {
                if (term.CanStart(engine)) return true;
                if (!term.IsNullable(new HashSet<NonTerminal>())) return false;
            }
            return false;
        }

        internal override Outcome Parse(LLParserEngine engine, MatchList matches)
        {
            var container = new DefaultAstNode();
            var inner = new List<AstNodeMatch>();
            int start = engine.Position;
            for (int i = 0; i < Terms.Count; i++)
            {
                var term = Terms[i];
                var outcome = engine.ParseTerm(term);
                if (outcome.IsSuccess)
                {
                    container.AddChild(outcome.Node);
                    inner.AddRange(LLParserEngine.MatchesOf(term, outcome));
                    continue;
                }
                // The first term not matching, with nothing read, means the sequence does not match.
                if (i == 0 && engine.Position == start && !outcome.IsError) return outcome;
                if (!outcome.IsError) outcome = Outcome.Error(outcome.Message, outcome.At);
                return outcome;
            }
            return Outcome.Success(container, inner);
        }
    }

    /// <summary>A production used as a term, e.g. a group with its own tree construction that is repeated.</summary>
    public sealed class EbnfAlternation : EbnfTerm
    {
        internal readonly Production Production;
        internal EbnfAlternation(Production production) { Production = production; }
        internal override void CollectFirst(HashSet<int> first, HashSet<NonTerminal> seen)
        {
            foreach (var a in Production.Alternatives) a.Term.CollectFirst(first, new HashSet<NonTerminal>(seen));
        }
        internal override bool IsNullable(HashSet<NonTerminal> seen) { return Production.Alternatives.Any(a => a.Term.IsNullable(new HashSet<NonTerminal>(seen))); }
        internal override string ExpectedText { get { return Production.Alternatives[0].Term.ExpectedText; } }

        internal override Outcome Parse(LLParserEngine engine, MatchList matches)
        {
            var alternative = Production.Choose(engine);
            if (alternative == null) return Outcome.NoMatch(engine.Expected(this));
            var inner = new MatchList(engine.Reader.LookAheadToken.StartOffset);
            int start = engine.Position;
            var outcome = engine.ParseTerm(alternative.Term);
            if (!outcome.IsSuccess) return outcome;
            if (alternative.Construction == null) return outcome;
            inner.Add(alternative.Term.Label, outcome.Node, outcome.Inner);
            inner.EndOffset = engine.Position > start ? engine.Reader.Token.EndOffset : inner.StartOffset;
            var node = TreeConstruction.Create(alternative.Construction, inner.Top());
            return Outcome.Success(node);
        }
    }

    public sealed class EbnfQuantifier : EbnfTerm
    {
        private readonly EbnfTerm body;
        private readonly int min;
        private readonly int max;

        internal EbnfQuantifier(EbnfTerm body, int min, int max) { this.body = body; this.min = min; this.max = max; }

        internal override void CollectFirst(HashSet<int> first, HashSet<NonTerminal> seen) { body.CollectFirst(first, seen); }
        internal override bool IsNullable(HashSet<NonTerminal> seen) { return min == 0 || body.IsNullable(seen); }
        internal override bool CanStart(LLParserEngine engine) { return body.CanStart(engine); }
        internal override string ExpectedText { get { return body.ExpectedText; } }

        internal override Outcome Parse(LLParserEngine engine, MatchList matches)
        {
            var container = new DefaultAstNode();
            var inner = new List<AstNodeMatch>();
            int count = 0;
            while (count < max)
            {
                if (!body.CanStart(engine))
                {
                    if (count < min) return Outcome.NoMatch(engine.Expected(body));
                    break;
                }
                int start = engine.Position;
                engine.Reader.Push();
                var outcome = engine.ParseTerm(body);
                if (!outcome.IsSuccess)
                {
                    engine.Reader.Discard();
                    if (outcome.IsError || engine.Position != start) return outcome.IsError ? outcome : Outcome.Error(outcome.Message, outcome.At);
                    if (count < min) return outcome;
                    break;
                }
                // An iteration that reads nothing ends the repetition and is dropped.
                if (engine.Position == start)
                {
                    engine.Reader.Pop();
                    if (count < min) { count++; continue; }
                    break;
                }
                engine.Reader.Discard();
                count++;
                if (max == 1)
                {
                    // An optional term gives its own node, not a list of one.
                    return Outcome.Success(outcome.Node, LLParserEngine.MatchesOf(body, outcome));
                }
                container.AddChild(outcome.Node);
                inner.AddRange(LLParserEngine.MatchesOf(body, outcome));
            }
            if (max == 1) return Outcome.Success(null, inner);
            return Outcome.Success(container, inner);
        }
    }

    internal sealed class AstNodeMatch : IAstNodeMatch
    {
        public AstNodeMatch(string label, IAstNode node) { Label = label; Node = node; }
        public string Label { get; private set; }
        public IAstNode Node { get; private set; }
    }

    internal sealed class MatchList : List<AstNodeMatch>, IAstNodeMatchCollection
    {
        public MatchList(int startOffset) { StartOffset = startOffset; EndOffset = startOffset; }
        public int StartOffset { get; set; }
        public int EndOffset { get; set; }

        /// <summary>The match of one alternative's term: for a sequence its terms with their labels; for a
        /// single term, that term.</summary>
        public void Add(string label, IAstNode node, List<AstNodeMatch> innerMatches)
        {
            if (node != null && label == null && node.Value == null && node is DefaultAstNode && innerMatches.Count > 0)
            {
                AddRange(innerMatches);
                return;
            }
            if (node != null) base.Add(new AstNodeMatch(label, node));
            AddRange(innerMatches);
        }

        IAstNodeMatch IReadOnlyList<IAstNodeMatch>.this[int index] { get { return this[index]; } }
        IEnumerator<IAstNodeMatch> IEnumerable<IAstNodeMatch>.GetEnumerator()
        {
            for (int i = 0; i < Count; i++) yield return this[i];
        }

        /// <summary>The collection handed to tree construction.</summary>
        public MatchList Top() { return this; }
    }

    internal sealed class Outcome
    {
        public bool IsSuccess;
        public bool IsError;
        public IAstNode Node;
        public List<AstNodeMatch> Inner = new List<AstNodeMatch>();
        public string Message;
        public IToken At;

        public static Outcome Success(IAstNode node, List<AstNodeMatch> inner = null)
        {
            return new Outcome { IsSuccess = true, Node = node, Inner = inner ?? new List<AstNodeMatch>() };
        }

        public static Outcome NoMatch(KeyValuePair<string, IToken> expected) { return new Outcome { Message = expected.Key, At = expected.Value }; }
        public static Outcome Error(string message, IToken at) { return new Outcome { IsError = true, Message = message, At = at }; }
    }

    /// <summary>Runs a grammar over a token reader.</summary>
    internal sealed class LLParserEngine : IParserState
    {
        private readonly TokenReaderBase reader;

        public LLParserEngine(TokenReaderBase reader, ITextSnapshot snapshot)
        {
            this.reader = reader;
            Snapshot = snapshot;
        }

        public List<IParseError> Errors { get; } = new List<IParseError>();
        public TokenReaderBase Reader { get { return reader; } }
        public ITokenReader TokenReader { get { return reader; } }
        public ITextSnapshot Snapshot { get; private set; }
        public int Position { get { return reader.Position; } }

        /// <summary>The labelled node of a term that matched, then the labelled nodes inside it.</summary>
        public static List<AstNodeMatch> MatchesOf(EbnfTerm term, Outcome outcome)
        {
            var list = new List<AstNodeMatch>();
            if (outcome.Node != null) list.Add(new AstNodeMatch(term.Label, outcome.Node));
            list.AddRange(outcome.Inner);
            return list;
        }

        public void ReportError(ParseErrorLevel level, string description, IToken token)
        {
            var range = token != null ? token.TextRange : new TextRange(reader.Offset, reader.Offset);
            Errors.Add(new ParseError(level, description, range,
                new TextPositionRange(Snapshot.OffsetToPosition(range.StartOffset), Snapshot.OffsetToPosition(range.EndOffset))));
        }

        public KeyValuePair<string, IToken> Expected(EbnfTerm term)
        {
            string name = term.ExpectedText;
            string format = term is NonTerminal || (term is EbnfSymbolReference && ((EbnfSymbolReference)term).Symbol is NonTerminal)
                ? ActiproSoftware.Products.Text.LLParser.SR.GetString(ActiproSoftware.Products.Text.LLParser.SRName.ParseErrorNonTerminalExpected)
                : ActiproSoftware.Products.Text.LLParser.SR.GetString(ActiproSoftware.Products.Text.LLParser.SRName.ParseErrorTerminalExpected);
            return new KeyValuePair<string, IToken>(string.Format(format, name), reader.LookAheadToken);
        }

        /// <summary>Parses a term and applies its error and completion callbacks.</summary>
        public Outcome ParseTerm(EbnfTerm term)
        {
            int start = Position;
            var outcome = term.Parse(this, null);
            if (outcome.IsSuccess)
            {
                if (term.CompleteCallback != null) term.CompleteCallback(this);
                return outcome;
            }
            if (term.ErrorCallback == null) return outcome;
            var result = term.ErrorCallback(this);
            if (result == ParserErrorResults.Default) return outcome;
            if (result == ParserErrorResults.Continue) ReportError(ParseErrorLevel.Error, outcome.Message, outcome.At);
            // The term is taken as done without a node, so the terms after it are parsed.
            return Outcome.Success(null);
        }

        public IAstNode Run(NonTerminal root)
        {
            var outcome = ParseTerm(root);
            if (!outcome.IsSuccess)
            {
                ReportError(ParseErrorLevel.Error, outcome.Message, outcome.At);
                return null;
            }
            if (!reader.IsAtEnd)
                ReportError(ParseErrorLevel.Error, ActiproSoftware.Products.Text.LLParser.SR.GetString(ActiproSoftware.Products.Text.LLParser.SRName.ParseErrorCompletedParsingBeforeEof), reader.LookAheadToken);
            return outcome.Node;
        }
    }

    internal static class TreeConstruction
    {
        public static IAstNode Create(ITreeConstructionNode construction, IAstNodeMatchCollection matches)
        {
            var node = construction.CreateNode(matches);
            if (node != null && node.StartOffset == null && matches.EndOffset > matches.StartOffset)
            {
                node.StartOffset = matches.StartOffset;
                node.EndOffset = matches.EndOffset;
            }
            return node;
        }

        /// <summary>The nodes a construction adds where it stands among the children of another.</summary>
        public static IEnumerable<IAstNode> Nodes(ITreeConstructionNode construction, IAstNodeMatchCollection matches)
        {
            var many = construction as TreeConstructionNodeBase;
            if (many != null) return many.CreateNodes(matches);
            var node = Create(construction, matches);
            return node == null ? Enumerable.Empty<IAstNode>() : new[] { node };
        }

        public static IAstNode Find(IAstNodeMatchCollection matches, string label)
        {
            foreach (var m in matches)
                if (m.Label == label) return m.Node;
            return null;
        }
    }

    public abstract class TreeConstructionNodeBase : ITreeConstructionNode
    {
        public abstract IAstNode CreateNode(IAstNodeMatchCollection matches);

        public virtual IEnumerable<IAstNode> CreateNodes(IAstNodeMatchCollection matches)
        {
            var node = TreeConstruction.Create(this, matches);
            return node == null ? Enumerable.Empty<IAstNode>() : new[] { node };
        }
    }

    public abstract class ParentTreeConstructionNodeBase : TreeConstructionNodeBase
    {
        protected ParentTreeConstructionNodeBase(IEnumerable<ITreeConstructionNode> children)
        {
            Children = (children ?? Enumerable.Empty<ITreeConstructionNode>()).Where(c => c != null).ToList();
        }

        public IList<ITreeConstructionNode> Children { get; private set; }
    }

    /// <summary>The node matched under a label.</summary>
    public sealed class AstFromTreeConstructionNode : TreeConstructionNodeBase
    {
        private readonly string label;
        public AstFromTreeConstructionNode(string label) { this.label = label; }
        public override IAstNode CreateNode(IAstNodeMatchCollection matches) { return TreeConstruction.Find(matches, label); }
    }

    /// <summary>The children of the node matched under a label; as a single node, that node.</summary>
    public sealed class AstChildrenFromTreeConstructionNode : TreeConstructionNodeBase
    {
        private readonly string label;
        public AstChildrenFromTreeConstructionNode(string label) { this.label = label; }
        public override IAstNode CreateNode(IAstNodeMatchCollection matches) { return TreeConstruction.Find(matches, label); }
        public override IEnumerable<IAstNode> CreateNodes(IAstNodeMatchCollection matches)
        {
            var node = TreeConstruction.Find(matches, label);
            return node == null ? Enumerable.Empty<IAstNode>() : node.Children;
        }
    }

    /// <summary>A node with a value and the nodes of its children.</summary>
    public sealed class AstValueTreeConstructionNode : ParentTreeConstructionNodeBase
    {
        private readonly string value;
        public AstValueTreeConstructionNode(string value, IEnumerable<ITreeConstructionNode> children) : base(children) { this.value = value; }
        public override IAstNode CreateNode(IAstNodeMatchCollection matches)
        {
            var node = new DefaultAstNode(value);
            foreach (var child in Children)
                foreach (var n in TreeConstruction.Nodes(child, matches)) node.AddChild(n);
            return node;
        }
    }

    /// <summary>A node whose value is that of the first child's node, with the nodes of the other children.</summary>
    public sealed class AstValueOfTreeConstructionNode : ParentTreeConstructionNodeBase
    {
        public AstValueOfTreeConstructionNode(IEnumerable<ITreeConstructionNode> children) : base(children) { }
        public override IAstNode CreateNode(IAstNodeMatchCollection matches)
        {
            if (Children.Count == 0) return null;
            var source = Children[0].CreateNode(matches);
            var node = new DefaultAstNode(source != null ? source.Value : null);
            foreach (var child in Children.Skip(1))
                foreach (var n in TreeConstruction.Nodes(child, matches)) node.AddChild(n);
            return node;
        }
    }

    /// <summary>When a label matched, a node with a value and the children of that label's node; else nothing.</summary>
    public sealed class AstConditionalTreeConstructionNode : TreeConstructionNodeBase
    {
        private readonly string value;
        private readonly string label;
        public AstConditionalTreeConstructionNode(string value, string label) { this.value = value; this.label = label; }
        public override IAstNode CreateNode(IAstNodeMatchCollection matches)
        {
            var source = TreeConstruction.Find(matches, label);
            if (source == null) return null;
            var node = new DefaultAstNode(value) { StartOffset = source.StartOffset, EndOffset = source.EndOffset };
            foreach (var child in source.Children) node.AddChild(child);
            return node;
        }
    }

    /// <summary>A new node of a type, with collection and value properties filled from the matches.</summary>
    public sealed class TypedAstNodeConstruction<T> : TreeConstructionNodeBase where T : IAstNode, new()
    {
        private readonly List<Action<T, IAstNodeMatchCollection>> fills = new List<Action<T, IAstNodeMatchCollection>>();

        public TypedAstNodeConstruction<T> AddToCollectionProperty<TItem>(Func<T, IList<TItem>> collection, ITreeConstructionNode source)
        {
            fills.Add((node, matches) =>
            {
                var list = collection(node);
                foreach (var item in TreeConstruction.Nodes(source, matches).OfType<TItem>()) list.Add(item);
            });
            return this;
        }

        public TypedAstNodeConstruction<T> SetProperty<TValue>(Expression<Func<T, TValue>> property, ITreeConstructionNode source)
        {
            var member = (PropertyInfo)((MemberExpression)property.Body).Member;
            fills.Add((node, matches) =>
            {
                var sourceNode = source.CreateNode(matches);
                object value = sourceNode != null ? sourceNode.Value : null;
                if (typeof(TValue) != typeof(string) && value != null) value = Convert.ChangeType(value, typeof(TValue));
                member.SetValue(node, value);
            });
            return this;
        }

        public override IAstNode CreateNode(IAstNodeMatchCollection matches)
        {
            var node = new T();
            foreach (var fill in fills) fill(node, matches);
            return node;
        }
    }

    /// <summary>A grammar: its root non-terminal and the tree construction helpers used after '>'.</summary>
    public class Grammar
    {
        public Grammar(string key) { Key = key; }

        public string Key { get; private set; }
        public NonTerminal Root { get; set; }

        protected static bool CanAlwaysMatch(IParserState state) { return true; }

        protected TypedAstNodeConstruction<T> Ast<T>() where T : IAstNode, new() { return new TypedAstNodeConstruction<T>(); }
        protected ITreeConstructionNode Ast(string value, params ITreeConstructionNode[] children) { return new AstValueTreeConstructionNode(value, children); }
        protected ITreeConstructionNode AstFrom(string label) { return new AstFromTreeConstructionNode(label); }
        protected ITreeConstructionNode AstChildrenFrom(string label) { return new AstChildrenFromTreeConstructionNode(label); }
        protected ITreeConstructionNode AstValueOf(params ITreeConstructionNode[] children) { return new AstValueOfTreeConstructionNode(children); }
        protected ITreeConstructionNode AstConditionalFrom(string value, string label) { return new AstConditionalTreeConstructionNode(value, label); }
    }

    public class LLParseData : ILLParseData
    {
        public LLParseData(ITextSnapshot snapshot, IAstNode ast, IList<IParseError> errors) { Snapshot = snapshot; Ast = ast; Errors = errors; }
        public IAstNode Ast { get; private set; }
        public ITextSnapshot Snapshot { get; private set; }
        public IList<IParseError> Errors { get; private set; }
    }

    /// <summary>A parser for one grammar; a subclass supplies the token reader.</summary>
    public class LLParserBase : IParser
    {
        public LLParserBase(Grammar grammar) { Grammar = grammar; }

        public Grammar Grammar { get; private set; }

        public virtual ITokenReader CreateTokenReader(ITextBufferReader reader)
        {
            throw new NotSupportedException("The language's parser gives its own token reader.");
        }

        public IParseData Parse(IParseRequest request)
        {
            var reader = (TokenReaderBase)CreateTokenReader(request.Snapshot.GetMergedBufferReader());
            var engine = new LLParserEngine(reader, request.Snapshot);
            var ast = engine.Run(Grammar.Root);
            return new LLParseData(request.Snapshot, ast, engine.Errors);
        }
    }

    /// <summary>Token reader base: fetches tokens one at a time through GetNextToken and keeps them, so that a
    /// position saved with Push can be gone back to.</summary>
    public abstract class TokenReaderBase : ITokenReader
    {
        private readonly List<IToken> tokens = new List<IToken>();
        private readonly Stack<int> saved = new Stack<int>();
        private int position;

        /// <summary>Reads the next token of the text.</summary>
        protected abstract IToken GetNextToken();

        internal int Position { get { return position; } }

        public IToken LookAheadToken
        {
            get
            {
                while (tokens.Count <= position)
                {
                    fetching = true;
                    try { tokens.Add(GetNextToken()); }
                    finally { fetching = false; }
                }
                return tokens[position];
            }
        }

        public IToken Token { get { return position > 0 ? tokens[position - 1] : null; } }

        private bool fetching;

        /// <summary>At the end when the look-ahead token is the end token; while a token is being fetched, not yet.</summary>
        public bool IsAtEnd
        {
            get { return !fetching && IsAtEndToken(LookAheadToken); }
        }

        protected abstract int TextLength { get; }

        /// <summary>The offset just past the last token read.</summary>
        public int Offset { get { return Token != null ? Token.EndOffset : 0; } }

        public bool Advance()
        {
            if (IsAtEndToken(LookAheadToken)) return false;
            position++;
            var next = LookAheadToken;
            return next != null;
        }

        public bool AdvanceTo(params int[] tokenIds)
        {
            while (!tokenIds.Contains(LookAheadToken.Id))
            {
                if (!Advance()) return false;
            }
            return true;
        }

        public void Push() { saved.Push(position); }
        public void Pop() { position = saved.Pop(); }
        internal void Discard() { saved.Pop(); }

        private bool IsAtEndToken(IToken token) { return token.Length == 0 && token.StartOffset >= TextLength; }
    }

    /// <summary>Token reader that cuts the text with a lexer.</summary>
    public class MergableTokenReader : TokenReaderBase
    {
        private readonly ITextBufferReader textReader;
        private readonly IMergableLexer lexer;
        private readonly string text;
        public MergableTokenReader(ITextBufferReader reader, IMergableLexer rootLexer)
        {
            textReader = reader;
            lexer = rootLexer;
            text = reader.GetSubstring(0, reader.Length);
        }

        protected override int TextLength { get { return text.Length; } }

        protected override IToken GetNextToken()
        {
            int start = textReader.Offset;
            int state;
            int id = lexer.ReadToken(textReader, out state);
            if (textReader.Offset < start) textReader.Offset = start;
            return new SimpleToken(id, state, start, textReader.Offset, text, null);
        }
    }
}
