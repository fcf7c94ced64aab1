namespace iXC2Addin
{
	/// <summary>
	/// Modbus register tables by their usual reference digit: coils (0x), input status (1x), input
	/// registers (3x) and holding registers (4x). The build check keeps the type as this number.
	/// </summary>
	public enum MbType
	{
		MBType_CS = 0,
		MBType_IS = 1,
		MBType_IR = 3,
		MBType_HR = 4
	}
}
