/*
 * Encodes a reference to another parameter, given as slot, parameter number and optional bit, as
 * one number, and decodes that number into a display name. NumericValue packs slot × 10000 +
 * parameter, then × 100 + bit when a bit is used; the uint constructor reverses this. The item and
 * packed-value constructors build the name from the target item or by looking it up through the
 * node's port. The string constructor makes a display-only, invalid instance.
 */
using System;
using System.Globalization;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;


namespace LORLEVEX.Model.DPI.BasicParameters
{
	public class DpiIndirect
	{
		private byte m_slotNumber;
		private int m_parameterNumber;
		private byte? m_bitNumber;
		private String m_name;

		/// <summary>
		/// Slot multiplier; the parameter number fills the four decimal digits below it.
		/// </summary>
		private const uint s_ParamOffset = 10000;
		/// <summary>
		/// Multiplier applied after slot and parameter when a bit is encoded, leaving two decimal
		/// digits for the bit.
		/// </summary>
		private const uint s_BitOffset = 100;

		public override string ToString()
		{
			return m_name;
		}

		public override bool Equals(object obj)
		{
			DpiIndirect item = (obj as DpiIndirect);
			if (item == null)
				return false;

			// Identity is slot, parameter and bit only; the name and ParameterItem don't count.
			// This matches GetHashCode.
			return (m_slotNumber == item.m_slotNumber)
				&& (m_parameterNumber == item.m_parameterNumber)
				&& ((m_bitNumber.HasValue ? (int?)m_bitNumber.Value : null) == (item.m_bitNumber.HasValue ? (int?)item.m_bitNumber.Value : null));
		}

		public override int GetHashCode()
		{
			return IntHashAlgorithm.GetHashCode(m_slotNumber, m_parameterNumber, m_bitNumber);
		}

		public Datum<DpiParameterData> InternalValue
		{
			get
			{
				uint data = this.NumericValue;
				return new Datum<DpiParameterData>(new DpiInteger(data),
					data.ToString(CultureInfo.CurrentCulture),
					data, 
					DateTime.MinValue);
			}
		}

		public uint NumericValue
		{
			get
			{
				// Invalid (display-only) instances encode as 0, the same number as a disabled
				// reference.
				if (m_parameterNumber < 0)
					return 0;

				// Example: slot 2, parameter 150 gives 20150; with bit 3 it becomes 20150 × 100 +
				// 3 = 2015003.
				uint data = (uint)m_slotNumber * s_ParamOffset + (ushort)m_parameterNumber;

				//copy the bit value if we have one.
				if (m_bitNumber.HasValue)
					data = data * s_BitOffset + m_bitNumber.Value;

				return data;
			}
		}

        public Datum<DpiParameterData> ScaledValue
        {
            get
            {
                Datum<DpiParameterData> value = this.InternalValue;
                byte decimalValue = 0;
                // A bit reference is scaled with 2 decimal places and carried as a double variant;
                // otherwise it uses 0 places and a long variant.
                if (m_bitNumber.HasValue)
                    decimalValue = 2;
                DpiParameterData data = value.Value.ScaleValue(1, 1, 1, 0, decimalValue);
                return new Datum<DpiParameterData>(data, m_name, 
					m_bitNumber.HasValue ? new DatumVariant(data.GetValueAsDouble()) : new DatumVariant((long)data.GetUIntToWrite()), DateTime.MinValue);
            }
        }


