// Stand-in for the parsing contracts of the syntax-editor control library (ActiproSoftware.Text.Parsing):
// syntax tree nodes, parse data and errors, and the dispatcher that runs parse requests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace ActiproSoftware.Text.Parsing
{
    public interface IAstNode
    {
        int Id { get; }
        string Value { get; set; }
        IList<IAstNode> Children { get; }
        bool HasChildren { get; }
        int? StartOffset { get; set; }
        int? EndOffset { get; set; }
        string ToTreeString(int indentLevel);
    }

    public enum ParseErrorLevel { Info, Warning, Error }

    public interface IParseError
    {
        ParseErrorLevel Level { get; }
        string Description { get; }
        TextPositionRange PositionRange { get; }
        TextRange TextRange { get; }
    }

    public interface IParseData { }

    public interface IParseRequest
    {
        ITextSnapshot Snapshot { get; }
        object Tag { get; }
    }

    public interface IParser
    {
        IParseData Parse(IParseRequest request);
    }

    public interface IParseRequestDispatcher : IDisposable
    {
        bool IsBusy { get; }
        void QueueRequest(IParseRequest request, Action parse);
    }

    /// <summary>The dispatcher that documents hand their parse requests to; none means parse at once.</summary>
    public static class AmbientParseRequestDispatcherProvider
    {
        public static IParseRequestDispatcher Dispatcher { get; set; }
    }
}

namespace ActiproSoftware.Text.Parsing.Implementation
{
    public class ParseRequest : IParseRequest
    {
        public ParseRequest(ITextSnapshot snapshot, object tag) { Snapshot = snapshot; Tag = tag; }
        public ITextSnapshot Snapshot { get; private set; }
        public object Tag { get; private set; }
    }

    public class ParseError : IParseError
    {
        public ParseError(ParseErrorLevel level, string description, TextRange range, TextPositionRange positionRange)
        { Level = level; Description = description; TextRange = range; PositionRange = positionRange; }
        public ParseErrorLevel Level { get; private set; }
        public string Description { get; private set; }
        public TextRange TextRange { get; private set; }
        public TextPositionRange PositionRange { get; private set; }
        public override string ToString() { return Level + " " + PositionRange.StartPosition + ": " + Description; }
    }

    /// <summary>Runs parse requests one after another on a worker thread; a newer request of the same document
    /// replaces one still waiting.</summary>
    public class ThreadedParseRequestDispatcher : IParseRequestDispatcher
    {
        private readonly object sync = new object();
        private readonly List<KeyValuePair<IParseRequest, Action>> queue = new List<KeyValuePair<IParseRequest, Action>>();
        private Thread worker;
        private bool running;
        private bool disposed;

        public bool IsBusy { get { lock (sync) return running || queue.Count > 0; } }

        public void QueueRequest(IParseRequest request, Action parse)
        {
            lock (sync)
            {
                if (disposed) return;
                queue.RemoveAll(q => q.Key.Tag == request.Tag);
                queue.Add(new KeyValuePair<IParseRequest, Action>(request, parse));
                if (worker == null)
                {
                    worker = new Thread(Run) { IsBackground = true, Name = "Parse requests" };
                    worker.Start();
                }
                Monitor.PulseAll(sync);
            }
        }

        private void Run()
        {
            while (true)
            {
                Action next;
                lock (sync)
                {
                    while (queue.Count == 0 && !disposed) Monitor.Wait(sync);
                    if (disposed) return;
                    next = queue[0].Value;
                    queue.RemoveAt(0);
                    running = true;
                }
                try { next(); }
                finally { lock (sync) running = false; }
            }
        }

        public void Dispose()
        {
            lock (sync) { disposed = true; queue.Clear(); Monitor.PulseAll(sync); }
        }
    }

    public abstract class AstNodeIdProviderBase
    {
        public abstract int MinId { get; }
        public abstract int MaxId { get; }
        public abstract bool ContainsId(int id);
        public abstract string GetDescription(int id);
        public abstract string GetKey(int id);
    }

    /// <summary>A syntax tree node; subclasses add their own children through GetChildrenEnumerator.</summary>
    public abstract class AstNodeBase : IAstNode
    {
        private List<IAstNode> ownChildren;

        public virtual int Id { get { return 0; } }
        public virtual string Value { get; set; }
        public int? StartOffset { get; set; }
        public int? EndOffset { get; set; }

        /// <summary>Children added to the node itself (not through a subclass's own members).</summary>
        protected internal IList<IAstNode> OwnChildren { get { return ownChildren ?? (ownChildren = new List<IAstNode>()); } }

        /// <summary>The children as they are now: a copy, so that members may change while it is walked.</summary>
        public IList<IAstNode> Children
        {
            get
            {
                var list = new List<IAstNode>();
                using (var e = GetChildrenEnumerator())
                {
                    while (e != null && e.MoveNext()) list.Add(e.Current);
                }
                return list;
            }
        }

        public bool HasChildren { get { return Children.Count > 0; } }

        protected virtual IEnumerator<IAstNode> GetChildrenEnumerator()
        {
            return ownChildren == null ? Enumerable.Empty<IAstNode>().GetEnumerator() : ownChildren.ToList().GetEnumerator();
        }

        /// <summary>The node and its children as indented lines of kind and value; offsets are left out.</summary>
        public string ToTreeString(int indentLevel)
        {
            var builder = new StringBuilder();
            builder.Append(new string(' ', indentLevel * 2)).Append(GetType().Name).Append(' ').Append(Id);
            if (Value != null) builder.Append(" : ").Append(Value);
            builder.AppendLine();
            foreach (var child in Children)
                builder.Append(child.ToTreeString(indentLevel + 1));
            return builder.ToString();
        }

        public override string ToString() { return ToTreeString(0); }
    }

    /// <summary>A node with a value and children and nothing else.</summary>
    public class DefaultAstNode : AstNodeBase
    {
        public DefaultAstNode() { }
        public DefaultAstNode(string value) { Value = value; }
        public void AddChild(IAstNode child) { if (child != null) OwnChildren.Add(child); }
    }
}
