/*
 * Parses a XAML file from disk into a UserControl; the cast throws if the root element is another
 * type.
 */
using System.IO;
using System.Windows.Controls;
using System.Windows.Markup;

namespace SELDALOR.MSP.XamlConfig.ViewLoader
{
    internal static class XamlLoader
    {
        internal static UserControl Load(string xamlFilePath)
        {
            using (var stream = new StreamReader(xamlFilePath))
            {
                return (UserControl)XamlReader.Load(stream.BaseStream);
            }
        }
    }
}
