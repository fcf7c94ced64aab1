/*
 * Converts two binary files named on the command line to Xml through BinaryToXmlConverter, and
 * shows any failure in an error dialog before rethrowing it.
 */
using System;
using System.Windows.Forms;
using ZalveLia.ObviFen.DataImport.Xml.Summary;
using System.Text;

namespace ZalveLia.ObviFen.LegacyConverter
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                // Any other argument count does nothing and exits without a message.
                if (args.Length == 2)
                {
                    string binaryIndexFilePath = args[0];
                    string binaryIsgFilePath = args[1];

                    string xmlIndexFilePath = BinaryToXmlConverter.UpdateBinaryToXml(binaryIndexFilePath, binaryIsgFilePath);

                    // A null result is the converter's failure signal, so it is thrown here to
                    // reach the same dialog as other errors.
                    if (xmlIndexFilePath == null)
                    {
                        throw new Exception("Not able to convert binary files to Xml files");
                    }
                }
            }
            catch (Exception exception)
            {
                StringBuilder sb = new StringBuilder();
                // Arguments are quoted and joined with no separator, e.g. "a.bin""b.isg".
                foreach (string argument in args)
                {
                    sb.Append("\"" + argument + "\"");
                }
                sb.AppendLine();
                sb.AppendLine(exception.Message);
                sb.AppendLine(exception.StackTrace);
                MessageBox.Show(sb.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw exception;
            }
        }
    }
}
