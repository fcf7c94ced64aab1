/*
 * Flags passed to IMfcStorage.MoveElementTo to choose between moving and copying an element.
 */
namespace LORLEVEX.Utilities.ComMfc
{
    public enum StgMove : uint
    {
        Move = 0,
        Copy = 1,
        ShallowCopy = 2
    }
}
