using System;

namespace TorvaZa.FactoryTalk.FTACommon
{
    /// <summary>
    /// Provides an abstraction for specifying local or remote paths
    /// including the ability to validate them and to compare destinations.
    /// </summary>
    public abstract class PathElement : ICustomSort<PathElement, PathElement.SortOrder>
    {
        /// <summary>
        /// Has only None, and ComesBefore always returns false, so elements keep their order.
        /// </summary>
        public enum SortOrder
        {
            None
        }

        public enum ValidationError
        {
            [LocalizedDescription("PathValidationErrorNone")]
            None = 0,                   // 0x0

            [LocalizedDescription("PathValidationErrorNull")]
            Null = 1,                   // Path cannot be null

            [LocalizedDescription("PathValidationOverallPathTooLong")]
            OverallPathTooLong = 2,     // Overall path exceeds maximum length

            [LocalizedDescription("PathValidationPathElementTooLong")]
            PathElementTooLong = 3,     // A component of this path exceeds maximum length

            [LocalizedDescription("PathValidationOverallPathTooShort")]
            OverallPathTooShort = 4,    // Overall path is too short

            [LocalizedDescription("PathValidationPathElementTooShort")]
            PathElementTooShort = 5,    // A component of this path is too short

            [LocalizedDescription("PathValidationIllegalCharacters")]
            IllegalCharacters = 6,      // Path contains illegal characters

            [LocalizedDescription("PathValidationIllegalPortNumber")]
            IllegalPortNumber = 7,      // Port number out of range or unspecified

            [LocalizedDescription("PathValidationNotRooted")]
            PathNotRooted = 8
        };

        /// <summary>
        /// Validates whether the given path is well-formed and meets all OS requirements
        /// </summary>
        /// <param name="path">The path to be validated</param>
        /// <returns>Whether the path that is being validated is valid or not, or it may indicate which specific aspect of the path that causes it to not be valid</returns>
        public abstract ValidationError Validate(string path);

        /// <summary>
        /// Servers return the host part of their text. Local paths return an empty string.
        /// </summary>
        public abstract string GetRawServerName();

        protected string text = string.Empty;

        public PathElement()
        {
            Selected = true;
        }

        /// <summary>
        /// The text is cleaned by the subclass Clean, which is called from this base constructor.
        /// </summary>
        public PathElement(string text, bool selected)
        {
            Text = Clean(text);
            Selected = selected;
        }

        public virtual bool IsLocalDefault
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsHiddenElement
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsLocalServer()
        {
            return false;
        }

        public string Text
        {
            get
            {
                return text;
            }
            // Every value is passed through Clean, so the stored text is always normalized.
            set
            {
                text = Clean(value);
            }
        }

        public bool Selected
        {
            get;
            set;
        }

        /// <summary>
        /// Implemented to support ICustomSort
        /// </summary>
        /// <param name="item"></param>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        public bool ComesBefore(PathElement item, SortOrder sortOrder)
        {
            return false;
        }

        // Type-specific operations not specified in this parent type:
        public abstract string Clean(string path);
        public abstract PathElement Clone();
        public abstract bool EquivalentDestination(string otherPath);

        public abstract bool EquivalentDestination(PathElement otherElement);
    }
}
