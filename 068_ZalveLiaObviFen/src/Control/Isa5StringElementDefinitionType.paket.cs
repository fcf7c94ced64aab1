/*
 * Represents a string element definition type whose length lives on an owner definition type, not
 * on this object. Length reads and writes the owner's StringSize, and it does so only after
 * checking that the element really is string typed and that an owner exists. Encoding is a plain
 * locally stored value. The type also supplies a fixed help link and help link format for the
 * string data type.
 */
using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// This class abstracts an Quaterex string element definition type.
    /// </summary>
    internal class Isa5StringElementDefinitionType : Isa5DefinitionType, IAcfStringType, IAcfHelpLinkedPart
    {
        #region Private fields

        // Owner.
        private Isa5DefinitionType _owner;

        // Encoding.
        private AcfCharEncoding _encoding;
        #endregion Private fields

        #region Constructors

        /// <summary>
        /// Default Isa5StringElementDefinitionType constructor.
        /// </summary>
        public Isa5StringElementDefinitionType(Isa5DefinitionType owner)
        {
            // The owner may be null here, and construction still succeeds; only the Length getter
            // and setter fail later, while Encoding keeps working.
            _owner = owner;
        }
        #endregion Constructors

        #region IAcfStringType implementation

        /// <summary>
        /// Gets or sets the encoding to use for a string element.
        /// </summary>
        public AcfCharEncoding Encoding
        {
            get
            {
                return _encoding;
            }
            set
            {
                _encoding = value;
            }
        }

        /// <summary>
        /// Gets or sets the length of the string element type.
        /// </summary>
        public int Length
        {
            get
            {
                // The string-type check runs before the owner check, so a type that is not a
                // string reports ArgumentException even when the owner is also null.
                if (!IsValidStringType())
                {
                    throw new ArgumentException("Not a valid string typed datatype");
                }

                if (_owner == null)
                {
                    throw new NullReferenceException("The owner of this datatype should not be null");
                }
                return _owner.StringSize;
            }
            set
            {
                if (!IsValidStringType())
                {
                    throw new ArgumentException("Not a valid string typed datatype");
                }

                if (_owner == null)
                {
                    throw new NullReferenceException("The owner of this datatype should not be null");
                }
                // The size is stored on the owner, so reading Length afterwards returns whatever
                // the owner holds, not a copy kept here.
                _owner.StringSize = value;
            }
        }

        /// <summary>
        /// Check whether the data type is string type.
        /// </summary>
        private bool IsValidStringType()
        {
            // When ElementDataType is the undefined placeholder, this type's own StandardDataType
            // decides; otherwise the element data type's StandardDataType decides. The two tests
            // check opposite conditions on ElementDataType, so at most one of them can be true.
            bool elementDataTypeIsStringTyped = ElementDataType is Isa5UndefinedDataType &&
                        StandardDataType == AcfStandardDataType.String;

            bool ownerDataTypeIsStringTyped = !(ElementDataType is Isa5UndefinedDataType) &&
                        ElementDataType.StandardDataType == AcfStandardDataType.String;

            return elementDataTypeIsStringTyped
                            || ownerDataTypeIsStringTyped;
        }
        #endregion IAcfStringType implementation

        #region IAcfHelpLinkedPart Members

        /// <summary>
        /// The link text is returned together with the Topic format declared below.
        /// </summary>
        string IAcfHelpLinkedPart.HelpLink
        {
            get
            {
                return "Coll_QuateRex_acf.lrf_QuateRex.string_data_type";
            }
        }

        AcfHelpLinkFormat IAcfHelpLinkedPart.HelpLinkFormat
        {
            get
            {
                return AcfHelpLinkFormat.Topic;
            }
        }
        #endregion

    }


}
