using System;
using System.Linq;

namespace TorvaZa.FactoryTalk.FTACommon
{
    /// <summary>
    /// Models either a local path or a dynamo server, that can be included in a search path.
    /// </summary>
    public abstract class PathElement : ICustomSort<PathElement, PathElement.SortOrder>
    {
        public PathElement()
        {
            // A default-constructed element is selected, while Text is still the empty string.
            Selected = true;
        }

        public PathElement(string text, bool selected)
        {
            // Text's setter cleans the value again, so the text is cleaned twice and Clean must
            // give the same result when run on its own output.
            this.Text = this.Clean(text);
            this.Selected = selected;
        }

        /// <summary>
        /// Is this element the default local activation path?
        /// </summary>
        public virtual bool IsLocalDefault
        {
            get { return false; }
        }

        /// <summary>
        /// Is this element hidden from the search path list?
        /// </summary>
        public virtual bool IsHiddenElement
        {
            get { return false; }
        }

        /// <summary>
        /// Is this a local server, meaning it serves activations from this computer?
        /// </summary>
        public virtual bool IsLocalServer()
        {
            return false;
        }

        /// <summary>
        /// The text contained in this item in the search path.
        /// </summary>
        public string Text
        {
            get { return text; }
            // Every assignment goes through the subclass Clean, so Text always holds the
            // normalised form; a local Clean can throw on a malformed path.
            set { text = Clean(value); }
        }
        protected string text = string.Empty;

        /// <summary>
        /// Is this item selected for use in the search path?
        /// </summary>
        public bool Selected { get; set; }

        public enum SortOrder
        {
            None = 0
        }

        /// <summary>
        /// SortOrder has only None, so no element ever sorts before another and the list keeps its
        /// insertion order.
        /// </summary>
        public bool ComesBefore(PathElement item, SortOrder sortOrder)
        {
            return false;
        }

        public abstract ValidationError Validate(string path);

        public abstract string GetRawServerName();

        public enum ValidationError
        {
            [LocalizedDescription("PathValidationErrorNone")]
            None,

            [LocalizedDescription("PathValidationErrorNull")]
            Null,

            [LocalizedDescription("PathValidationOverallPathTooLong")]
            OverallPathTooLong,

            [LocalizedDescription("PathValidationPathElementTooLong")]
            PathElementTooLong,

            [LocalizedDescription("PathValidationOverallPathTooShort")]
            OverallPathTooShort,

            [LocalizedDescription("PathValidationPathElementTooShort")]
            PathElementTooShort,

            [LocalizedDescription("PathValidationIllegalCharacters")]
            IllegalCharacters, 

            [LocalizedDescription("PathValidationIllegalPortNumber")]
            IllegalPortNumber, 

            [LocalizedDescription("PathValidationNotRooted")]
            PathNotRooted
        }

        /// <summary>
        /// Normalises raw text into the stored form; EquivalentDestination comparisons depend on
        /// both sides being cleaned the same way.
        /// </summary>
        public abstract string Clean(string path);

        public abstract PathElement Clone();

        public abstract bool EquivalentDestination(string otherPath);
        public abstract bool EquivalentDestination(PathElement otherElement);

	}

    /// <summary>
    /// An exception that can be thrown when attempting to change an invalid path.
    /// </summary>
    public class PathValidationException : Exception
    {
        /// <summary>
        /// Set only by the constructor, so the error is fixed for the life of the exception.
        /// </summary>
        private PathElement.ValidationError error;
        /// <summary>
        /// One of the values from the ValidationError enumeration, indicating in what way the path is invalid.
        /// </summary>
        public PathElement.ValidationError ValidationError { get { return error; } } // provide read-only access to the error
        /// <summary>
        /// Construct an exception that describes path validation errors.
        /// </summary>
        /// <param name="error">ValidationError.OverallPathTooShort, etc</param>
        public PathValidationException(PathElement.ValidationError error)
        {
            this.error = error;
        }
    }
}
