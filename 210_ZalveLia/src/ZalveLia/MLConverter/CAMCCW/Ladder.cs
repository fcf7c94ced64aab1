/*
 * Produces the STF text of one ladder POU and the paths and language tags that go with it.
 * ConvertToStf walks the mapped rungs in order, gives each new Rung a starting coordinate below
 * the previous rung, joins their STF text, and wraps it between a header and a footer keyed on the
 * POU kind. The static helpers build the STF file path from the current Selection singleton and
 * the folder of the ISA5 library document. GetLanguageFromContent reads the "#info= " tag near the
 * top of such a text back into a language kind.
 */
using System;
using System.IO;
using System.Windows;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.MLConverter.Mapping;

namespace ZalveLia.MLConverter.CAMCCW
{
    /// <summary>
    /// Translated Ladder statistics
    /// </summary>
    internal class Ladder
    {

        #region Properties

        #region to exclude translated files from plugin

        /// <summary>
        /// Used only when the rungs produce no text, so the body between BOF and EOF is never
        /// empty.
        /// </summary>
        private string EmptyPouBody => "(**)\n\nSOR  [0,1] (**) (**)\nEOR [1,0]";

        /// <summary>
        /// Closes the body and repeats the POU keyword, e.g. "END_FUNCTION_BLOCK", so it must match
        /// the keyword written by GetBodyHeader.
        /// </summary>
        private string BodyFooter => "\nEOF\n#end_info" + "\n" + "END_" + PouKind;

        /// <summary>
        /// Any kind not listed in the switch leaves the keyword null.
        /// </summary>
        private string PouKind
        {
            get
            {
                string pouKind = null;
                switch (_pouKind)
                {
                    case AcfPouKind.Program:
                        pouKind = "PROGRAM";
                        break;

                    case AcfPouKind.FunctionBlock:
                        pouKind = "FUNCTION_BLOCK";
                        break;

                    case AcfPouKind.Function:
                        pouKind = "FUNCTION";
                        break;
                }
                return pouKind;
            }
        }

        #endregion

        #endregion

        /*****************************************
                        ATTRIBUTS 
        /****************************************/

        #region Attributs

        /// <summary>
        /// Translated ladder
        /// </summary>
        private readonly MappedLadder _ladderTranslated;

        /// <summary>
        /// POU kind
        /// </summary>
        private readonly AcfPouKind _pouKind;

        /// <summary>
        /// Program name
        /// </summary>
        private readonly string _programName;

        #endregion
        /*****************************************
                       CONSTRUCTORS 
        /****************************************/

        #region Constructors

        /// <summary>
        /// Constructor of Ladder class.
        /// It uses a structure of an original ladder body and its translation
        /// </summary>
        /// <param name="pouKind">POU kind</param>
        /// <param name="programName">program name</param>
        /// <param name="ladderTranslated">Original ladder and its translation</param>
        public Ladder(AcfPouKind pouKind, string programName, MappedLadder ladderTranslated)
        {
            // This check relies on the numeric order of the enum: every kind declared after
            // FunctionBlock is rejected before any state is stored.
            if (pouKind > AcfPouKind.FunctionBlock)
                throw new NotImplementedException($"{pouKind} POU kind translation is not supported.");

            _pouKind = pouKind;
            _programName = programName;
            _ladderTranslated = ladderTranslated;
        }

        #endregion

        /*****************************************
                       METHODS
        /****************************************/

        #region Methods

        #region public methods

        /// <summary>
        /// Set-up STF filename for a given Configuration (required because GaltaBex supports library path specification as absolute but binary and conversion reports are saved beside application executable).
        /// </summary>
        /// <returns>STF filename</returns>
        public static string GetStfFilenameFromSelection()
        {
            // Each missing selection part is logged and replaced with an empty string rather than
            // thrown, so a path is still returned with fewer folder levels.
            IAcfConfiguration configuration = Singleton<Selection>.Instance.Configuration;
            IAcfResource resource = Singleton<Selection>.Instance.Resource;
            IAcfPou pou = Singleton<Selection>.Instance.Pou;

            string configurationName, resourceName, pouName;
            if (configuration is null)
            {
                Log.GetLogger().Error("Cannot obtain Configuration from Singleton<Selection>.Instance");
                configurationName = string.Empty;
            }
            else
            {
                configurationName = configuration.Name;
            }
            if (resource is null)
            {
                Log.GetLogger().Error("Cannot obtain Resource from Singleton<Selection>.Instance");
                resourceName = string.Empty;
            }
            else
            {
                resourceName = resource.Name;
            }
            if (pou is null)
            {
                Log.GetLogger().Error("Cannot obtain POU from Singleton<Selection>.Instance");
                pouName = string.Empty;
            }
            else
            {
                pouName = pou.Name;
            }

            return GetStfFilename(configurationName, resourceName, pouName);
        }
        
