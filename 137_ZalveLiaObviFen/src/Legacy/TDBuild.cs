/*
 * Declares TDBuild as a public class with no members.
 */
namespace ZalveLia.ObviFen.Legacy
{
    using ZalveLia.ObviFen.Globalization;
    using Microsoft.Win32;

    public class TDBuild
    {
    }
}
