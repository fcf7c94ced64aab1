/*
 * Wraps an IIsa5DefinedWord as a dictionary-editor element, with word, equivalent and comment
 * reads and writes going straight to the wrapped object. The wrapped object also acts as alternate
 * service provider, Aam viewpoint and validator source. Property changes it raises are re-raised
 * from this element, through a subscription made in the constructor and dropped in Dispose.
 * Property grids see the element through a descriptor set built once from the type's properties
 * and cached.
 */
using System.ComponentModel;
using System.Diagnostics;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.ComponentModel.PropertyDescriptors;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Viewpoints.Dictionary.TypeDescriptors;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary
{
	[TypeDescriptionProvider( typeof( SingleTypeDescriptionProvider<DefinedWordDescriptor, DefinedWord> ) )]
	[DebuggerDisplay( "{Word}" )]
	public class DefinedWord : ServiceProviderElement, IAcfDefinedWord, IIsa5DefinedWordProperties, ICustomTypeDescriptor
	{
		/// <summary>
		/// Backing object for the name, equivalent, comment and full name; set once in the
		/// constructor.
		/// </summary>
		private readonly IIsa5DefinedWord _definedWord;
		/// <summary>
		/// Built by the first GetProperties call and returned unchanged by every later call.
		/// </summary>
		private PropertyDescriptorCollection	_customPropertyDescriptorsCollection;

		public DefinedWord( IIsa5DefinedWord definedWord )
		{
			_definedWord = definedWord;
			AlternateServiceProvider = definedWord;

			// Paired with the unsubscribe in Dispose; OnPropertyChanged then forwards only changes
			// whose sender is the wrapped word.
			SubscribeToListenerPropertyChanged( definedWord, null );
		}

		protected override bool HasViewpointCore( System.Guid viewpoint )
		{
			// Only these two viewpoints are reported; Aam is answered from the wrapped word, and
			// DictionaryEditor falls through to the base lookup.
			return ( viewpoint == AcfViewpoint.DictionaryEditor ) ||
						 ( viewpoint == AcfViewpoint.Aam );
		}

		protected override object GetViewpointCore( System.Guid viewpoint )
		{
			if( viewpoint == AcfViewpoint.Aam )
				return _definedWord;

			return base.GetViewpointCore( viewpoint );
		}

		protected override AcfElementStatus GetStatusCore()
		{
			// With no parent, or when either lookup does not yield an IAcfElement, the root check
			// is skipped and the base status applies.
			var libElement = ( Parent != null ) ? ( (IAcfViewpointProvider)Parent ).GetViewpoint( AcfViewpoint.Aam ) as IAcfElement : null;
			var element = GetViewpoint( AcfViewpoint.Aam ) as IAcfElement;

			// Warning is returned only when both Aam objects exist and their Root values are
			// different objects.
			if( ( libElement != null ) &&
					( element != null ) &&
					( libElement.Root != element.Root ) )
			{
				return AcfElementStatus.Warning;
			}

			return base.GetStatusCore();
		}

		protected override IAcfValidator CreateValidatorCore()
		{
			// Direct cast: the wrapped word must implement IAcfVerifiablePart, or this throws
			// InvalidCastException.
			return ( (IAcfVerifiablePart)_definedWord ).Validator;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				UnSubscribeFromListenerPropertyChanged( _definedWord, null );

			base.Dispose( disposing );
		}

		#region IAcfDefinedWord Members

		public string Word
		{
			get
			{
				return ( _definedWord ).Name;
			}
			set
			{
				( _definedWord ).Name = value;
			}
		}

		public string Equivalent
		{
			get { return ( _definedWord ).Equivalent; }
			set { ( _definedWord ).Equivalent = value; }
		}

    protected override string GetCommentCore()
    {
      return ( _definedWord ).Comment;
    }

    protected override void SetCommentCore( string comment )
    {
      // Null is stored as an empty string, so the wrapped word never receives a null comment from
      // this setter.
      if( comment == null )
        comment = string.Empty;

      ( _definedWord ).Comment = comment;
    }
		#endregion

		#region Explicit IAcfDefinedWord Members

		/// <summary>
		/// Through the IAcfDefinedWord interface, the equivalent reads as empty and writes are
		/// discarded; only the public Equivalent property reaches the wrapped word.
		/// </summary>
		string IAcfDefinedWord.Equivalent
		{
			get { return string.Empty; }
			set {}
		}

		#endregion

		#region Explicit IAcfNamedPart Members

		string IAcfNamedPart.Name
		{
			get
			{
				return ( _definedWord ).Name;
			}
			set
			{
				( _definedWord ).Name = value;
			}
		}

		string IAcfNamedPart.FullName
		{
			get
			{
				return ( _definedWord ).FullName;
			}
		}

		#endregion

		/// <summary>
		/// Changes from any other sender are ignored; those from the wrapped word are re-raised
		/// under the same property name.
		/// </summary>
		protected override void OnPropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			if( sender == _definedWord )
				OnHomologousPropertyChanged( sender, e );
		}

		void OnHomologousPropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			NotifyPropertyChanged( e.PropertyName );
		}

		#region ICustomTypeDescriptor Members

		public AttributeCollection GetAttributes()
		{
			return null;
		}

		public string GetClassName()
		{
			return ( _definedWord ).FullName;
		}

		public string GetComponentName()
		{
			return GetType().Name;
		}

		public TypeConverter GetConverter()
		{
			return null;
		}

		public EventDescriptor GetDefaultEvent()
		{
			return null;
		}

		/// <summary>
		/// GetProperties calls this once per property of the runtime type, so an override changes
		/// how every cached descriptor wraps its base descriptor.
		/// </summary>
		public virtual PropertyDescriptor GetCustomPropertyDescriptor( object instance, PropertyDescriptor basePropertyDescriptor, string propertyName, string propertyDisplayName )
		{
			return new PropertyDescriptorElementViewPoint( instance, basePropertyDescriptor, propertyName, propertyDisplayName );
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return null;
		}

		public object GetEditor( System.Type editorBaseType )
		{
			return null;
		}

		public EventDescriptorCollection GetEvents( System.Attribute[] attributes )
		{
			return null;
		}

		public EventDescriptorCollection GetEvents()
		{
			return null;
		}

		public PropertyDescriptorCollection GetProperties( System.Attribute[] attributes )
		{
			// The attributes filter is not applied; whatever the filter, the set built on the
			// first call is returned.
			if( _customPropertyDescriptorsCollection == null )
			{
				var propertiesList = new System.Collections.Generic.List<PropertyDescriptor>();
				// Queries by type rather than by instance, so the descriptors come from the type's
				// registered description provider instead of calling back into this method.
				var propertyDescriptorCollection = TypeDescriptor.GetProperties( GetType() );
				PropertyDescriptor basePropertyDescriptor;

				foreach( var obj in propertyDescriptorCollection )
				{
					basePropertyDescriptor = obj as PropertyDescriptor;

					if( basePropertyDescriptor == null )
					{
						throw new System.InvalidCastException();
					}

					propertiesList.Add(
            GetCustomPropertyDescriptor(
              this,
              basePropertyDescriptor,
              basePropertyDescriptor.Name,
              basePropertyDescriptor.DisplayName
            )
          );
				}

				_customPropertyDescriptorsCollection = new PropertyDescriptorCollection( propertiesList.ToArray() );
			}

			return _customPropertyDescriptorsCollection;
		}

		public PropertyDescriptorCollection GetProperties()
		{
			return GetProperties( null );
		}

		/// <summary>
		/// Descriptor reads and writes target this element, which passes them on to the wrapped
		/// word.
		/// </summary>
		public object GetPropertyOwner( PropertyDescriptor pd )
		{
			return this;
		}
		#endregion
	}
}
