namespace ZalveLia.Opc.ConfigurationInfo.Globalization
{
    /// <summary>
    /// Messages of the configuration file reader. Arguments: file, line, position, then the
    /// name (and value or text) of what the Config type does not know.
    /// </summary>
    internal static class Data
    {
        internal static string UnknownNode
        {
            get { return "{0} ({1},{2}): unknown node '{3}' ({4})."; }
        }

        internal static string UnknownAttribute
        {
            get { return "{0} ({1},{2}): unknown attribute '{3}' = '{4}'."; }
        }

        internal static string UnknownElement
        {
            get { return "{0} ({1},{2}): unknown element '{3}'."; }
        }
    }
}
