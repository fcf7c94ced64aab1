/*
 * Resolves a textual cross-reference to a program unit and shows it in its editor at the
 * referenced position. The ReferencePou getter parses ReferenceText with regular expressions into
 * a language-container kind, a Device.Resource.PouName path, a line/column location and, for Mlge
 * references, a second location and a subcategory index. It then looks the unit up and caches it
 * in xrefPou. BindCore reads ReferencePou first, which is what fills LanguagePouContainer and the
 * coordinates, and passes them to DisplayMlgeReference, which gets the editor document through
 * DisplayPou and highlights the location.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Workbench.Aam.CrossReference;
using ZalveLia.Workbench.Globalization;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Aam;
using VsxBase = ZalveLia.Acf.VsxBase;
using SWindows = System.Windows;
using SWinMedia = System.Windows.Media;
using AcfStatus = ZalveLia.Acf.AcfElementStatus;

namespace ZalveLia.ObviFen.CrossReference
{
    public class Isa5CrossReferenceInfo : AcfPersistId, IWbCrossReferenceInfo
    {
        /// <summary>
        /// Used only to obtain the IAcfSolution for the solution-wide name search when both
        /// symbol-table lookups fail.
        /// </summary>
        IServiceProvider serviceProvider;
        /// <summary>
        /// Cache behind ReferencePou; it is dropped when the cached unit reports a Modified status,
        /// so the next read parses ReferenceText and searches again.
        /// </summary>
        IAcfPou xrefPou;
        /// <summary>
        /// Scope for the symbol-table lookups, and in BindCore the unit whose document is fetched
        /// without highlighting when the reference cannot be resolved.
        /// </summary>
        private IAcfSymbolicElement referenceBasePou = null;

        #region Constructors and Destructors
        /// <summary>
        /// The text fields start empty so that ReferencePou returns null without parsing until
        /// ReferenceText is set, and so the dotted lookup key is never built from null.
        /// </summary>
        public Isa5CrossReferenceInfo(IServiceProvider parentProvider, IAcfSymbolicElement referenceBasePou)
        {
            serviceProvider = parentProvider;
            this.referenceBasePou = referenceBasePou;
            ReferenceText = string.Empty;
            Device = string.Empty;
            Resource = string.Empty;
            PouName = string.Empty;
        }
        #endregion Constructors and Destructors

        #region Properties

        /// <summary>
        /// Setting this does not clear xrefPou; a new text is parsed only once the cache is empty
        /// or the cached unit is flagged Modified.
        /// </summary>
        internal string ReferenceText { get; set; }

        internal string PouName { get; private set; }
        internal string Device { get; private set; }
        internal string Resource { get; private set; }
        /// <summary>
        /// X holds the column and Y the line, so a location of "12,4" is stored as Point(4, 12).
        /// </summary>
        public Point LocationCoordinate { get; private set; }
        /// <summary>
        /// End position of the highlighted range, filled only for Mlge references.
        /// </summary>
        internal Point LocationLevel2Coordinate { get; private set; }
        /// <summary>
        /// The digits between ":" and ":(" in the path part; set only for Mlge references and, when
        /// non-empty, selects the Show overload that takes a range.
        /// </summary>
        internal String SubCategoryIndex { get; private set; }
        #endregion Properties

        #region Testing Constant
        /// <summary>
        /// LINE and COLUMN index a two-part "line,column" pair, so line comes first at index 0
        /// and column second at index 1; LINE_ONLY is index 0 when only a line is given.
        /// </summary>
        const int DEVICE = 0, RESOURCE = 1, POU_NAME = 2, LINE = 0, LINE_ONLY = 0, NO_COLUMN = 0, COLUMN = 1,
                      LEVEL1 = 0, LEVEL2 = 1;
        #endregion Testing Constant

        #region Overriden methods
        /// <summary>
        /// Reading ReferencePou here is what parses ReferenceText and fills the coordinates used
        /// below. Returns the resolved unit only when its editor reported the location as shown,
        /// otherwise null.
        /// </summary>
        public override IAcfElement BindCore(IAcfLibrary root)
        {
            IAcfPou pou = ReferencePou;
            IAcfElement rtnObject = null;
            bool ok;
            if (pou != null)
            {
                ok = false;

                // Mlge references highlight from the level-1 location to the level-2 location
                // inside SubCategoryIndex; other kinds pass a zero end and a null subcategory,
                // which makes DisplayMlgeReference use the plain line/column overload.
                if (LanguagePouContainer.Kind == AcfLanguageContainerKind.Mlge)
                {
                    ok = DisplayMlgeReference(pou, LocationCoordinate.Y, LocationCoordinate.X, LocationLevel2Coordinate.Y, LocationLevel2Coordinate.X, SubCategoryIndex, true);
                }
                else
                {
                    ok = DisplayMlgeReference(pou, LocationCoordinate.Y, LocationCoordinate.X, 0, 0, null, true);
                }

                if (ok)
                {
                    rtnObject = pou;
                }
            }
            else if (referenceBasePou != null)
            {
                ok = false;
                // If referenceBasePou is not an IAcfPou the cast yields null, DisplayMlgeReference
                // throws ArgumentNullException, and that is reported below as an
                // InvalidOperationException carrying ReferenceText.
                pou = referenceBasePou as IAcfPou;
                try
                {
                    // With highLight false this only fetches the document; the call succeeds
                    // whenever an editor document was obtained.
                    ok = DisplayMlgeReference(pou, 0, 0, 0, 0, null, false);
                    if (ok)
                    {
                        rtnObject = xrefPou;
                    }
                }
                catch (ArgumentNullException)
                {
                    throw new InvalidOperationException(String.Format("Unable to resolve binding of current Cross Reference [{0}]", ReferenceText));
                }
            }
            return rtnObject;
        }

        public override string ToString()
        {
            return ReferenceText;
        }
        #endregion Overridden methods

        #region IWbCrossReferenceInfo Members

        /// <summary>
        /// Set only while ReferencePou parses a reference whose tag names Step, FBD, Set or Mlge;
        /// any other tag leaves the earlier value in place.
        /// </summary>
        public IAcfLanguageContainer LanguagePouContainer { get; private set; }

        public IAcfPou ReferencePou
        {
            get
            {
                // To fetch reference into IBC again if it is not available anymore due to redefinition as
                // a consequence of PouProperties dialoge or other dialoge.
                if (xrefPou != null)
                {
                    if ((xrefPou.Status & AcfStatus.Modified) == AcfStatus.Modified)
                    {
                        xrefPou = null;
                    }
                }
                if (xrefPou == null)
                {
                    if (ReferenceText != string.Empty)
                    {
                        Match matchText;
                        string[] coordinate;
                        int line = 0;
                        int column = 0;
                        string[] coordinates;

                        // The kind tag is the run of word characters between "<" and ">", so
                        // "<FBD>" gives "FBD", compared case-sensitively with the enum names.
                        // Without such a tag null is returned before any other field is touched.
                        matchText = Regex.Match(ReferenceText, @"(?<=\<)\w+(?=\>)");
                        if (matchText.Success)
                        {
                            string matchValue = matchText.Value;
                            if (matchValue.CompareTo(AcfLanguageContainerKind.Step.ToString()) == 0)
                            {
                                LanguagePouContainer = new AcfLanguageContainer(AcfLanguageContainerKind.Step);
                            }
                            else if (matchValue.CompareTo(AcfLanguageContainerKind.FBD.ToString()) == 0)
                            {
                                LanguagePouContainer = new AcfLanguageContainer(AcfLanguageContainerKind.FBD);
                            }
                            else if (matchValue.CompareTo(AcfLanguageContainerKind.Set.ToString()) == 0)
                            {
                                LanguagePouContainer = new AcfLanguageContainer(AcfLanguageContainerKind.Set);
                            }
                            else if (matchValue.CompareTo(AcfLanguageContainerKind.Mlge.ToString()) == 0)
                            {
                                LanguagePouContainer = new AcfLanguageContainer(AcfLanguageContainerKind.Mlge);
                            }
                        }
                        else
                        {
                            return xrefPou;
                        }

                        // Path part: the non-space text after ",(" up to a following "):". For
                        // Mlge the subcategory digits are read from it first, then it is cut back
                        // to the text before its last remaining "):".
                        matchText = Regex.Match(ReferenceText, @"(?<=\,\()\S+(?=\)\:)");
                        if (matchText.Success)
                        {
                            if (LanguagePouContainer.Kind == AcfLanguageContainerKind.Mlge)
                            {
                                SubCategoryIndex = Regex.Match(matchText.Value, @"(?<=:)\d*(?=:\()").Value;
                                matchText = Regex.Match(matchText.Value, @"\S+(?=\)\:)");
                            }
                            coordinates = Regex.Split(matchText.Value, ",");
                            // Only a three-part "device,resource,pou" path updates these fields;
                            // any other count keeps their earlier or empty values, which still go
                            // into the lookup key below.
                            if (coordinates.Length == 3)
                            {
                                Device = coordinates[DEVICE];
                                Resource = coordinates[RESOURCE];
                                PouName = coordinates[POU_NAME];
                            }
                        }
                        // Location part: the text after ":(" up to the last ")" in the reference,
                        // since \S+ is greedy.
                        matchText = Regex.Match(ReferenceText, @"(?<=\:\()\S+(?=\))");
                        if (matchText.Success)
                        {
                            line = 0;
                            column = 0;
                            string[] mlgeLine = null;

                            // For ST Editor
                            if (LanguagePouContainer.Kind == AcfLanguageContainerKind.Mlge)
                            {
                                // An Mlge location holds two groups joined by ")", optional digits
                                // and ":(", so "3,5):2:(7,1" splits into "3,5" and "7,1"; the
                                // second group becomes the end of the highlighted range.
                                mlgeLine = Regex.Split(matchText.Value, @"\):*\d*:\(");
                                coordinate = Regex.Split(mlgeLine[1], @",");   // coordinates Level 2
                                FillLineColumn(matchText.Value, coordinate, ref line, ref column);
                                LocationLevel2Coordinate = new Point(column, line);
                                coordinate = Regex.Split(mlgeLine[0], @",");    // coordinates Level 1
                            }
                            else
                            {
                                coordinate = Regex.Split(matchText.Value, @",");
                            }
                            // The level-1 group, or the only group for other kinds, becomes
                            // LocationCoordinate.
                            FillLineColumn(matchText.Value, coordinate, ref line, ref column);
                            LocationCoordinate = new Point(column, line);

                        }
                        // Find Reference POU
                        if (referenceBasePou != null)
                        {
                            // First search the symbol table of referenceBasePou, then that of its
                            // Root, both by the dotted key "Device.Resource.PouName".
                            IAcfSymbolicElementTable tbl = referenceBasePou.CreateSymbolicElementTable();
                            xrefPou = tbl.Find<ZalveLia.Acf.Control.IAcfPou>(Device + "." + Resource + "." + PouName);
                            if (xrefPou == null)
                            {
                                tbl = referenceBasePou.Root.CreateSymbolicElementTable();
                                xrefPou = tbl.Find<ZalveLia.Acf.Control.IAcfPou>(Device + "." + Resource + "." + PouName);
                            }
                            if (xrefPou == null)
                            {
                                // Last resort: every unit in the solution whose Name equals
                                // PouName ignoring case, accepted only when exactly one matches,
                                // so an ambiguous name stays unresolved.
                                IAcfSolution solution = serviceProvider.GetService(typeof(IAcfSolution)) as IAcfSolution;
                                var collectionsPous = Isa5CrossReferenceBuilder.GetCollectionsPous<IAcfPou>(solution);
                                var currentPou = from pou in collectionsPous
                                                 where pou.Name.Equals(PouName, StringComparison.CurrentCultureIgnoreCase)
                                                 select pou;
                                if (currentPou.Count() == 1)
                                {
                                    xrefPou = currentPou.First();
                                }

                            }
                        }
                    }
                }

                return xrefPou;
            }
            private set { xrefPou = value; }
        }

        /// <summary>
        /// This implementation offers no assignment details and returns null on every read.
        /// </summary>
        public IWbCrossReferenceInfoAssignment Assignment
        {
            get
            {
                return null;
            }
        }

        private void FillLineColumn(string matchingValue,string[]coordinate,ref int line,ref int column)
        {
            if (coordinate.Length > 2)
            {
                Match match = Regex.Match(matchingValue, @"^\w+,\w+");
                coordinate = Regex.Split(match.Value, @",");
            }
            if (coordinate.Length == 2)
            {
                line = Convert.ToInt32(coordinate[(int)LINE]);
                column = Convert.ToInt32(coordinate[(int)COLUMN]);
            }
            else if (coordinate.Length == 1)
            {
                line = Convert.ToInt32(coordinate[(int)LINE_ONLY]);
                column = NO_COLUMN;
            }
        }

        /// <summary>
        /// Fetches the unit's document through GetRdtDocument, ignoring both out values, and wraps
        /// the returned COM pointer as an IAcfEditorDocument. Returns null when no pointer comes
        /// back or the object is not of that type.
        /// </summary>
        private IAcfEditorDocument DisplayPou(IAcfPou pou)
        {
            IAcfEditorDocument document = null;
            if (pou == null)
            {
                throw new ArgumentNullException("pou");
            }

            IntPtr ppunkDocData = IntPtr.Zero;
            try
            {
                bool dummy;
                uint dummy2;
                ppunkDocData = VsxBase.Utility.Utilities.GetRdtDocument(pou, true, out dummy, out dummy2);
                if (ppunkDocData != IntPtr.Zero)
                {
                    document = Marshal.GetObjectForIUnknown(ppunkDocData) as IAcfEditorDocument;
                }
            }
            finally
            {
                // The pointer's reference is released here even if the conversion throws; the
                // managed wrapper from GetObjectForIUnknown keeps a reference of its own.
                if (ppunkDocData != IntPtr.Zero)
                {
                    Marshal.Release(ppunkDocData);
                }
            }

            return document;
        }

        /// <summary>
        /// Returns false when no editor document is obtained. With highLight false, obtaining the
        /// document counts as success; otherwise the result of Show on the unit's first language
        /// container decides, using the range overload when subCategoryName is non-empty.
        /// </summary>
        private bool DisplayMlgeReference(IAcfPou pou, int line, int column, int endLine, int endColumn, string subCategoryName, bool highLight)
        {
            bool rtObject = false;
            if (pou == null)
            {
                throw new ArgumentNullException("pou");
            }
            //Display Document MLGE
            IAcfEditorDocument document;
            document = DisplayPou(pou);
            if (document != null )
            {
                if (highLight)
                {
                    if (string.IsNullOrEmpty(subCategoryName))
                    {
                        // The cast requires pou to implement
                        // IAcfLanguageContainerCollectionProvider; any other unit makes it throw
                        // InvalidCastException.
                        rtObject = document.Show(((IAcfLanguageContainerCollectionProvider)pou).LangageContainers[0], (uint)line, (uint)column, true);
                       
                    }
                    else
                    {
                        rtObject = document.Show(((IAcfLanguageContainerCollectionProvider)pou).LangageContainers[0], subCategoryName, (uint)line, (uint)column, (uint)endLine, (uint)endColumn, true);
                    }
                }
                else
                {
                    rtObject = true;
                }
            }

            return rtObject;
        }

        #endregion IWbCrossReferenceInfo Members

    }
}
