/*
 * Holds one blanking zone's settings as a mutable value type, so copies made by assignment or
 * parameter passing change independently of the original.
 */
using NORSAREX.Enums;

namespace NORSAREX.Device.Interfaces
{
	public struct BlankingZoneInfo
	{
		public BlankingZoneInfo(int blankingZoneIndex, BlankingEnum blankingType, int firstLensBlanking, int lastLensBlanking, int beamTolerance, int objectWidth, string maxObjectWidth)
		{
			// Assigning default first gives every backing field a value, which the compiler
			// requires before the property setters below may use this in a struct constructor.
			this = default(BlankingZoneInfo);
			this.BlankingZoneIndex = blankingZoneIndex;
			this.BlankingType = blankingType;
			this.FirstLensBlanking = firstLensBlanking;
			this.LastLensBlanking = lastLensBlanking;
			this.BeamTolerance = beamTolerance;
			this.ObjectWidth = objectWidth;
			this.MaxObjectWidth = maxObjectWidth;
		}
		public int BlankingZoneIndex {
			get;
			set;
		}
		public BlankingEnum BlankingType {
			get;
			set;
		}
		public int FirstLensBlanking {
			get;
			set;
		}
		public int LastLensBlanking {
			get;
			set;
		}
		public int BeamTolerance {
			get;
			set;
		}
		public int ObjectWidth {
			get;
			set;
		}
		public string MaxObjectWidth {
			get;
			set;
		}
	}
}
