namespace PF755HPC_StartupWizard
{
	/// <summary>
	/// These are bit positions; DirectionBit as a mask is 1 &lt;&lt; 5 = 32.
	/// </summary>
	public static class PolarityBits
	{
		//Bits in Drive Polarity Parameter
		public const int ZChannelEnableBit = 0;
		public const int DirectionBit = 5;
	}
}
