/*
 * Resolves the right side of a dotted access against the variable on its left and validates it.
 * The result is a volatile proxy parented to the left variable, chosen in a fixed order: first a
 * bit of an integer, time or bit-string value, then a member of a POU instance, then a field of a
 * structured type. Name lookups ignore case. Validation adds a bit-number range check for bit
 * accesses on top of the base checks.
 */
namespace ZalveLia.ObviFen.Control.Imperative
{
	using Acf;
	using Acf.Control;
	using Acf.Control.Imperative;
	using Acf.Core.Authoring;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using ZalveLia.ObviFen.Control;

	public class Isa5FieldAccess : Isa5VariableAccess, IAcfFieldAccess
	{
		/// <summary>
		/// The left-hand access. Every resolution path reads its Variable, so it must be set via
		/// Left before references are updated.
		/// </summary>
		private IAcfVariableAccess _leftAccess;

		protected override void UpdateVariableReference(IAcfSymbolicElementTable symbolsTable, string expressionText)
		{
			// The result is null when the left side is unresolved or when no bit, member or field
			// matches the name.
			Variable = TryCreateAllocatedVariable(symbolsTable, expressionText);
		}

		protected override bool IsLiteral()
		{
			return false;
		}

		/// <summary>
		/// Null until both the left access and its variable are present.
		/// </summary>
		protected IAcfVariable LeftVariable
		{
			get
			{
				if (IsValidLeftVariable())
				{
					return _leftAccess.Variable;
				}
				return null;
			}
		}

		private IAcfField TryGetStructureField(string fieldName)
		{
			if (!IsValidLeftVariableDataType())
			{
				return null;
			}

			if (!(_leftAccess.Variable.DataType is IAcfFieldCollectionProvider))
			{
				return null;
			}

			// Matches case-insensitively, so "Speed" finds a field named "SPEED". Returns null if
			// nothing matches or if the type exposes no fields.
			return ((IAcfFieldCollectionProvider)_leftAccess.Variable.DataType).Fields.FirstOrDefault(dataTypeField => dataTypeField.Name.Equals(fieldName, StringComparison.OrdinalIgnoreCase));
		}

		private IAcfVariable TryCreateAllocatedVariable(IAcfSymbolicElementTable symbolsTable, string name)
		{
			if (!IsValidLeftVariable())
			{
				return null;
			}

			if (!IsValidLeftVariableDataType())
			{
				return null;
			}

			// Bit access takes precedence over every other lookup: on a DINT, ".3" becomes bit 3
			// rather than a field lookup.
			if (IsValidDataTypeForBitAccess(Left.DataType))
			{
				return CreateBitFieldVariable(symbolsTable, name);
			}

			var functionBlockVariable = TryGetPouInstanceTypeVariable(name);

			if (functionBlockVariable != null)
			{
				return CreateFunctionBlockTypeFieldVariable(functionBlockVariable);
			}

			IAcfField structureField = TryGetStructureField(name);

			if (structureField != null)
			{
				return CreateStructureFieldVariable(structureField);
			}

			return null;
		}

		/// <summary>
		/// Searches every variable in all of the POU's collections and returns the first whose name
		/// matches, ignoring case.
		/// </summary>
		private IAcfVariable TryGetPouInstanceTypeVariable(string variableName)
		{
			if (_leftAccess.Variable.DataType.StandardDataType != AcfStandardDataType.AnyPouInstance)
			{
				return null;
			}

			var pouInstanceType = _leftAccess.Variable.DataType as IAcfPouInstanceType;

			if (pouInstanceType == null)
			{
				return null;
			}

			var subCollectionVariables =
				pouInstanceType.Pou.GetCollections().SelectMany(
					subCollection => subCollection.BindingList.OfType<IAcfVariable>(), (subCollection, pouVariable) => pouVariable);

			var functionBlockVariable =
				subCollectionVariables.FirstOrDefault(
					pouVariable => pouVariable.Name.Equals(variableName, StringComparison.OrdinalIgnoreCase));

			if (functionBlockVariable == null)
			{
				// Le FB appartient à une collection et n'a pas encore été validé
				var fbPou = (Isa5Pou)pouInstanceType.Pou;
				// The collections are queried again after initialization, since the first query
				// may have run before they were filled.
				fbPou.InitiliazeLangageContainersWithoutPassword();

				subCollectionVariables =
					pouInstanceType.Pou.GetCollections().SelectMany(
						subCollection => subCollection.BindingList.OfType<IAcfVariable>(),
						(subCollection, pouVariable) => pouVariable);

				functionBlockVariable =
					subCollectionVariables.FirstOrDefault(
						pouVariable => pouVariable.Name.Equals(variableName, StringComparison.OrdinalIgnoreCase));
			}

			return functionBlockVariable;
		}

		private bool IsValidLeftVariable()
		{
			return _leftAccess != null && _leftAccess.Variable != null;
		}

		private bool IsValidLeftVariableDataType()
		{
			return IsValidLeftVariable() && _leftAccess.Variable.DataType != null;
		}

		private static bool IsValidDataTypeForBitAccess(IAcfDataType dataType)
		{
			if (dataType == null)
			{
				return false;
			}

			// These thirteen types allow bit access; any other standard type falls to default.
			switch (dataType.StandardDataType)
			{
				case AcfStandardDataType.SInt:
				case AcfStandardDataType.Int:
				case AcfStandardDataType.DInt:
				case AcfStandardDataType.LInt:
				case AcfStandardDataType.LTime:
				case AcfStandardDataType.USInt:
				case AcfStandardDataType.UInt:
				case AcfStandardDataType.UDInt:
				case AcfStandardDataType.ULInt:
				case AcfStandardDataType.Byte:
				case AcfStandardDataType.Word:
				case AcfStandardDataType.DWord:
				case AcfStandardDataType.LWord:
					{
						return true;
					}
				default:
					{
						return false;
					}
			}
		}