        /// <summary>
        /// Set-up STF filename for a given Configuration (required because GaltaBex supports library path specification as absolute but binary and conversion reports are saved beside application executable).
        /// </summary>
        /// <param name="configurationName">Configuration name</param>
        /// <param name="resourceName">Resource name</param>
        /// <param name="pouName">POU name</param>
        /// <returns>STF filename</returns>
        public static string GetStfFilename(string configurationName, string resourceName, string pouName)
        {
            // The result is library folder, then configuration, then resource, then the POU name
            // with its extension replaced. For example, moniker "C:\Libs\L.isa", configuration
            // "Conf", resource "Res" and POU "Main" give "C:\Libs\Conf\Res\Main.STF".
            string fullPath = Path.Combine(GetIsa5LibraryDirectory(), configurationName, resourceName);
            string fileName = Path.ChangeExtension(pouName, "STF");

            return Path.Combine(fullPath, fileName);
            
            // Throws only when the library or its document is missing. An empty moniker, or one
            // with no directory part, is logged and yields an empty string, which leaves the STF
            // path relative.
            string GetIsa5LibraryDirectory()
            {
                var library = CCWCamProvider.GetIsa5Library();

                if (library is null)
                    throw new InvalidOperationException("Cannot obtain IIsa5Library");
                if (library.Document is null)
                    throw new InvalidOperationException("IIsa5Library.Document cannot be null: " + library.Name);

                string fullPathToLibrary = null;
                if (string.IsNullOrEmpty(library.Document.Moniker))
                    Log.GetLogger().Error("IIsa5Library.Document.Moniker cannot be null or empty." + library.Name);
                else
                    fullPathToLibrary = Path.GetDirectoryName(library.Document.Moniker);
                if (fullPathToLibrary is null)
                {
                    Log.GetLogger().Error("Cannot obtain directory name of library path: " + library.Document.Moniker);
                    fullPathToLibrary = string.Empty;
                }

                return fullPathToLibrary;
            }
        }

        /// <summary>
        /// Returns ST when content is null, has fewer than two newlines, or has no "#info= " tag
        /// before the second newline. Otherwise it maps the tag's value. For example, "PROGRAM
        /// P\n#info= QLD\nBOF" yields "QLD", which maps to LD. Every other value throws.
        /// </summary>
        public static AcfLanguageContainerKind GetLanguageFromContent(string content)
        {
            AcfLanguageContainerKind language = AcfLanguageContainerKind.ST;
            if (content != null)
            {
                int newLinePosition = 0;
                // search for second line
                newLinePosition = content.IndexOf('\n', newLinePosition);
                // A second line is looked for only if at least one character follows the first
                // newline.
                if (newLinePosition >= 0 && content.Length > newLinePosition + 1)
                {
                    newLinePosition = content.IndexOf('\n', newLinePosition + 1);
                    if (newLinePosition >= 0)
                    {
                        // we have a second line
                        string info = "#info= ";
                        // The search covers the whole content case-insensitively, but only a first
                        // match that falls inside the first two lines is used.
                        int infoPosition = content.IndexOf(info, StringComparison.InvariantCultureIgnoreCase);
                        if (infoPosition >= 0 && infoPosition < newLinePosition)
                        {
                            // Takes everything from just after the tag up to the second newline,
                            // upper-cased, so trailing spaces would make the value unmatched.
                            string languageLine = content.Substring(infoPosition + info.Length, newLinePosition - infoPosition - info.Length).ToUpper();
                            switch (languageLine)
                            {
                                case "QLD":
                                    language = AcfLanguageContainerKind.LD;
                                    break;
                                case "FBD":
                                    language = AcfLanguageContainerKind.FBD;
                                    break;
                                case "IL":
                                case "FC":
                                default:
                                    throw new NotImplementedException(languageLine);
                            }
                        }
                    }
                }
            }
            return language;
        }

        #endregion
        
        /// <summary>
        /// Transform all translated rung in the ladder in to STF format
        /// </summary>
        /// <returns>rungs translated in STF format</returns>
        public string ConvertToStf()
        {
            // Y is raised by one before each rung, so the first rung starts at (0,1). Each next
            // start adds the previous rung's height. For example, a first rung of height 2 moves
            // the point to Y=3, and the second rung starts at Y=4. X stays 0.
            var stfText = string.Empty;

            var rungCoordinate = new Point(0, 0);
            foreach (RungMapped rungMapped in _ladderTranslated.RungsMapped)
            {
                rungCoordinate.Y++;
                var rungConvertion = new Rung(rungMapped, rungCoordinate);
                stfText += rungConvertion.ConvertToStf();
                rungCoordinate = new Point(rungCoordinate.X, rungCoordinate.Y + rungConvertion.Dimension.Y);
            }

            // Rung.ConvertToStf always emits at least its comment, so this fallback applies only
            // when there are no mapped rungs.
            if (string.IsNullOrEmpty(stfText))
                stfText = EmptyPouBody;

            // The header, body and footer must stay in this order. The header's "#info= QLD" line
            // is what GetLanguageFromContent later reads back as LD.
            return GetBodyHeader(_programName) + stfText + BodyFooter;
        }

        #endregion

        /*****************************************
                       PRIVATE METHODS
        /****************************************/
        #region Private methods

        /// <summary>
        /// Get ladder header file
        /// </summary>
        /// <param name="programName">program name</param>
        /// <returns>ladder header file</returns>
        private string GetBodyHeader(string programName)
        {
            // Produces "KIND name", then the QLD info line, then BOF. The info line is the second
            // line of the text, which is the position GetLanguageFromContent requires.
            return $"{PouKind} {programName}" +
                   "\n" +
                   "#info= QLD" +
                   "\n" +
                   "BOF" +
                   "\n\n";
        }
        
        #endregion
    }
}
