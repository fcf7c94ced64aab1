using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf
{
    /// <summary>
    /// This class must be inherited by any ACF symbolic element creation.
    /// - Initialise new ACF symbolic element with a name check.
    /// </summary>
	[Serializable]
	[DebuggerDisplay("{Name}")]
	[TypeConverter(typeof(AcfSymbolicElementTypeConverter))]
	public abstract class AcfSymbolicElement :
	  AcfServiceProviderElement,
	  IAcfSymbolicElement
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="AcfSymbolicElement"/> class.
		/// </summary>
		protected AcfSymbolicElement()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AcfSymbolicElement"/> class.
		/// </summary>
		/// <param name="editFeature">The edit feature, used to edit a binary exchange.</param>
		protected AcfSymbolicElement ( Guid editFeature )
		{
			// The edit feature is passed to DemandFeature when Name is set, so it decides whether
			// a rename is allowed.
			_editFeature = editFeature;
		}

		#endregion Constructors

		#region Static methods


		/// <summary>
		/// Generates a valid ACF symbol name.
		/// </summary>
		/// <param name="namePrefix">The symbol name prefix.</param>
		/// <param name="context">The context where this symbol will be used.</param>
		/// <param name="symbolicElement">The symbol element for which the name is suggested, this can be null.</param>
		/// <returns>
		/// A new symbol name that is valid in the context.
		/// </returns>
        public static string GenerateName(string namePrefix, IAcfElement context, IAcfSymbolicElement symbolicElement )
        {
            if (String.IsNullOrEmpty(namePrefix)) {
                throw new ArgumentNullException("namePrefix");
            }
            if (context == null) {
                throw new ArgumentNullException("context");
            }
            // The element lock is always taken before the context lock; acquiring them in the
            // other order elsewhere could deadlock against this method.
            try {
                if (symbolicElement != null) {
                    // Synchronize on local element
                    Monitor.Enter(symbolicElement.SyncRoot);
                }
                // Synchronize on parents object (proper order of acquisition)
                lock (context.SyncRoot) {
                    // Without a symbolic validator, or with no element at all, names are checked
                    // only against the context's symbol table.
                    IAcfSymbolicElementValidator symbolicElementValidator = (symbolicElement == null) ? null : symbolicElement.Validator as IAcfSymbolicElementValidator;
                    return (symbolicElementValidator == null)
                        ? GenerateNameUsingSymbolsTable(namePrefix, context)
                        : GenerateNameUsingValidator(symbolicElementValidator, namePrefix, context, symbolicElement);
                }
            }
            finally {
                if (symbolicElement != null) {
                    Monitor.Exit(symbolicElement.SyncRoot);
                }
            }
        }

        /// <summary>
        /// Tries prefix1, prefix2 and so on until the validator reports no invalid result tagged
        /// "Name", so only a name error moves on to the next number. Example: with "Motor1" and
        /// "Motor2" taken, "Motor3" is returned.
        /// </summary>
        private static string GenerateNameUsingValidator(IAcfSymbolicElementValidator validator, string namePrefix, IAcfElement context, IAcfSymbolicElement symbolicElement)
        {
            var counter = 1;
            var result = namePrefix + counter;
            while (validator.Validate(result, symbolicElement, context).Any(r => !r.IsValid && r.Tag.Equals("Name", StringComparison.OrdinalIgnoreCase))) {
                // checked makes the counter throw OverflowException instead of wrapping to a
                // negative suffix once Int32.MaxValue is passed.
                counter = checked(counter + 1);
                result = namePrefix + counter;
            }
            return result;
        }

        /// <summary>
        /// Unlike the validator path, only an exact name clash in the symbol table makes a
        /// candidate unusable.
        /// </summary>
        private static string GenerateNameUsingSymbolsTable(string namePrefix, IAcfElement context)
        {
            // Create symbol table
            var counter = 1;
            var result = namePrefix + counter;
            // The table is built once and searched for each candidate, so names added by other
            // threads afterwards are not seen, except through the context lock held by the caller.
            var symbolTable = context.CreateSymbolicElementTable();
            // Loop until symbol is not defined
            while (symbolTable.FindAll<IAcfSymbolicElement>(result).Any()) {
                // checked makes the counter throw OverflowException instead of wrapping to a
                // negative suffix.
                counter = checked(counter + 1);
                result = namePrefix + counter;
            }
            return result;
        }

		/// <summary>
		/// Validates if the suggested name can be used as symbol.
		/// </summary>
		/// <remarks>The caller shall lock the SyncRoot because this method is only answering the request.</remarks>
		/// <param name="name">The name to validate.</param>
		/// <exception cref="ArgumentException">Name is already used</exception>
		protected virtual void ValidateSuggestedName(String name)
		{
			// Validate this element with the symbol validator
			var validator = this.Validator as IAcfSymbolicElementValidator;
			// Without a symbolic validator every name, including an empty one, is accepted.
			if (validator == null) {
				return;
			}

			// Run the name validation and check the result
			var results = validator.Validate ( name, this );
			// Only invalid results tagged "Name" (in any case) reject the name; other invalid
			// results are ignored here.
			var result = results.FirstOrDefault ( r => !r.IsValid && r.Tag.Equals("Name", StringComparison.OrdinalIgnoreCase));
			if (result != null) {
				throw new ArgumentException( result.Message, Globalization.Authoring.NameField);
			}
		}

		#endregion Static methods

		#region Methods

		/// <summary>
		/// Gets the full name.
		/// </summary>
		/// <returns>The full symbol name.</returns>
		/// <remarks>This should only be called after a lock.</remarks>
		protected virtual String GetFullNameCore()
		{
			// An empty parent full name means this element is a root, and no leading dot is added.
			String fullName = String.Empty;

			// Get the full name from the parent
			IAcfSymbolicElement parent = GetParentSymbolicElement();
			if (parent != null) {
				fullName = parent.FullName;
			}

			// Add our simple name if it exist
			if ( String.IsNullOrEmpty ( fullName ) ) {
				return GetNameCore();
			}

			// Example: parent full name "Line1.Plc" and name "Motor" give "Line1.Plc.Motor".
			return fullName + "." + GetNameCore();
		}

        #endregion Methods

        #region Static methods

        /// <summary>
        /// Determines whether the give text is true or false.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>True is text is true or false otherwise returns false.</returns>
        public static bool IsTrueFalse(string text)
        {
            // Throws NullReferenceException when text is null; IsDefinedSymbolName checks for null
            // or empty before calling it.
            return (text.Equals("TRUE", StringComparison.InvariantCultureIgnoreCase) || text.Equals("FALSE", StringComparison.InvariantCultureIgnoreCase));

        }

        /// <summary>
        /// Determines whether the give text is a valid symbol name that follows ZalveLia rule.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns> true if a valid symbole name otherwise returns false.</returns>
        /// <remarks>All symbol name must begin with a letter or underscore. The protected character '#' is not allowed</remarks>
        public static bool IsDefinedSymbolName(string text)
        {
            if (String.IsNullOrEmpty(text)) {
                return false;
            }
            var firstChar = text[0];
            // Only the first character is checked for letter or underscore; later characters may
            // be anything but '#'.
            var isItDefined = (Char.IsLetter(firstChar) || firstChar == '_');
            if (isItDefined) {
                // Symbols cannot be TRUE or FALSE
                if (IsTrueFalse(text)) {
                    return false;
                }
                // The '#' is a protected character in symbol names
                if (text.IndexOf('#') != -1) {
                    return false;
                }
                return true;
            }
            return false;
        }

        #endregion Static methods

		#region IAcfSymbolicElement properties

		/// <summary>
		/// Gets the name of the element.
		/// </summary>
		/// <returns>The name of the element.</returns>
		/// <remarks>This should only be called after a lock.</remarks>
		protected abstract String GetNameCore();

		/// <summary>
		/// Sets the name of the element.
		/// </summary>
		/// <param name="newName">The new name of the element.</param>
		/// <remarks>This should only be called after a lock.</remarks>
		protected abstract void SetNameCore ( String newName );

		/// <summary>
		/// Gets the name of the symbolic element.
		/// </summary>
		/// <value>The name of the symbol.</value>
		public String Name
		{
			get 
			{
				String name;
				lock ( SyncRoot )
				{
					// A null core name is reported as an empty string.
					name = GetNameCore() ?? "";
				}
				return name;
			}
			set
			{
				// Is it a change or a new valid name
				String currentName = GetNameCore();
				// Setting null when the current name is already null does not return here; it goes
				// on as a change to "".
				if ( String.Equals ( currentName, value ) && value != null ) {
					return;
				}
				String suggestedName = value ?? "";

				// Demanding the rights before any change
				if ( !DemandFeature ( "SetName", _editFeature, AcfFeatureArgs.Empty ) ) {
					throw new NotSupportedException ( FormatNonModifiableMessage ( this ) );
				}

				// Notify 
				NotifyPropertyChanging ( "Name" );
				
                // Set the new value
				lock ( SyncRoot ) {
					// Validation and assignment happen under one lock so no other rename can slip
					// in between them.
					ValidateSuggestedName ( suggestedName );
					SetNameCore ( suggestedName );
				}

				// Notify
				NotifyPropertyChanged ( "Name" );
			}
		}

		/// <summary>
		/// Gets the symbol name for this element.
		/// </summary>
		/// <returns>Requested symbol name.</returns>
		public String FullName
		{
			get 
			{
				// Not locked here; GetFullNameCore reads the parent's FullName and this element's
				// name without taking either lock.
				return GetFullNameCore();
			}
		}

		#endregion IAcfSymbolicElement properties

		#region IComparable CompareTo(object)

		/// <summary>
		/// Compares the current instance with another object of the same type and returns
		/// an integer that indicates whether the current instance precedes, follows, or
		/// occurs in the same position in the sort order as the other object.
		/// </summary>
		/// <param name="obj">An object to compare with this instance.</param>
		/// <returns>A 32-bit signed integer that indicates the relative order of the objects being compared.</returns>

		public int CompareTo ( Object obj )
		{
			if ( obj == null )
			{
				// Null and objects that are not symbolic elements compare as equal to this
				// instance, not as before or after it.
				return 0;
			}

			if ( obj is IAcfSymbolicElement )
			{
				return CompareTo(( IAcfSymbolicElement ) obj);
			}
            return 0;
		}

		#endregion IComparable CompareTo(object)

		#region IComparable<IAcfSymbolicElement> CompareTo(IAcfSymbolicElement)

		/// <summary>Sorts symbolic elements by name.</summary>
		/// <param name="other">An ACF symbolic element to compare to this one.</param>
		/// <returns>
		/// A signed number indicating the relative values of this instance and the other parameter:
		/// Less than zero      This instance precedes the ACF symbolic element in the sort order.
		/// Zero                This instance occurs in the same position in the sort order as the ACF symbolic element.
		/// Greater than zero   This instance follows the ACF symbolic element in the sort order.
		/// </returns>
		public int CompareTo(IAcfSymbolicElement other)
		{
			if (other == null)
			{
				return 0;
			}

			// Ordinal order is not used; string.CompareTo compares with the current culture.
			return this.Name.CompareTo(other.Name);
		}

		#endregion IComparable<IAcfSymbolicElement> CompareTo(IAcfSymbolicElement)
	}
}
