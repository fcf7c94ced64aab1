using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.Acf.Control.Imperative.Ld
{
	/// <summary>
	/// Represents the ladder diagram coil.
	/// </summary>
	public class AcfCoil : AcfAssign, IAcfCoil
	{
		/// <summary>
		/// Set directly by the constructor without a feature demand or change notification; only
		/// later changes go through SetModifier.
		/// </summary>
		private AcfCoilModifier _modifier;
		
		/// <summary>
		/// Represents the class constructor.
		/// </summary>
		/// <param name="modifier">The coil modifier.</param>
		public AcfCoil( AcfCoilModifier modifier )
		{
			//Define the modifier.
			_modifier = modifier;
		}

		/// <summary>
		/// Gets the modifier.
		/// </summary>
		AcfCoilModifier GetModifier()
		{
			return _modifier;
		}

		/// <summary>
		/// Sets the modifier.
		/// </summary>
		/// <param name="modifier">The coil modifier.</param>
		void SetModifier( AcfCoilModifier modifier )
		{
			//Test if the coil modifier can be set.
			if( !DemandFeature( "SetModifier", AcfControlFeatures.EditLanguageContainer, AcfFeatureArgs.Empty ) )
			{
				// Without edit permission the assignment is silently ignored and no change
				// notifications are raised.
				return;
			}

			//Notifies the changing.
			NotifyPropertyChanging( "coilModifier" );

			//Set the modifier.
			_modifier = modifier;

			//Notifies the change.
			NotifyPropertyChanged( "coilModifier" );
		}

		/// <summary>
		/// Gets or sets the coil modifier.
		/// </summary>
		public AcfCoilModifier Modifier
		{
			get
			{
				lock( SyncRoot )
				{
					return GetModifier();
				}
			}
			set
			{
				lock( SyncRoot )
				{
					// Unlike the contact, no equality check is made, so assigning the current
					// value still raises the changing and changed notifications.
					SetModifier( value );
				}
			}
		}

		#region IAcfLd Members

		/// <summary>
		/// Gets or sets the main line of <see cref="AcfCoil"/> demand the right operator of the assign to the <see cref="AcfAssign"/> type.
		/// </summary>
		public IAcfExpression EN
		{
			// The coil's enable input is the assignment's right side, the value written, and its
			// output is the left side, the target.
			get { return Right; }
			set { Right = value; }
		}

		/// <summary>
		/// Gets the output of the <see cref="AcfCoil"/>.
		/// </summary>
		public IAcfExpression ENO
		{
			get { return Left; }
		}

		#endregion
	}
}
