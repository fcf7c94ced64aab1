using System;
using System.ComponentModel;
using ZalveLia.Acf.Internal.ComponentModel;

namespace ZalveLia.ObviFen.ComponentModel.PropertyDescriptors
{
	/// <summary>
	/// This property descriptor returns a new name and the base descriptor busines for other services.
	/// </summary>
	public class BasePropertyDescriptor : PropertyDescriptor, IAcfResourceManagerInfoProvider
	{
		// Base descriptor
		protected readonly PropertyDescriptor _baseDescriptor = null;

		// New descriptor name
		private readonly string _propertyName;
		private readonly string _displayName;
		private readonly string _description;
		private readonly string _category;
		/// <summary>
		/// Falls back to the wrapped descriptor's resource manager type when none is given.
		/// </summary>
		private readonly Type _typeOfResourceManager;

		#region "Constructors"

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="baseDescriptor">
		/// Required base descriptor.
		/// </param>
		/// <param name="propertyName">
		/// Propety name that will be used to constructs the Name. If null, the base name
		/// is used instead.
		/// </param>
		/// <param name="displayName">
		/// Value that will be returned by the <see cref="PropertyDescriptor.DisplayName">DisplayName</see> property.
		/// If null, the base value is used instead.
		/// </param>
		/// <param name="description">
		/// Value that will be returned by the <see cref="PropertyDescriptor.Description">Description</see> property.
		/// If null, the base value is used instead.
		/// </param>
		/// <param name="category">
		/// Value that will be returned by the <see cref="PropertyDescriptor.Category">Category</see> property.
		/// If null, the base value is used instead.
		/// </param>
		public BasePropertyDescriptor(PropertyDescriptor baseDescriptor, string propertyName, string displayName, string description, string category, Type resourceManager)
			: base(baseDescriptor)
		{
			// Base descriptor
			_baseDescriptor = baseDescriptor;

			// New name
			_propertyName = propertyName;
			_displayName = displayName;
			_description = description;
			_category = category;
			_typeOfResourceManager = resourceManager;

			// Only a wrapped descriptor that exposes its own resource manager type can fill this
			// in; otherwise it stays null.
			if(_typeOfResourceManager == null)
			{
				var i = _baseDescriptor as IAcfResourceManagerInfoProvider;
				if (i != null)
				{
					_typeOfResourceManager = i.ResourceManagerType;
				}
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="baseDescriptor">
		/// Required base descriptor.
		/// </param>
		/// <param name="propertyName">
		/// Propety name that will be used to constructs the Name. If null, the base name
		/// is used instead.
		/// </param>
		/// <param name="displayName">
		/// Value that will be returned by the <see cref="PropertyDescriptor.DisplayName">DisplayName</see> property.
		/// If null, the base value is used instead.
		/// </param>
		/// <param name="description">
		/// Value that will be returned by the <see cref="PropertyDescriptor.Description">Description</see> property.
		/// If null, the base value is used instead.
		/// </param>
		/// <param name="category">
		/// Value that will be returned by the <see cref="PropertyDescriptor.Category">Category</see> property.
		/// If null, the base value is used instead.
		/// </param>
		public BasePropertyDescriptor(PropertyDescriptor baseDescriptor, string propertyName, string displayName, string description, string category)
			: this(baseDescriptor, propertyName, displayName, description, category, null)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="baseDescriptor">
		/// Required base descriptor.
		/// </param>
		/// <param name="propertyName">
		/// Propety name that will be used to constructs the Name. If null, the base name
		/// is used instead.
		/// </param>
		/// <param name="displayName">
		/// Value that will be returned by the <see cref="PropertyDescriptor.DisplayName">DisplayName</see> property.
		/// If null, the base value is used instead.
		/// </param>
		/// <param name="description">
		/// Value that will be returned by the <see cref="PropertyDescriptor.Description">Description</see> property.
		/// If null, the base value is used instead.
		/// </param>
		public BasePropertyDescriptor(PropertyDescriptor baseDescriptor, string propertyName, string displayName, string description)
			: this(baseDescriptor, propertyName, displayName, description, null)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="baseDescriptor">
		/// Required base descriptor.
		/// </param>
		/// <param name="propertyName">
		/// Propety name that will be used to constructs the Name. If null, the base name
		/// is used instead.
		/// </param>
		/// <param name="displayName">
		/// Value that will be returned by the <see cref="PropertyDescriptor.DisplayName">DisplayName</see> property.
		/// If null, the base value is used instead.
		/// </param>
		public BasePropertyDescriptor(PropertyDescriptor baseDescriptor, string propertyName, string displayName)
			: this(baseDescriptor, propertyName, displayName, null)
		{
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="baseDescriptor">
		/// Required base descriptor.
		/// </param>
		/// <param name="propertyName">
		/// Propety name that will be used to constructs the Name. If null, the base name
		/// is used instead.
		/// </param>
		public BasePropertyDescriptor(PropertyDescriptor baseDescriptor, string propertyName)
			: this(baseDescriptor, propertyName, null)
		{
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="baseDescriptor">
		/// Required base descriptor.
		/// </param>
		public BasePropertyDescriptor(PropertyDescriptor baseDescriptor)
			: this(baseDescriptor, null)
		{
		}

		#endregion


		/// <summary>
		/// Base descriptor
		/// </summary>
		/// <value>Returns a <see cref="PropertyDescriptor"/> value.</value>
		public PropertyDescriptor BaseDescriptor
		{
			get
			{
				return _baseDescriptor;
			}
		}

		/// <summary>
		/// The overrides below let a null constructor argument fall back to the value the base copy
		/// took from the wrapped descriptor.
		/// </summary>
		public override string Name
		{
			get
			{
				return _propertyName ?? base.Name;
			}
		}

		public override string DisplayName
		{
			get
			{
				return _displayName ?? base.DisplayName;
			}
		}

		public override string Description
		{
			get
			{
				return _description ?? base.Description;
			}
		}

		public override string Category
		{
			get
			{
				return _category ?? base.Category;
			}
		}

		// Wrap all accesses and calls to the underlying property member.


		public override Type PropertyType
		{
			// Type, access and value calls go to the wrapped descriptor rather than the copied
			// attributes, so its own behaviour is kept.
			get { return _baseDescriptor.PropertyType; }
		}

		public override bool CanResetValue(object component)
		{
			return _baseDescriptor.CanResetValue(component);
		}

		public override Type ComponentType
		{
			get { return _baseDescriptor.ComponentType; }
		}

		public override object GetValue(object component)
		{
			// A plain wrapped descriptor gets no string component and returns null instead; a
			// nested wrapper is passed the string so it can apply this rule itself.
			if ((!(_baseDescriptor is BasePropertyDescriptor)) && component is string)
				return null;
			return _baseDescriptor.GetValue(component);
		}

		public override bool IsReadOnly
		{
			get { return _baseDescriptor.IsReadOnly; }
		}

		public override void ResetValue(object component)
		{
			_baseDescriptor.ResetValue(component);
		}

		public override void SetValue(object component, object value)
		{
			_baseDescriptor.SetValue(component, value);
		}

		public override bool ShouldSerializeValue(object component)
		{
			return _baseDescriptor.ShouldSerializeValue(component);
		}

		/// <summary>
		/// Null when neither this descriptor nor the wrapped one supplies a resource manager type.
		/// </summary>
		public Type ResourceManagerType
		{
			get { return _typeOfResourceManager; }
		}

	}
}
