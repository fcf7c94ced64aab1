using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.Acf.Control.Imperative.Ld
{
	/// <summary>
	/// Represents an abstract ladder diagram rung.
	/// </summary>
	public abstract class AcfRung : AcfSubBranch, IAcfRung
	{
		/// <summary>
		/// Gets the name of the rung from the concrete type.
		/// </summary>
		/// <returns>The name.</returns>
		protected abstract string GetNameCore();

		/// <summary>
		/// Validates the format of the name.
		/// </summary>
		/// <param name="name">The name to validate.</param>
		protected abstract void ValidateNameFormat( string name );

		/// <summary>
		/// Normalizes the format of the name.
		/// </summary>
		/// <param name="name">The name to normalize.</param>
		/// <returns>The normalized name.</returns>
		protected abstract string NormalizeNameFormat( string name );

		/// <summary>
		/// Sets the name of the rung in the concrete type.
		/// </summary>
		/// <param name="name">The name.</param>
		protected abstract void SetNameCore( string name );

		/// <summary>
		/// Represents the class constructor.
		/// </summary>
		public AcfRung() { }

		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <returns>The name.</returns>
		string GetName()
		{
			return GetNameCore();
		}

		/// <summary>
		/// Sets the name.
		/// </summary>
		/// <param name="name">The new name.</param>
		/// <returns>A boolean that indicates if the name has changed.</returns>
		bool SetName( string name )
		{
			//Test if the name can be set.
			if( !DemandFeature( "SetName", AcfControlFeatures.EditLanguageContainer, AcfFeatureArgs.Empty ) )
			{
				// Permission is demanded before any comparison, so even assigning the current name
				// is refused without edit rights.
				return false;
			}

			//Gets the new and the current names.
			string newName = name ?? string.Empty;
			// Null on either side is treated as empty, so setting null on an unnamed rung is a
			// no-op returning false.
			string currentName = GetName() ?? string.Empty;

			//Checks if the name is already defined.
			if( currentName.Equals( newName ) )
			{
				//Nothing to define.
				return false;
			}

			//Validate and normalize the name.
			ValidateNameFormat( newName );
			// The comparison above uses the raw value, so a name that differs only before
			// normalization still calls ValidateNameFormat and SetNameCore.
			newName = NormalizeNameFormat( newName );

			//Set the name.
			SetNameCore( newName );

			return true;
		}

		/// <summary>
		/// Gets or sets the name of the rung.
		/// </summary>
		public string Name
		{
			get
			{
				lock( SyncRoot )
				{
					return GetName();
				}
			}
			set
			{
				lock( SyncRoot )
				{
					//Checks if the name has changed.
					if( !SetName( value ) )
					{
						// No notification is raised when permission is denied or the name is
						// unchanged.
						return;
					}
				}

				//Notifies the change.
				NotifyPropertyChanged( "Name" );
			}
		}

		/// <summary>
		/// Gets the full name of the rung.
		/// </summary>
		public string FullName
		{
			get
			{
				lock( SyncRoot )
				{
					// FullName currently equals Name; both read GetNameCore under the same lock.
					return GetName();
				}
			}
		}
	}
}
