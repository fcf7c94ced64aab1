namespace LORLEVEX.Model.DPI.HighSpeedTrend
{
	using System;

	/// <summary>
	/// The specified trigger options to be applied to a trend trigger.
	/// </summary>
	[Flags]
	public enum TriggerOptions : ulong
	{
		/// <summary>
		/// No trigger options.
		/// </summary>
		None = 0x000,

		/// <summary>
		/// For non-array parameter types, this flag indicates that single trend option has been
		/// configure to contain > logging.
		/// </summary>
		A_GreaterThan_B = 0x001,

		/// <summary>
		/// For non-array parameter types, this flag indicates that single trend option has been
		/// configure to contain &lt; logging.
		/// </summary>
		A_LessThan_B = 0x02,

		/// <summary>
		/// For non-array parameter types, this flag indicates that single trend option has been
		/// configure to contain == logging.
		/// </summary>
		A_Equals_B = 0x04,

		/// <summary>
		/// For non-array parameter types, this flag indicates that single trend option has been
		/// configure to contain != logging.
		/// </summary>
		A_NotEqual_B = 0x08,

		/// <summary>
		/// For non-array parameter types, this flag indicates that single trend option has been
		/// configure to contain >= logging.
		/// </summary>
		A_GreaterThanEqual_B = 0x10,

		/// <summary>
		/// For non-array parameter types, this flag indicates that single trend option has been
		/// configure to contain &lt;= logging.
		/// </summary>
		A_LessThanEqual_B = 0x20,

		/// <summary>
		/// For array parameter types, this flag indicates that single trend option is configured
		/// to trigger when bit number n is set. (n &lt;= data type size. Word = 15, Byte = 7, etc).
		/// </summary>
		/// <remarks> "A" held constant at zero when B is an array.</remarks>
		A_bitNIsTrue = 0x00040,

		/// <summary>
		/// For array parameter types, this flag indicates that single trend option has configured
		/// to trigger when bit number n is cleared. (n &lt;= data type size. Word = 15, Byte = 7, etc).
		/// </summary>
		/// <remarks> "A" held constant at zero when B is an array.</remarks>
		A_bitNIsFalse = 0x00080,

		/// <summary>
		/// For array parameter types, this flag indicates that single trend option has configured
		/// to trigger when "B"s bitfield equals true when bitwise masked with A.
		/// </summary>
		A_AND_B_IsTrue = 0x00100,

		/// <summary>
		/// For array parameter types, this flag indicates that single trend option has configured
		/// to trigger when "B"s bitfield equals false when bitwise masked with A.
		/// </summary>
		A_AND_B_IsFalse = 0x00200,

		/// <summary>
		/// For array parameter types, this flag indicates that single trend option has configured
		/// to trigger when "B"s bitfield is > 0 when bitwise masked with A.
		/// </summary>
		A_OR_B_IsTrue = 0x00400,

		/// <summary>
		/// For array parameter types, this flag indicates that single trend option has configured
		/// to trigger when "B"s bitfield is == 0 when bitwise masked with A.
		/// </summary>
		A_OR_B_IsFalse = 0x00800,

		/// <summary>
		/// For array parameter types, this flag indicates that single trend option has configured
		/// to trigger when "B"s bitfield is > 0 when bitwise exclusive masked with A.
		/// </summary>
		A_XOR_B_IsTrue = 0x01000,

		/// <summary>
		/// For array parameter types, this flag indicates that single trend option has configured
		/// to trigger when "B"s bitfield is == 0 when bitwise exclusive masked with A.
		/// </summary>
		A_XOR_B_IsFalse = 0x02000
	}
}
