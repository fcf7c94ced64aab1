using ZalveLia.MLConverter.Globalization;
using System.Collections.Generic;
using ZalveLia.MLConverter.MicroLogix1000Parser;

namespace ZalveLia.MLConverter.MicroLogix1000Parser
{
    /// <summary>
    /// Parse result for a whole program: the heading plus its body productions.
    /// </summary>
    public class StartProduction
    {
        /// <summary>
        /// Return type of processor in format "1761-XX" 
        /// where XX - version of CPU (int)
        /// Example : 1761-L32 , type = 1761, version = L32
        /// </summary>
        /// <returns></returns>
        public string GetProcessorType()
        {
            string type;
            // The processor type comes from the program header comment; a blank or whitespace-only
            // comment yields the localized "not found" text rather than an empty string.
            if (!string.IsNullOrWhiteSpace(Heading.ProgramHeader.Comment.TokValue))
            {
                // Trim drops padding around the value, so "  1761-L32 " is reported as "1761-L32".
                type = Heading.ProgramHeader.Comment.TokValue.Trim();
            }
            else
            {
                type = ConversionReportResource.ProcessorTypeNotFound;
            }

            return type ;
        }

        public Heading Heading;
        public List<BodyProd> BodyProds;
    }
}
