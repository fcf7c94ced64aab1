/*
 * Extends the elementary value for values inside a body. Before a string write is stored, it is
 * checked against the data type, an optional extra validation type and, for function block inputs,
 * one extra rule; afterwards the owning element is told to resynchronize its text. A value may be
 * bound to a field, whose data type then replaces any other. Whether the value is an input is
 * computed once from that field and cached. In complex-wiring mode, text is stored and read back
 * raw, without base-class formatting or data type validation.
 */
namespace ZalveLia.ObviFen.Control
{
	using System;
	using System.Collections.ObjectModel;
	using Acf;
	using Acf.Control;
	using Acf.Core.Authoring;
	using ZalveLia.Acf;
	using ZalveLia.Acf.Control;
	using ZalveLia.Acf.Control.Iec61499;
	using ZalveLia.ObviFen;
	using ZalveLia.ObviFen.Aam.Util;
	using ZalveLia.ObviFen.Control;
	using ZalveLia.ObviFen.Control.Imperative;
	using ZalveLia.ObviFen.Core.Authoring;
	using ZalveLia.ObviFen.Globalization;

	public class Isa5SimpleBodyValue : Isa5ElementaryValue
	{
		/// <summary>
		/// Stays null until IsFbInput is first read. Nothing in this class resets it, so later
		/// changes to AssociatedField do not change the cached answer.
		/// </summary>
		private bool? _isFbInput;
		protected bool IsForComplexWiring;
		protected bool _validateDataType;
		protected IAcfDataType _dataTypeToUseForValidation;

		public IAcfField AssociatedField { get; protected set; }

		private bool IsFbInput
		{
			get
			{
				var isFbInput = _isFbInput;
				if(!isFbInput.HasValue)
				{
					return InitializeFbInput();
				}
				return isFbInput.GetValueOrDefault();
			}
		}


		internal virtual bool ValidateDataType
		{
			get
			{
				// Complex wiring always disables the data type check, whatever is stored in
				// _validateDataType.
				if(!IsForComplexWiring)
				{
					return _validateDataType;
				}
				return false;
			}
			set
			{
				_validateDataType = value;
			}
		}


		public virtual IAcfDataType DataTypeToUseForValidation
		{
			get
			{
				return _dataTypeToUseForValidation;
			}
			set
			{
				_dataTypeToUseForValidation = value;
			}
		}


		private bool InitializeFbInput()
		{
			_isFbInput = false;
			if(AssociatedField is IIsa5FunctionBlockField)
			{
				var temp0 = AssociatedField as IIsa5FunctionBlockField;
				// An input is a function block field whose adaptee variable exists and whose kind
				// is none of Output, InOut or ExternalOutput; any other kind counts as an input.
				if(temp0.AdapteeVariable != null && temp0.AdapteeVariable.Kind != AcfVariableKind.Output && (temp0.AdapteeVariable.Kind != AcfVariableKind.InOut && temp0.AdapteeVariable.Kind != AcfVariableKind.ExternalOutput))
				{
					_isFbInput = true;
				}
			}
			// Returns the same value as _isFbInput, which has just been set.
			bool? nullable = _isFbInput;
			if (!nullable.GetValueOrDefault())
			{
				return false;
			}

			return nullable != null;
		}


		public Isa5SimpleBodyValue(object coreValue, IAcfDataType valueType, bool isForComplexWiring)
			: base(coreValue, valueType)
		{
			_validateDataType = true;
			IsForComplexWiring = isForComplexWiring;
		}


		public Isa5SimpleBodyValue(object coreValue, IAcfDataType valueType)
			: base(coreValue, valueType)
		{
			_validateDataType = true;
		}


		public Isa5SimpleBodyValue(object coreValue)
			: base(coreValue)
		{
			_validateDataType = true;
		}


		public Isa5SimpleBodyValue(object coreValue, IAcfField field)
			: base(coreValue, field.DataType)
		{
			AssociatedField = field;
			_validateDataType = true;
		}


		public Isa5SimpleBodyValue(object coreValue, IAcfField field, bool isForComplexWiring)
			: base(coreValue, field.DataType)
		{
			AssociatedField = field;
			IsForComplexWiring = isForComplexWiring;
			_validateDataType = true;
		}


		protected override AcfElementStatus GetStatusCore()
		{
			// Values that are not FB inputs take the ordinary status of an element.
			if(!IsFbInput)
			{
				return base.GetStatusCore();
			}
			// FB inputs always report Informed, whatever the base status would be.
			return AcfElementStatus.Informed;
		}

		protected override IAcfValidator CreateValidatorCore()
		{
			return SimpleBodyValueValidator;
		}

		protected override string GetStringValueCore()
		{
			if(IsForComplexWiring)
			{
				// Complex wiring returns the stored value's own text, with no IEC literal
				// formatting.
				return Value.ToString();
			}

			return base.GetStringValueCore();
		}

		protected override void SetStringValueCore(string stringValue)
		{
			// Compares the raw input with the current rendered text. Writing abc to a STRING value
			// showing 'abc' is therefore not skipped here, but the base setter's own check then
			// skips the store.
			if(stringValue == GetStringValueCore())
			{
				return;
			}

			if(ValidateDataType)
			{
				Isa5SimpleBodyValueValidator.ValidateStringValue(DataType, stringValue);
			}

			if(DataTypeToUseForValidation != null)
			{
				Isa5SimpleBodyValueValidator.ValidateStringValue(DataTypeToUseForValidation, stringValue);

				if(IsFbInput)
				{
					bool isBool;
					// Applies only when DataTypeToUseForValidation is set. Only text that parses
					// as false passes; unparseable text or true raises the invalid-assignment
					// error for FB inputs.
					if(!Iec61131Bool.TryParse(stringValue, out isBool) || isBool)
					{
						var issues = new Collection<IAcfValidationResult>
										 {
											 new Isa5ValidationResult(this, String.Format(Validation.InvalidAssignation), false, stringValue)
										 };
						Isa5Validator.ThrowInvalidOperationExceptionOnFirstInvalidResult(issues);
					}
				}
			}

			if(IsForComplexWiring)
			{
				NotifyPropertyChanging(PropertiesNames.StringValue);
				SetValueCore(stringValue);
				NotifyPropertyChanged(PropertiesNames.StringValue);
			}
			else
			{
				base.SetStringValueCore(stringValue);
			}

			// Runs after every write that gets past the first check, even when the base setter
			// stored nothing.
			PropagateCurrentStringValue(Parent);
		}


		protected override IAcfDataType GetDataTypeCore()
		{
			if(AssociatedField == null)
			{
				return base.GetDataTypeCore();
			}

			return AssociatedField.DataType;
		}


		protected virtual void PropagateCurrentStringValue(IAcfElement owner)
		{
			if(owner is IIsa5StringValueSynchronizer)
			{
				((IIsa5StringValueSynchronizer) owner).SynchronizeStringValue();
			}
		}
	}
}
