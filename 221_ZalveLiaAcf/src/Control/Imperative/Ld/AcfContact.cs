using ZalveLia.Acf.Core.Authoring;
using System.Collections.Generic;
using System.Diagnostics;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.Acf.Control.Imperative.Ld
{
	/// <summary>
	/// Represents a contact ladder diagram.
	/// </summary>
	[DebuggerDisplay( "Contact :{Modifier}" )]
    public class AcfContact : AcfBinary, IAcfContact
    {
		/// <summary>
		/// Initialized by the constructor without a permission demand; later changes go through
		/// setModifier.
		/// </summary>
		private AcfContactModifier _modifier;

		/// <summary>
		/// Represents the class constructor.
		/// </summary>
		/// <param name="modifier">The contact modifier.</param>
		public AcfContact( AcfContactModifier modifier )
			: base() 
		{
			//Define the modifier.
			_modifier = modifier;
		}

		/// <summary>
		/// Performs a validation in order to fill the collection of validation results.
		/// </summary>
		/// <param name="results">The validation results.</param>
		protected override void FillWithErrorsCore( ICollection<IAcfValidationResult> results )
		{
			//Call base.
			base.FillWithErrorsCore( results );

			//Checks if the contact operator is null.
			if( Right == null )
			{
				//Set a null reference operator.
				results.Add( new AcfValidationResult( this, ZalveLia.Acf.Globalization.Imperative.UndefinedExpression, false ) );
				// Stops here so the validator of a null Right is never dereferenced; exactly one
				// UndefinedExpression result is added for a missing operand.
				return;
			}

			//Checks if the contact operator has a validation.
			if( Right.Validator != null )
			{
				//Validate the operator.
				Right.Validator.Validate( Right, results );
			}
		}

		/// <summary>
		/// Gets the ladder diagram contact modifier.
		/// </summary>
		AcfContactModifier getModifier()
		{
			return _modifier;
		}
		
		/// <summary>
		/// Sets the ladder diagram contact modifier.
		/// </summary>
		/// <param name="modifier">The contact modifier.</param>
		void setModifier( AcfContactModifier modifier )
		{
			//Checks if the new value is already define.
			if( getModifier() == modifier )
			{
				//Nothing to define.
				return;
			}

			//Test if the contact modifier can be set.
			if( !DemandFeature( "setModifier", AcfControlFeatures.EditLanguageContainer, AcfFeatureArgs.Empty ) )
			{
				// Returning without effect when permission is denied leaves the modifier unchanged
				// and raises no notifications; equal values return earlier, before permission is
				// demanded.
				return;
			}

			//Notifies the changing.
			NotifyPropertyChanging( "contactModifier" );

			//Set the modifier.
			_modifier = modifier;

			//Notifies the change.
			NotifyPropertyChanged( "contactModifier" );
		}

		/// <summary>
		/// Gets or sets the ladder diagram contact modifier.
		/// </summary>
		public AcfContactModifier Modifier
		{
			get
			{
				lock( SyncRoot )
				{
					return getModifier();
				}
			}
			set
			{
				lock( SyncRoot )
				{
					setModifier( value );
				}
			}
		}

		#region IAcfLd Members

		/// <summary>
		/// Gets or sets the main line of <see cref="AcfContact"/> demand the left operator to the <see cref="AcfBinary"/> type.
		/// </summary>
		public IAcfExpression EN
		{
			// The contact's enable input is the binary's Left operand and its output is Right, so
			// EN and ENO point at different operands.
			get { return Left; }
			set { Left = value; }
		}

		/// <summary>
		/// Gets the output of the <see cref="AcfContact"/>
		/// </summary>
		public IAcfExpression ENO
		{
			// Read-only here; Right is changed through the AcfBinary members.
			get { return Right; }
		}

		#endregion
    }
}
