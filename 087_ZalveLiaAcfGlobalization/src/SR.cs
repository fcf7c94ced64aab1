namespace ZalveLia.Acf.Globalization
{
    using System.Globalization;

    /// <summary>
    /// Looks up the shared strings of SRes by name, for the attributes that name a string
    /// rather than hold it.
    /// </summary>
    internal static class SR
    {
        internal static string GetString(string name, CultureInfo culture)
        {
            return SRes.ResourceManager.GetString(name, culture);
        }
    }
}
