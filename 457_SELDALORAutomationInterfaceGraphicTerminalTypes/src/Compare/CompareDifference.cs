namespace SELDALOR.AutomationInterface.GraphicTerminal.Types.Compare
{
    /// <summary>
    /// How an object or a property of the first project stands against the second.
    /// </summary>
    public enum CompareState
    {
        Changed,
        OnlyInFirst,
        OnlyInSecond
    }

    /// <summary>
    /// One difference between two terminal projects: the object's path (e.g. "Tags/Memory/Motor_Speed"),
    /// the property (null when the whole object stands in one project only) and the two values.
    /// </summary>
    public class CompareDifference
    {
        public CompareDifference(string path, string propertyName, string firstValue, string secondValue, CompareState state)
        {
            Path = path;
            PropertyName = propertyName;
            FirstValue = firstValue;
            SecondValue = secondValue;
            State = state;
        }

        public string Path { get; }
        public string PropertyName { get; }
        public string FirstValue { get; }
        public string SecondValue { get; }
        public CompareState State { get; }

        public override string ToString()
        {
            var where = PropertyName == null ? Path : Path + "." + PropertyName;
            switch (State)
            {
                case CompareState.OnlyInFirst:
                    return where + ": only in the first project";
                case CompareState.OnlyInSecond:
                    return where + ": only in the second project";
                default:
                    return where + ": " + (FirstValue ?? "(none)") + " -> " + (SecondValue ?? "(none)");
            }
        }
    }
}
