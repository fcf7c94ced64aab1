/*
 * Wraps an array field for the dictionary view and keeps it so Name can be computed. When a parent
 * is set, the name is the parent's name followed by the field's own name. Writes go straight to
 * the wrapped field.
 */
namespace ZalveLia.ObviFen.Viewpoints.Dictionary
{
    using System;
    using ZalveLia.Acf;
    using ZalveLia.ObviFen.Control;

    /// <summary>
    /// Class to represent an array dictionary field.
    /// </summary>
    public class DataTypeArrayField : Field
    {
        #region Fields

        /// <summary>
        /// Same object handed to the base constructor, kept here under its array-field type so Name
        /// can reach it.
        /// </summary>
        private readonly IIsa5ArrayField _arrayField;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DataTypeArrayField"/> class.
        /// </summary>
        /// <param name="arrayField"> Array field. </param>
        public DataTypeArrayField(IIsa5ArrayField arrayField)
            : base(arrayField)
        {
            _arrayField = arrayField;
        }

        #endregion

        #region Properties

        #region Inheritance

        #region IAcfNamedPart

        /// <inheritdoc/>
        public override string Name
        {
            get
            {
                if (this.Parent == null)
                {
                    return _arrayField.Name;
                }
                else
                {
                    // Parent and field names are joined with no separator: parent "A" and field
                    // "B" give "AB". The cast throws InvalidCastException if the parent is not an
                    // IAcfSymbolicElement.
                    return string.Format(
                        "{0}{1}", ((IAcfSymbolicElement)this.Parent).Name, _arrayField.Name);
                }
            }

            // Only the bare name is stored. With a parent set, reading Name after a write returns
            // the parent prefix plus the written value.
            set
            {
                _arrayField.Name = value;
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
