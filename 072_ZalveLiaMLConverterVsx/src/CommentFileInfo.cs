using System;

namespace ZalveLia.MLConverter.Vsx
{
    /// <summary>
    /// Informations about a comment file.
    /// </summary>
    public class CommentFileInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommentFileInfo"/> class.
        /// </summary>
        /// <param name="type">Type of the comment file.</param>
        /// <param name="name">Name of the property.</param>
        public CommentFileInfo(CommentFileType type, string name)
        {
            // Starts as valid. The owner sets IsValid after it validates the file.
            this.CommentFileType = type;
            this.PropertyName = name;
            this.IsValid = true;
        }

        /// <summary>
        /// Gets the type of the comment file.
        /// </summary>
        /// <value>The type of the comment file.</value>
        public CommentFileType CommentFileType { get; private set; }

        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        /// <value>The name of the property.</value>
        public string PropertyName { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether this comment file is valid.
        /// </summary>
        /// <value><c>true</c> if this comment file is valid; otherwise, <c>false</c>.</value>
        public bool IsValid { get; set; }
    }
}
