/*
 * Access levels numbered from 1, so the default zero names no member.
 */
namespace ZalveLia.ObviFen
{
    public enum Isa5Access
    {
      UserDefined = 1,
      Hidden = 2,
      ReadOnly = 3
    }
}
