
/*
 * Node lifecycle states, plus identifiers for the Dirty, Name and State properties.
 */
namespace SELDALOR.DeviceManager
{
    public enum NodeState
    {
        Undefined,
        Creating,
        Offline,
        Online,
        Faulted,
        TemporaryDevice
    }

    public enum PropertyID
    {
        Dirty,
        Name,
        State
    }
}
