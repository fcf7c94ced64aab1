/*
 * Wraps a structure field for the dictionary view. Its name is qualified by the parent's name only
 * when the parent is another field. It is reported obsolete when its own model element and its
 * grandparent's belong to different roots. Otherwise name and status come from the wrapped
 * structure field, and everything else is inherited from Field.
 */
namespace ZalveLia.ObviFen.Viewpoints.Dictionary
{
    using System;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.ObviFen.Control;

    /// <summary>
    /// Class to represent a field in a structure.
    /// </summary>    
    public class DataTypeStructureField : Field
    {
        #region Fields

        /// <summary>
        /// Same object handed to the base constructor, kept under its structure-field type for Name
        /// and Status.
        /// </summary>
        private IIsa5StructureField _structureField;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DataTypeStructureField"/> class.
        /// </summary>
        /// <param name="field"> Structure field. </param>
        public DataTypeStructureField(IIsa5StructureField field)
            : base(field)
        {
            _structureField = field;
        }

        #endregion

        #region Properties

        #region IAcfNamedPart

        /// <inheritdoc/>
        public override string Name
        {
            get
            {
                if (this.Parent is Field)
                {
                    // Only a parent that is a Field gets a dot-joined prefix: parent "S" and field
                    // "x" give "S.x". The cast to DataType holds because Field derives from
                    // DataType.
                    return string.Format(
                        "{0}.{1}", ((DataType)this.Parent).Name, _structureField.Name);
                }
                else
                {
                    return _structureField.Name;
                }
            }

            set
            {
                _structureField.Name = value;
            }
        }

        #endregion

        #endregion

        #region Methods

        /// <inheritdoc/>
        protected override AcfElementStatus GetStatusCore()
        {
            // Grandparent's Aam viewpoint as an IAcfElement. It is null when either ancestor is
            // missing or the viewpoint is not an IAcfElement.
            var acfModuleParentElement =
                this.Parent != null && this.Parent.Parent != null
                   ? this.Parent.Parent.GetViewpoint(AcfViewpoint.Aam) as IAcfElement
                   : null;

            var acfModuleElement = this.GetViewpoint(AcfViewpoint.Aam) as IAcfElement;

            // When both elements exist but sit under different roots, Obsolete wins over the
            // wrapped field's own status. If either lookup is null, the check is skipped.
            if (acfModuleParentElement != null
                && acfModuleElement != null
                && acfModuleParentElement.Root != acfModuleElement.Root)
            {
                return AcfElementStatus.Obsolete;
            }

            return _structureField.Status;
        }

        #endregion
    }
}