		private IAcfVariable CreateFunctionBlockTypeFieldVariable(IAcfVariable functionBlockVariable)
		{
			using (CreateNotificationSuspendToken())
			{
				// A POU member proxy keeps the member's name, type, initial value, kind and
				// status, but takes its access rights from the instance variable.
				var proxy = new Isa5VolatileVariable
				{
					Name = functionBlockVariable.Name,
					DataType = functionBlockVariable.DataType,
					InitialValue = functionBlockVariable.InitialValue,
					AccessRights = _leftAccess.Variable.AccessRights,
					Kind = functionBlockVariable.Kind,
				};

				proxy.SetStatus(functionBlockVariable.Status);

				proxy.Parent = _leftAccess.Variable;

				return proxy.GetProxy();
			}
		}

		private IAcfVariable CreateStructureFieldVariable(IAcfField structureField)
		{
			using (CreateNotificationSuspendToken())
			{
				var proxy = new Isa5VolatileVariable
							{
								Name = structureField.Name, 
								DataType = structureField.DataType,
								Kind = _leftAccess.Variable.Kind,
								AccessRights = _leftAccess.Variable.AccessRights
							};

				// Unlike the member proxy, status comes from this access itself, while kind and
				// access rights come from the left variable.
				proxy.SetStatus(Status);

				proxy.Parent = _leftAccess.Variable;

				return proxy.GetProxy();
			}
		}

		private IAcfVariable CreateBitFieldVariable(IAcfSymbolicElementTable symbolsTable, string bitFieldName)
		{
			using (CreateNotificationSuspendToken())
			{
				// A bit proxy is named by the bit-number text and typed as the BOOL found in the
				// symbols table. It shares the left variable's kind, access rights and channel,
				// and no status is set on it.
				var proxy = new Isa5VolatileVariable
							{
								Name = bitFieldName,
								AccessRights = _leftAccess.Variable.AccessRights,
								DataType = symbolsTable.Find<IAcfDataType>("BOOL"),
								Kind = _leftAccess.Variable.Kind,
								Parent = _leftAccess.Variable,
								Channel = _leftAccess.Variable.Channel,
							};

				return proxy.GetProxy();
			}
}

		/// <summary>
		/// Joins two names with a dot: "motor" and "speed" give "motor.speed".
		/// </summary>
		protected static string MakeComposite(string left, string right)
		{
			return string.Format("{0}.{1}", left, right);
		}


		protected override void FillWithErrorsCore(ICollection<IAcfValidationResult> results)
		{
			// Base checks run first; the bit-range check only adds to them.
			base.FillWithErrorsCore(results);

			if (IsValidDataTypeForBitAccess(Left.DataType))
			{
				if (!IsValidBitFieldNameForBitAccess())
				{
					var errorDetail = Globalization.Validation.ErrorBitNumberOutOfRange;
					results.Add(new AcfValidationResult(this, errorDetail, false));
				}
			}
}

		private bool IsValidBitFieldNameForBitAccess()
		{
			byte indexOfLastBit;

			// Maps each bit-capable type to its highest bit index, from 63 for the 64-bit types
			// down to 7 for the 8-bit ones.
			switch (Left.DataType.StandardDataType)
			{
				case AcfStandardDataType.LInt:
				case AcfStandardDataType.LTime:
				case AcfStandardDataType.ULInt:
				case AcfStandardDataType.LWord:
					{
						indexOfLastBit = 63;
						break;
					}
				case AcfStandardDataType.DInt:
				case AcfStandardDataType.UDInt:
				case AcfStandardDataType.DWord:
					{
						indexOfLastBit = 31;
						break;
					}
				case AcfStandardDataType.Int:
				case AcfStandardDataType.UInt:
				case AcfStandardDataType.Word:
					{
						indexOfLastBit = 15;
						break;
					}
				case AcfStandardDataType.SInt:
				case AcfStandardDataType.USInt:
				case AcfStandardDataType.Byte:
					{
						indexOfLastBit = 7;
						break;
					}
				default:
					{
						return false;
					}
			}

			// The field text must parse as a byte, so "-1" or "256" fail outright. On a DINT, "31"
			// passes and "32" reports ErrorBitNumberOutOfRange.
			if (byte.TryParse(Reference, out byte indexOfBit))
			{
				if (indexOfBit <= indexOfLastBit)
				{
					return true;
				}
			}
			return false;
		}

		#region Members for IAcfFieldAccess

		public IAcfExpression Left
		{
			get { return _leftAccess; }
			set { _leftAccess = (IAcfVariableAccess)value; }
		}
		#endregion

		#region Overrides of Object
		/// <summary>
		/// The cheap checks come first: same reference, null, then differing hash code. The other
		/// object must also be a field access before base equality decides.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(obj, this))
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			if (obj.GetHashCode() != GetHashCode())
			{
				return false;
			}

			var accss = obj as IAcfFieldAccess;

			if (accss == null)
			{
				return false;
			}

			return base.Equals(obj);
		}
		/// <summary>
		/// Delegates to the base, so the hash-code shortcut in Equals agrees with base equality.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion
	}
}