		public bool BitValueIsUsed
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_bitNumber.HasValue; }
		}

		public bool IsDisabled
		{
			[System.Diagnostics.DebuggerStepThrough]
			get 
			{
				return ((m_slotNumber == 0) && (m_parameterNumber == 0));
			}
		}

		public IDpiBasicParameterItem ParameterItem
		{
			get;
			private set;
		}

		public byte Slot
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_slotNumber; }
		}

		public ushort Parameter
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return (ushort)m_parameterNumber; }
		}

		public byte Bit
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns 0 when no bit is used, so check BitValueIsUsed to tell this apart from
				// bit 0.
				if (m_bitNumber.HasValue)
					return m_bitNumber.Value;

				return 0;
			}
		}

		/// <summary>
		/// Invalid means the name is only valid for display, it can't be used for other things.
		/// </summary>
		public bool IsInvalid
		{
			get { return m_parameterNumber < 0; }
		}

		public DpiIndirect(IDpiBasicParameterItem targetItem)
			: this(targetItem, null)
		{}

		public DpiIndirect(IDpiBasicParameterItem targetItem, byte? bit)
		{
			if (targetItem==null)
				throw new ArgumentNullException("targetItem", "if value is 'disabled', use constructor that takes a string");

			// The slot comes from the port number of the target's manager; a manager that isn't
			// IDpiModuleData makes the cast throw InvalidCastException.
			m_slotNumber = ((IDpiModuleData)targetItem.Manager).Port.Number;
			m_parameterNumber = targetItem.Instance;
			m_bitNumber = bit;

			this.ParameterItem = targetItem;

			// Diagnostic items are numbered 9000 above their instance, and CreateName reverses
			// this.
			if(targetItem is IDpiDiagnosticItem)
				m_parameterNumber += 9000;

			m_name = string.Format(CultureInfo.CurrentCulture, Properties.Resources.IndirectString,
				m_slotNumber, targetItem.Name.OfflineValue.Value.TrimNullWhite());
		}

		public DpiIndirect(IDpiNode node, byte slot, ushort parameter, byte? bit, string disabledText)
		{
			m_slotNumber = slot;
			m_parameterNumber = parameter;
			m_bitNumber = bit;

			CreateName(node, disabledText);
		}

		public DpiIndirect(IDpiNode node, uint value, bool bitValueIsUsed, string disabledText)
		{
			// Decoding runs in the reverse order of NumericValue. Example: 2015003 with a bit
			// gives bit 3, leaving 20150, then parameter 150 and slot 2.
			if (bitValueIsUsed)
			{
				m_bitNumber = (byte)(value % s_BitOffset);
				value /= s_BitOffset;
			}
			else
				m_bitNumber = null;

			m_parameterNumber = (ushort)(value % s_ParamOffset);
			m_slotNumber = (byte)(value / s_ParamOffset);

			CreateName(node, disabledText);
		}

		public DpiIndirect(string name)
		{
			m_slotNumber = 0;
			// A negative parameter number marks the instance as invalid (display only); it is left
			// unencoded and unresolved.
			m_parameterNumber = -1;
			m_bitNumber = null;

			m_name = name.TrimNullWhite();
		}

		private void CreateName(IDpiNode node, string disabledText)
		{
			IDpiPort port = null;
			IDpiModule mod;
			IDpiBasicParametersClass pm;
			IDpiBasicParameterItem pi;
			ushort number = (ushort)m_parameterNumber;
			string parName = number.ToString(CultureInfo.CurrentCulture);
			string bitName = String.Empty;

			// Slot 0 with parameter 0 means disabled: the caller's text becomes the name and no
			// lookup runs.
			if ((m_parameterNumber == 0) && (m_slotNumber == 0))
			{
				m_name = disabledText.TrimNullWhite();
				return;
			}

			if (m_bitNumber.HasValue)
				bitName = m_bitNumber.Value.ToString(CultureInfo.CurrentCulture);


			// When the node, port, module or item can't be found, the name falls back to the
			// numeric parameter and bit, and ParameterItem stays unset.
			if (node.IsNotNull())
				port = node.GetPort(m_slotNumber);

			if (port != null)
			{
				// Slot 0 resolves through the port's real module; every other slot uses its
				// virtual module.
				if (m_slotNumber == 0)
					mod = port.Real;
				else
					mod = port.Virtual;

				if (mod != null)
				{
					// Numbers above 9000 are looked up among diagnostics, with the offset removed.
					if (number > 9000)
					{
						pm =  mod.Diagnostics;
						number -= 9000;
					}
					else
						pm = mod.Parameters;

					if (pm != null && pm.Items.TryGetValue(number, out pi))
					{
						ParameterItem = pi;
						parName = pi.Name.OfflineValue.Value.TrimNullWhite();
						if (m_bitNumber.HasValue)
						{
							String bName;
							IDpiBasicParameterItemBit bpib = pi as IDpiBasicParameterItemBit;
							// Uses the bit's enum name when the item has one for this bit;
							// otherwise the bit number text is kept.
							if (bpib != null && bpib.EnumValues.TryGetValue(m_bitNumber.Value, out bName))
							{
								bitName=bName.TrimNullWhite();
							}
						}
					}
				}
			}

			if (!m_bitNumber.HasValue)
				m_name = string.Format(CultureInfo.CurrentCulture, Properties.Resources.IndirectString, m_slotNumber, parName);
			else
				m_name = string.Format(CultureInfo.CurrentCulture, Properties.Resources.IndirectStringWithBit, m_slotNumber, parName, bitName);
		}
	}
}
