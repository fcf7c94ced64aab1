/*
 * Shows a variable's stored details in a property grid as a fixed set of read-only entries. Each
 * getter reads straight from the inherited _field object. Entries are grouped into info, online
 * and other categories, and some use type converters to turn the value into display text. The
 * getters hold no state of their own, so each read reflects the field model's current values,
 * including the online physical and logical values.
 */
namespace ZalveLia.ObviFen.Viewpoints.Properties
{
	using ZalveLia;
	using ZalveLia.Acf;
	using ZalveLia.Acf.Control;
	using ZalveLia.ObviFen.Globalization;
	using ZalveLia.ObviFen.Viewpoints.Dictionary;
	using System;
	using System.ComponentModel;

	/// <summary>
	/// Every property overrides only its getter and carries ReadOnly(true), so a property grid
	/// shows each entry as not editable.
	/// </summary>
	public class VariableReadOnly : Variable
	{
		// Properties
		[SRIsa5.DescriptionAttribute("CommentElement"), SRIsa5.CategoryAttribute("CategoryInfo"), SRIsa5.DisplayNameAttribute("Comment"), ReadOnly(true)]
		public override string Comment
		{
			get
			{
				// Comment and Scope need only the AcfElement view of _field, while the other
				// getters cast to VariableFieldModel or IAcfVariable. A cast throws
				// InvalidCastException if _field is not of that type, and a null _field fails on
				// the member access.
				return ((AcfElement)base._field).Comment;
			}
		}

		[SRIsa5.DescriptionAttribute("VariableDataTypeDescription"), SRIsa5.CategoryAttribute("CategoryInfo"), SRIsa5.DisplayNameAttribute("VariableDataType"), ReadOnly(true), TypeConverter(typeof(ZalveLia.ObviFen.Viewpoints.Properties.Converters.Isa5DataTypeConverter))]
		public override IAcfDataType DataType
		{
			get
			{
				return ((VariableFieldModel)base._field).DataType;
			}
		}

		[SRIsa5.DescriptionAttribute("NameElement"), SRIsa5.CategoryAttribute("CategoryInfo"), SRIsa5.DisplayNameAttribute("Name"), ReadOnly(true)]
		public override string Name
		{
			get
			{
				return ((VariableFieldModel)base._field).Name;
			}
		}

		[SRIsa5.DescriptionAttribute("ScopeDescription"), SRIsa5.CategoryAttribute("CategoryInfo"), SRIsa5.DisplayNameAttribute("Scope"), TypeConverter(typeof(Converters.Isa5ScopeConverter)), ReadOnly(true)]
		public override IAcfElement Scope
		{
			get
			{
				// Scope is the element's Parent, meaning whatever contains the variable, and
				// Isa5ScopeConverter turns it into display text.
				return ((AcfElement)base._field).Parent;
			}
		}

		[SRIsa5.DisplayNameAttribute("PhysicalValue"), ReadOnly(true), SRIsa5.CategoryAttribute("CategoryOnline"), SRIsa5.DescriptionAttribute("PhysicalValueDescription")]
		public override string PhysicalValue
		{
			get
			{
				// PhysicalValue and LogicalValue return the model's text forms of the values, not
				// typed values.
				return ((VariableFieldModel) this._field).TextPhysicalValue;
			}
		}

		[SRIsa5.DisplayNameAttribute("LogicalValue"), ReadOnly(true), SRIsa5.CategoryAttribute("CategoryOnline"), SRIsa5.DescriptionAttribute("LogicalValueDescription")]
		public override string LogicalValue
		{
			get
			{
				return ((VariableFieldModel) this._field).TextLogicalValue;
			}
		}

		[SRIsa5.DescriptionAttribute("LockDescription"), ReadOnly(true), SRIsa5.CategoryAttribute("CategoryOnline"), SRIsa5.DisplayNameAttribute("Lock")]
		public override bool Lock
		{
			get
			{
				return ((VariableFieldModel) this._field).Lock;
			}
		}

		[SRIsa5.DisplayNameAttribute("VariableAlias"), ReadOnly(true), SRIsa5.DescriptionAttribute("VariableAliasDescription"), SRIsa5.CategoryAttribute("CategoryInfo")]
		public override string Alias
		{
			get
			{
				return ((VariableFieldModel) this._field).Alias;
			}
		}

		[SRIsa5.DescriptionAttribute("VariableDirectionDescription"), ReadOnly(true), SRIsa5.CategoryAttribute("CategoryOther"), SRIsa5.DisplayNameAttribute("VariableDirection"), TypeConverter(typeof(ZalveLia.ObviFen.Viewpoints.Properties.Converters.Isa5VariableKindConverter))]
		public override AcfVariableKind Direction
		{
			get
			{
				// Direction is read through the IAcfVariable interface as its Kind and displayed
				// through Isa5VariableKindConverter.
				return ((IAcfVariable)base._field).Kind;
			}
		}

		[SRIsa5.CategoryAttribute("CategoryOther"), SRIsa5.DescriptionAttribute("DimensionDescription"), SRIsa5.DisplayNameAttribute("Dimension"), ReadOnly(true)]
		public override string Dimension
		{
			get
			{
				return ((VariableFieldModel)base._field).Dimension;
			}
		}

		[ReadOnly(true), SRIsa5.DisplayNameAttribute("Attribute"), SRIsa5.CategoryAttribute("CategoryOther"), SRIsa5.DescriptionAttribute("AttributeDescription"), TypeConverter(typeof(ZalveLia.ObviFen.Viewpoints.Properties.Converters.Isa5ReadWriteAccessConverter))]
		public override ZalveLia.Acf.Core.Authoring.AcfReadWriteAccess Attribute
		{
			get
			{
				return ((VariableFieldModel) this._field).Attribute;
			}
		}

		[SRIsa5.CategoryAttribute("CategoryOther"), SRIsa5.DescriptionAttribute("InitialValueDescription"), ReadOnly(true), SRIsa5.DisplayNameAttribute("InitialValue")]
		public override string TextInitialValue
		{
			get
			{
				// The initial value is likewise returned as the model's text rather than as a
				// typed value.
				return ((VariableFieldModel) this._field).TextInitialValue;
			}
		}
	}
}
