namespace SELDALOR.MSP.Validation.Base
{
    public enum ValidationIssueLevel
    {
        Error,
        Warning
    }

    /// <summary>
    /// One finding of a validation rule: what is wrong (title, description) and how to mend it.
    /// </summary>
    public class ValidationIssue
    {
        public ValidationIssue(string title, string description, string solution)
            : this(title, description, solution, ValidationIssueLevel.Error)
        {
        }

        public ValidationIssue(string title, string description, string solution, ValidationIssueLevel level)
        {
            Title = title;
            Description = description;
            Solution = solution;
            Level = level;
        }

        public string Title { get; private set; }

        public string Description { get; private set; }

        public string Solution { get; private set; }

        public ValidationIssueLevel Level { get; private set; }
    }
}
