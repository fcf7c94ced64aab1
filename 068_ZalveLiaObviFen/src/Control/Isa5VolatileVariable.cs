/*
 * Holds a variable's whole state in its own fields: name, kind, data type, modifier, access
 * rights, address, alias, comment, order, category, status and attribute flags. Several setters
 * return early when the value is unchanged and otherwise queue a notification through
 * DeferPropertyChanged. The data type is created lazily as an undefined type on first read. An
 * element inside an array parent builds its full name from the parent symbolic element. Attributes
 * are revalidated against the status whenever either one is set and whenever attributes are read.
 */
using System;
using System.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.ComponentModel;
using static ZalveLia.ObviFen.Isa5Element;

namespace ZalveLia.ObviFen.Control {
	[TypeDescriptionProvider(typeof(TypeDescriptionProviderProxy))]
	public class Isa5VolatileVariable : Isa5Variable, IIsa5OrderedElement {
		private AcfVariableModifier _modifier;
		private IAcfDataType _dataType;
		private AcfVariableKind _kind;
		private string _userAddress;
		private string _alias;
		private string _comment;
		private string _name;
		private int _order;
		private IAcfCategory _category;
		private AcfReadWriteAccess _accessRights = AcfReadWriteAccess.ReadWrite;
		private AcfElementStatus _status = DefaultStatus;
		private int _attributes = Isa5AttributesUtility.DefaultVariableAttributes;

		/// <summary>
		/// Strings start empty; the getters still map null to empty because the setters accept
		/// null.
		/// </summary>
		public Isa5VolatileVariable() {
			_userAddress = string.Empty;
			_alias = string.Empty;
			_comment = string.Empty;
			_name = string.Empty;
			_order = 0;
			_category = Isa5VariableCategories.Normal;
		}
	
		#region Isa5Element Overrides

		protected override AcfElementStatus GetStatusCore() {
			return _status;
		}

		/// <summary>
		/// Grants every feature request, whatever the feature id or arguments.
		/// </summary>
		protected override bool DemandFeature( Guid featureId, IAcfFeatureArgs args ) {
			return true;
		}

		protected override bool GetIsDeletedCore() {
			// Deleted is tested as a flag, so a status such as Deleted combined with other bits
			// still counts as deleted.
			return ( ( _status & AcfElementStatus.Deleted ) == AcfElementStatus.Deleted );
		}

		public void SetStatus( AcfElementStatus status ) {
			_status = status;
			// Existing attributes are revalidated so that they match the new status.
			_attributes = Isa5AttributesUtility.ValidateAttributes( _attributes, _status );
		}

		internal void SetCategory( IAcfCategory category ) {
			_category = category;
		}

		protected override IAcfCategory GetCategory() {
			return _category;
		}

		#endregion

		#region Isa5Variable overrides

		protected override bool IsValidVariableKind( AcfVariableKind variableKind ) {
			return true;
		}

		protected override string GetNameCore() {
			return _name ?? string.Empty;
		}

		protected override void SetNameCore( string newName ) {
			_name = newName;
		}

		protected override string GetFullNameCore() {
			// Override the full name of element in array because its name is empty.
			var parentVariable = Parent as IAcfVariable;
			// Applies only when the parent is a variable whose data type is an array; any other
			// parent falls back to the base full name.
			if ( parentVariable != null && parentVariable.DataType != null && parentVariable.DataType.StandardDataType == AcfStandardDataType.Array ) {
				return GetAllocatedArrayVariableFullName();
			}
			return base.GetFullNameCore();
		}

		protected override AcfVariableKind GetKindCore() {
			return _kind;
		}

		protected override void SetKindCore( AcfVariableKind kind ) {
			_kind = kind;
		}

		protected override IAcfDataType GetDataType() {
			// A first read with no type stored creates and keeps an Isa5UndefinedDataType, so
			// later reads return that same instance.
			return _dataType ?? InitializeDataType();
		}

