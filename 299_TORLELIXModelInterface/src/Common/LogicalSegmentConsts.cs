/*
 * Constants for CIP logical segments: type codes, 8/16/32-bit format codes and maxima; 7 and 3 are
 * the largest three-bit and two-bit values.
 */
namespace TORLELIX.ModelInterface.Common
{
	public static class LogicalSegmentConsts
	{
        /// Segment related	
        public const int LogicalSegmentType = 0x1;

		// LogicalType
		public const int LogicalTypeClassId = 0x0;
		public const int LogicalTypeInstanceId = 0x1;

		// Logical Segment Format
		public const int _8Bit = 0x0;
		public const int _16Bit = 0x1;
		public const int _32Bit = 0x2;

		public const int SegmentTypeMaxValue = 0x7;
		public const int LogicalTypeMaxValue = 0x7;
		public const int LogicalFormatMaxValue = 0x3;
		
    }
}
