/*
 * Turns command-line arguments into a ConverterInfo. The first argument is the source project
 * file, and the second must name exactly one catalog item. Up to two optional trailing arguments
 * set description concatenation and the text encoding. Invalid required arguments throw
 * ArgumentException, while a bad encoding only logs a warning and falls back to Encoding.Default.
 */
#region

using System;
using System.Linq;
using System.Text;
using ZalveLia.MLConverter.Globalization;

#endregion

namespace ZalveLia.MLConverter.Vsx
{
    /// <summary>
    /// Encapsulates Command line functionality
    /// </summary>
    public static class CommandLine
    {
        /// <summary>
        /// Centralizes the processing of the parameters passed along the command line.
        /// </summary>
        /// <param name="args">The arguments passed along the command line.</param>
        /// <returns>An object with the info associated with the conversion - <see cref="ConverterInfo"/></returns>
        /// <exception cref="ArgumentException">Thrown if there is some error parsing the parameters
        ///</exception>
        public static ConverterInfo ProcessCommandLine(string[] args)
        {
            ConverterInfo converterInfo;

            // At least two arguments are needed, and fewer, or null, throws InvalidCmdLine.
            // Arguments beyond the fourth are never read.
            if (args != null && args.Length > 1)
            {
                // Logs the argument string passed along the command line
                string aggLog = args.Aggregate(string.Empty,
                                               (current, arg) => current + arg + ", ").TrimEnd(new[] {',', ' '
                                                                                                      });
                Log.GetLogger().Debug("Command line arguments: " + aggLog);

                int position = 0; // Position of the argument along the command line
                converterInfo = new ConverterInfo
                                {
                                    SourceProjectFileName = args[position]
                                };

                // The check runs on ConverterInfo's SlcSourceProjectFilePath rather than on the
                // raw argument, and any non-empty message rejects the file.
                string message = MlConverterParameter.ValidateSlcSourceProjectFilePath(
                    converterInfo.SlcSourceProjectFilePath);
                if (!string.IsNullOrEmpty(message))
                {
                    throw new ArgumentException(message);
                }

                position++;
                string catalogItemNameParameter = args[position];
                IDeviceCatalogItem[] catalogItems = converterInfo.CatalogItems.Where(
                    deviceCatalogItem => deviceCatalogItem.Name == catalogItemNameParameter).ToArray();

                // Names are matched exactly, so both zero matches and several items sharing the
                // name throw CatalogIdNotFound.
                if (catalogItems.Length == 1)
                {
                    converterInfo.CatalogItem = catalogItems.First() as DeviceCatalogItem;
                } else
                {
                    throw new ArgumentException(String.Format(ConversionReportResource.CatalogIdNotFound,
                                                               catalogItemNameParameter));
                }

                position++;

                bool concatenateDescToComment;
                // The flag is optional. If the third argument is not a bool it is not consumed, so
                // it is tried as the code page instead. For example, [file, item, 1252] leaves the
                // flag unset and selects code page 1252.
                if (args.Length > position && bool.TryParse(args[position], out concatenateDescToComment))
                {
                    converterInfo.ConcatenateDescriptionToComment = concatenateDescToComment;
                    position++;
                }

                if (args.Length > position)
                {
                    int codePageNumber;
                    // A non-numeric code page falls back to the default code page, which still
                    // goes through GetEncoding.
                    if (!int.TryParse(args[position], out codePageNumber))
                    {
                        Log.GetLogger().Warn("CommandLine parameter Encoding is invalid. Using Default Encoding");
                        codePageNumber = Encoding.Default.CodePage;
                    }

                    try
                    {
                        converterInfo.Encoding = Encoding.GetEncoding(codePageNumber);
                    } catch (Exception e)
                    {
                        // Only GetEncoding's lookup failures, such as an unknown code page number,
                        // fall back to the default encoding; any other exception propagates.
                        if (e is ArgumentOutOfRangeException || e is ArgumentException || e is NotSupportedException)
                        {
                            Log.GetLogger().Warn("CommandLine parameter Encoding is invalid. Using Default Encoding", e);
                            converterInfo.Encoding = Encoding.Default;
                        } else
                        {
                            throw;
                        }
                    }
                }
            } else
            {
                // when invalid number of command line parameters is passed
                throw new ArgumentException(ConversionReportResource.InvalidCmdLine);
            }
            return converterInfo;
        }
    }
}
