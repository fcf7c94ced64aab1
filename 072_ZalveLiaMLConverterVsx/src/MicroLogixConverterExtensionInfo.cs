/*
 * Declares an empty class with no members or behavior.
 */
namespace ZalveLia.MLConverter.Vsx
{
    class MicroLogixConverterExtensionInfo
    {
    }
}