		protected override void SetDataType( IAcfDataType dataType ) {
			// Compared by reference, so a distinct but equivalent type object still replaces the
			// current one; GetDataType may create the undefined default here first.
			if ( ReferenceEquals( dataType, GetDataType() ) ) {
				return;
			}

			// ResetInitialValue runs while the old type is still stored, before the field is
			// replaced and the change is queued.
			ResetInitialValue();
			_dataType = dataType;
			DeferPropertyChanged( "DataType" );
		}

		protected override IAcfDataType InitializeDataType() {
			_dataType = GetInitialDataType();
			return _dataType;
		}

		#endregion

		#region Private

		/// <summary>
		/// Appends the name directly to the parent's full name with no separator: parent "Arr" and
		/// name "X" give "ArrX". A missing parent or an empty full name yields just the name.
		/// </summary>
		private string GetAllocatedArrayVariableFullName() {
			var fullName = string.Empty;

			var parent = GetParentSymbolicElement();
			if ( parent != null ) {
				fullName = parent.FullName;
			}
			if ( string.IsNullOrEmpty( fullName ) ) {
				return GetNameCore();
			}

			return fullName + GetNameCore();
		}

		private IAcfDataType GetInitialDataType() {
			return new Isa5UndefinedDataType();
		}

		#endregion

		protected override AcfReadWriteAccess GetAccessRights() {
			return _accessRights;
		}

		protected override void SetAccessRights( AcfReadWriteAccess accessRights ) {
			if ( accessRights == _accessRights ) {
				return;
			}

			_accessRights = accessRights;
			DeferPropertyChanged( "AccessRights" );
		}

		protected override AcfVariableModifier GetModifier() {
			return _modifier;
		}

		protected override void SetModifier( AcfVariableModifier modifier ) {
			if ( GetModifier() == modifier ) {
				return;
			}

			_modifier = modifier;
			DeferPropertyChanged( "Modifier" );
		}

		protected override string GetUserAddress() {
			return _userAddress ?? string.Empty;
		}

		protected override void SetUserAddress( string userAddress ) {
			// String equality here is by value, so null and empty count as different, and
			// switching between them queues a notification.
			if ( _userAddress == userAddress ) {
				return;
			}

			_userAddress = userAddress;
			DeferPropertyChanged( "UserAddress" );
		}

		protected override string GetAlias() {
			return _alias ?? string.Empty;
		}

		protected override void SetAlias( string alias ) {
			if ( _alias == alias ) {
				return;
			}

			_alias = alias;
			DeferPropertyChanged( "Alias" );
		}

		protected override void SetCommentCore( string newComment ) {
			_comment = newComment;
		}

		protected override string GetCommentCore() {
			return _comment ?? string.Empty;
		}

		#region IIsa5OrderedElement Members

		/// <summary>
		/// Both reads and writes lock SyncRoot, so order changes from different threads are
		/// serialized.
		/// </summary>
		public int Order {
			get {
				lock ( SyncRoot ) {
					return _order;
				}
			}
			set {
				lock ( SyncRoot ) {
					if ( value == _order ) {
						return;
					}

					_order = value;
					DeferPropertyChanged( "Order" );
				}
				// Runs after the lock is released, and only on a real change, because the equal
				// case returns inside the lock.
				NotifyPropertiesChanged();
			}
		}

		#endregion

		protected override int GetAttributesCore() {
			// Reading revalidates against the current Status and stores the result, so a getter
			// call can change _attributes.
			_attributes = Isa5AttributesUtility.ValidateAttributes( _attributes, Status );

			return _attributes;
		}

		protected override void SetAttributesCore( int attributes ) {
			// Incoming attributes are validated against the current Status before they are stored,
			// not stored raw.
			_attributes = Isa5AttributesUtility.ValidateAttributes( attributes, Status );
		}
	}
}
