namespace SELDALOR.AutomationInterface.GraphicTerminal.Types.Compare.Tag
{
    /// <summary>
    /// The kinds of tag a terminal application holds, in the order of its tag managers.
    /// </summary>
    public enum TagKind
    {
        External,
        Memory,
        System,
        GlobalConnection
    }

    /// <summary>
    /// A difference in a tag: which kind, and its name (empty for a tag known only by position).
    /// </summary>
    public class TagDifference : CompareDifference
    {
        public TagDifference(TagKind kind, string tagName, string path, string propertyName, string firstValue, string secondValue, CompareState state)
            : base(path, propertyName, firstValue, secondValue, state)
        {
            Kind = kind;
            TagName = tagName;
        }

        public TagKind Kind { get; }
        public string TagName { get; }
    }
}
