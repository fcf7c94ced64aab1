using System;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Globalization;

namespace ZalveLia.Acf.Control.Imperative
{
	/// <summary>
	/// Represents a label to an instruction.
	/// </summary>
	public abstract class AcfLabel :
		AcfExpression,
		IAcfLabel
	{
		string _name;

		/// <summary>
		/// Validates that the given name meets the expected name format.
		/// </summary>
		/// <param name="name">
		/// The new value for the <see cref="Name"/> property.
		/// </param>
		protected abstract void ValidateNameFormat(string name);

		/// <summary>
		/// Initializes a new instance of the <see cref="AcfLabel"/>
		/// class with default componenents.
		/// </summary>
		public AcfLabel()
		{
			// Starts empty rather than null so Equals in SetName can be called on it.
			this._name = string.Empty;
		}

		/// <summary>
		/// Gets the name of this element.
		/// </summary>
		/// <returns>
		/// A string object which represents the unique name for this element.
		/// </returns>
		protected string GetName()
		{
			return this._name;
		}

		/// <summary>
		/// Renames this element.
		/// </summary>
		/// <param name="newName">
		/// The new name.
		/// </param>
		/// <remarks>
		/// <para>
		/// This method calls the <see cref="ValidateNameFormat"/> method to 
		/// determine whether the format of the given name is valid.
		/// </para>
		/// </remarks>
		protected bool SetName(string newName)
		{
			// Null is rejected before the permission check, unlike AcfJump where it is checked
			// after.
			if (newName == null)
				throw new ArgumentNullException("newName");

			// Check Edit permission
			if (!DemandFeature("SetName", AcfControlFeatures.EditLanguageContainer, AcfFeatureArgs.Empty))
				return false;

			// Check for NOP
			if (newName.Equals(this._name))
				return false;

			// Validate format
			ValidateNameFormat(newName);

			// rename this element
			this._name = newName;

			// True tells the Name setter to raise a change notification; false means nothing
			// changed.
			return true;
		}

		protected override IAcfValue GetValueCore()
		{
			return AcfValue.NoValue;
		}

		/// <summary>
		/// Gets or sets the name of this element.
		/// </summary>
		/// <value>
		/// A string value which is the name of this element. A name
		/// is a unique string in the context this element is being used. 
		/// </value>
		public string Name
		{
			get
			{
				lock (SyncRoot)
					return GetName();
			}
			set
			{
				// Only the rename is locked; there is no changing notification, and the changed
				// notification is raised outside the lock.
				lock (SyncRoot)
					if (!SetName(value))
						return;

				this.NotifyPropertyChanged("Name");
			}
		}

		/// <summary>
		/// Gets the fully qualified name of this element.
		/// </summary>
		/// <value>
		/// A string object which represents a path like qualified name
		/// for this element.
		/// </value>
		public string FullName
		{
			// Same as Name here: the fully qualified form is just the plain name.
			get
			{
				lock (SyncRoot)
					return GetName();
			}
		}
	}
}
