/*
 * Pairs a byte value with its display text, which ToString returns; Equals and GetHashCode use
 * only the byte, so two entries with the same value but different text count as equal.
 */
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter
{
	public class ComboData
	{
		public byte Value { get; private set; }
		public string String { get; private set; }

		public ComboData( byte value, string str )
		{
			Value = value;
			String = str;
		}

		public override string ToString()
		{
			return String;
		}

		public override bool Equals( object obj )
		{
			ComboData data = obj as ComboData;

			if( data.IsNull() ) {
				return false;
			}

			return Value == data.Value;
		}

		public override int GetHashCode()
		{
			return Value;
		}
	}
}
