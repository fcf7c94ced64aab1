/*
 * Lets a CIP object produce a copy attached to a given parent.
 */
using NORSAREX.Device.Interfaces.CIPDef;

namespace NORSAREX.Device.Interfaces
{
	public interface ICIPCloneable
	{
		ICIPBase Clone(ICIPBase parent);
	}
}
