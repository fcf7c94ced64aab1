/*
 * Ascii or Unicode, the two encodings a string type's Encoding takes.
 */
namespace ZalveLia.Acf.Control
{
    public enum AcfCharEncoding
    {
        Ascii,
        Unicode
    }
}
