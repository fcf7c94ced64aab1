/*
 * Lists project validation outcomes; ProjectUnreadable's value 3 equals both incompatibility bits
 * OR'ed together.
 */
namespace NORSAREX.Vsx
{
    public enum ProjectValidateFlag : int
    {
        Valid = 0,
        ProjectAndCCWIncompatible = 0x00000001,
        ProjectAndLcSWIncompatible = 0x00000002,
        ProjectUnreadable = 0x00000003
    }
}
