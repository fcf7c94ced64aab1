using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml;
using LORLEVEX.Model.DPI.RatingTable;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.File
{
    /// <summary>
    /// Parses the FRT file from the drive and makes the required information available for use by the TestTool.
    /// </summary>
    internal class PeripheralFrameRatingTableParser : FileParser
    {
        //====================================================================
        private const string s_RatingInformation = "RatingInformation";
        private const string s_Ratings = "Ratings";
        private const string s_Rating = "Rating";
        private const string s_Code = "Code";
        private const string s_RatingOption = "RatingOption";
        private const string s_OptionValue = "OptionValue";
        private const string s_ParameterSetRef = "ParameterSetRef";
        private const string s_ParameterSets = "ParameterSets";
        private const string s_ParameterSet = "ParameterSet";
        private const string s_ID = "ID";
        private const string s_ParameterData = "ParameterData";
        private const string s_ParameterData_Number = "Number";
        private const string s_ParameterData_Min = "Min";
        private const string s_ParameterData_Max = "Max";
        private const string s_ParameterData_Default = "Default";

        //====================================================================
        private PeripheralFrameRatingTable m_parsedItem;

        //====================================================================
        public override IParsedItem ParsedItem
        {
            get { return m_parsedItem; }
        }

        /// <param name="stream">Verified FRT file as returned from the drive as a memory stream provided in the constructor
        /// already extracted from the compressed ZIP format.</param>
        public PeripheralFrameRatingTableParser(Stream stream)
            : base(stream)
        {
        }

        //====================================================================
        /// <summary>
        /// Parses the entire readily accessible portion of the FRT file and makes it available in a format
        /// that the TestTool can use.
        /// </summary>
        public override void ParseFileStream()
        {
            IDictionary<int, IDictionary<int, RatingSet>> ratingOptions = null;
            IDictionary<int, ParameterSet> parameterSets = null;

            // The stream is expected to hold a ZIP archive, which is unpacked before the XML is
            // read.
            Stream decompressedData = this.UnzipStream();
            using (XmlReaderEx xmlReaderEx = new XmlReaderEx(XmlReader.Create(decompressedData)))
            {
                foreach (String nodeName in xmlReaderEx.ChildNodes)
                {
                    switch (xmlReaderEx.Name)
                    {
                        case s_Ratings:
                            ratingOptions = ParseRatingOptions(xmlReaderEx);
                            break;
                        case s_ParameterSets:
                            parameterSets = ParseParameterSets(xmlReaderEx);
                            break;
                        default:
                            break;
                    }
                }
            }

            // If the XML lacks a Ratings or ParameterSets node, the matching dictionary stays
            // null.
            m_parsedItem = new PeripheralFrameRatingTable(ratingOptions.AsReadOnly(), parameterSets.AsReadOnly());
        }

        //====================================================================
        /// <summary>
        /// Unzips the FRT file, which the drive provides in a compressed format.
        /// </summary>
        /// <returns>Decompressed FRT file stream.</returns>
        private Stream UnzipStream()
        {
            Stream decompressedData = new ChunkedMemoryStream();

            // The last argument leaves the source stream open after the archive is disposed.
            using (ZipArchive zipArchive = new ZipArchive(base.Stream, ZipArchiveMode.Read, true))
            {
                // All entries are joined into one stream, so an archive with several entries gives
                // concatenated XML.
                foreach (ZipArchiveEntry entry in zipArchive.Entries)
                {
                    using (Stream archiveStream = entry.Open())
                    {
                        archiveStream.CopyTo(decompressedData);
                    }
                }

                // Reset to the starting position.
                decompressedData.Position = 0;
            }

            return decompressedData;
        }       

        //====================================================================
        private static IDictionary<int, IDictionary<int, RatingSet>> ParseRatingOptions(XmlReaderEx reader)
        {
            // List of rating information for unique rating codes.
            IDictionary<int, IDictionary<int, RatingSet>> ratingInformation = new Dictionary<int, IDictionary<int, RatingSet>>();

            // Parse through all the different ratings codes that may be available to the drive.
            foreach (String node in reader.ChildNodes)
            {
                PopulateRatingCodes(reader, ratingInformation);
            }

            return ratingInformation;
        }

        //====================================================================
        private static void PopulateRatingCodes(XmlReaderEx reader, IDictionary<int, IDictionary<int, RatingSet>> ratingInformation)
        {
            int ratingCode = 0;
            IDictionary<int, RatingSet> ratingOptions = new Dictionary<int, RatingSet>();

            if (reader.MoveToAttribute(s_Code))
            {
                // Collect the rating code to associate the options with.
                ratingCode = Math2.ParseIntegerInt(reader.Value);
            }

            // Capture all the rating options.
            foreach (String node in reader.ChildNodes)
            {
                PopulateRatingOptions(reader, ratingOptions);
            }

            // A repeated rating code, or a missing code that defaults to 0 twice, makes Add throw.
            ratingInformation.Add(ratingCode, ratingOptions);
        }

        //====================================================================
        private static void PopulateRatingOptions(XmlReaderEx reader, IDictionary<int, RatingSet> ratingOptions)
        {
            int optionValue = 0;

            if (reader.MoveToAttribute(s_OptionValue))
            {
                optionValue = Math2.ParseIntegerInt(reader.Value);
            }

            IList<int> parameterSetRef = new List<int>();
            foreach (String node in reader.ChildNodes)
            {
                if (reader.Name == s_ParameterSetRef)
                {
                    // Reading the element content moves the reader forward, which the ChildNodes
                    // enumeration has to tolerate.
                    parameterSetRef.Add(reader.ReadElementContentAsInt());
                }
            }

            // Data structure representing the rating set specified from the drives options.
            RatingSet ratingSetData = new RatingSet(optionValue, parameterSetRef.AsReadOnly());

            // A repeated option value within one code makes Add throw.
            ratingOptions.Add(optionValue, ratingSetData);
        }

        //====================================================================
        private static IDictionary<int, ParameterSet> ParseParameterSets(XmlReaderEx reader)
        {
            // List containing all the defined parameter sets.
            IDictionary<int, ParameterSet> parameterSets = new Dictionary<int, ParameterSet>();

            foreach (String node in reader.ChildNodes)
            {
                // Check for proper node, otherwise skip.
                if (reader.Name != s_ParameterSet)
                {
                    // Nodes with other names are skipped; a repeated ID, including a missing ID
                    // that defaults to 0, makes Add throw.
                    continue;
                }

                // Collect the ID of the current parameter set.
                int id = 0;
                if (reader.MoveToAttribute(s_ID))
                {
                    id = Math2.ParseIntegerInt(reader.Value);
                }

                // List to contain all the parameter data of this set.
                IList<RatingParameterData> parameterData = new List<RatingParameterData>();
                foreach (String child in reader.ChildNodes)
                {
                    // Add the parameter data.
                    parameterData.Add(PopulateParameterData(reader));
                }

                // Data structure that represents a parameter set as it was written in the xml; #, Min, Max, Default.
                ParameterSet parameterSetData = new ParameterSet(id, parameterData.AsReadOnly());

                // Lastly after the whole parameter set has been read, add it to the final collection.
                parameterSets.Add(id, parameterSetData);
            }

            return parameterSets;
        }

        //====================================================================
        private static RatingParameterData PopulateParameterData(XmlReaderEx reader)
        {
            // Assign default values to the parameter fields.
            uint paramNumber = 0;
            // A child that is not ParameterData still yields an entry with every field zero.
            int min = 0;
            int max = 0;
            int defaultValue = 0;

            // Check for the correct name of the node; fail gracefully and don't assign values if not the right name.
            if (reader.Name == s_ParameterData)
            {
                if (reader.MoveToAttribute(s_ParameterData_Number))
                {
                    paramNumber = Math2.ParseIntegerUInt(reader.Value);
                }

                if (reader.MoveToAttribute(s_ParameterData_Min))
                {
                    min = Math2.ParseIntegerInt(reader.Value);
                }

                if (reader.MoveToAttribute(s_ParameterData_Max))
                {
                    max = Math2.ParseIntegerInt(reader.Value);
                }

                if (reader.MoveToAttribute(s_ParameterData_Default))
                {
                    defaultValue = Math2.ParseIntegerInt(reader.Value);
                }
            }

            return new RatingParameterData(paramNumber, min, max, defaultValue);
        }
    }
}
