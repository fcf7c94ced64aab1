/*
 * Turns one parsed graphical record (an identifier token, a list of coordinates and optional
 * from/to ends) into an SFC drawing element. The constructor stores its inputs and then builds
 * Statement at once. The identifier picks a link, a jump or a sequence control, each created
 * through Isa5SfcLanguageContainerFactory in Context. Each element gets all coordinates as its
 * broken line and an anchor point derived from them, and sequence controls also get a qualifier
 * and a normalized flag looked up from the identifier.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.ObviFen.Control.Imperative.Sfc;
using Oblelin.Parser;

namespace ZalveLia.ObviFen.Grammars.SfcLanguageContainerParser
{
    internal class Isa5SfcGraphicalInfoStackData : Isa5SfcCodeInfoStackData
    {
        public const string Coord = "COORD";
        public const string Jump = "JUMP";
        public const string Link = "LINK";

        // Sequence Control
        public const string OrDiv = "ORDIV";
        public const string OrConv = "ORCONV";
        public const string OrConvConnect = "ORCONVCONNECT";
        public const string AndDiv = "ANDDIV";
        public const string AndConv = "ANDCONV";
        
        /// <summary>
        /// Coordinates of the broken line, read only while Statement is being built.
        /// </summary>
        private readonly Isa5SfcListStackData<Isa5SfcCoordStackData> _coordsStackData;

        public IAcfSfcElement Statement { get; private set; }

        public Isa5SfcFromToStackData FromStackData { get; private set; }

        public Isa5SfcFromToStackData ToStackData { get; private set; }

        public IAcfElement Context { get; private set; }

        #region Constructors
        
        /// <summary>
        /// FromStackData and ToStackData are assigned before InitializeStatement because links and
        /// jumps read their symbol types while being built.
        /// </summary>
        public Isa5SfcGraphicalInfoStackData(IAcfElement context, ZalveLia.Acf.AcfTokenStackData identifier, Isa5SfcListStackData<Isa5SfcCoordStackData> coordsStackData, Isa5SfcFromToStackData fromStackData, Isa5SfcFromToStackData toStackData) :
            base(identifier)
        {
            Context = context;
            _coordsStackData = coordsStackData;
            FromStackData = fromStackData;
            ToStackData = toStackData;

            InitializeStatement();
        }

        /// <summary>
        /// Used for records without ends; passes null from/to data.
        /// </summary>
        public Isa5SfcGraphicalInfoStackData(IAcfElement context, ZalveLia.Acf.AcfTokenStackData identifier, Isa5SfcListStackData<Isa5SfcCoordStackData> coordsStackData) :
            this(context, identifier, coordsStackData, null, null)
        {
        }

        #endregion

        private void InitializeStatement()
        {
            // The projection is lazy, so each later AddRange, Any, Count or ToList runs it again
            // over the coordinate list.
            var points = _coordsStackData.Value.Select((Isa5SfcCoordStackData coordStackData) => coordStackData.Statement);
            switch (Identifier.Text)
            {
                case Link:
                    Statement = CreateLink(points);
                    break;
                case Jump:
                    Statement = CreateJump(points);
                    break;
                // Any other identifier, including COORD or an unknown one, is built as a sequence
                // control.
                default:
                    Statement = CreateSequenceControl(points);
                    break;
            }
        }

        private Isa5SfcSequenceControl CreateSequenceControl(IEnumerable<IAcfPoint> points)
        {
            var statement = Isa5SfcLanguageContainerFactory.CreateSequenceControl(Context);
            statement.Qualifier = GetQualifier(Identifier.Text);
            statement.IsNormalized = IsNormalizedSequenceControl(Identifier.Text);

            statement.BrokenLine.Points.AddRange(points);
            // With an empty coordinate list the anchor point stays as the factory created it.
            if (points.Any())
                statement.Point.Pt = ResolveSequenceControlTopLeftCorner(points);

            return statement;
        }

        private Isa5SfcLink CreateLink(IEnumerable<IAcfPoint> points)
        {
            var statement = Isa5SfcLanguageContainerFactory.CreateLink(Context);
            statement.FromType = FromStackData.GetSymbolType();
            statement.ToType = ToStackData.GetSymbolType();
            statement.BrokenLine.Points.AddRange(points);

            // A link is anchored at its first coordinate unchanged, since Size.Empty subtracts
            // nothing.
            if (points.Any())
                statement.Point.Pt = ResolveTopLeftCorner(points.First(), Size.Empty);

            return statement;
        }

        private Isa5SfcJump CreateJump(IEnumerable<IAcfPoint> points)
        {
            var statement = Isa5SfcLanguageContainerFactory.CreateJump(Context);
            statement.FromType = FromStackData.GetSymbolType();
            statement.ToType = ToStackData.GetSymbolType();
            statement.BrokenLine.Points.AddRange(points);

            // A jump needs at least two coordinates: its anchor is the second one shifted up and
            // left by InputPortDelta, and with fewer points the anchor stays as created.
            if (points.Count() > 1)
                statement.Point.Pt = ResolveTopLeftCorner(points.Skip(1).First(), Isa5SfcJump.InputPortDelta);

            return statement;
        }

        /// <summary>
        /// Takes the smallest X and the smallest Y separately, so the corner need not be one of the
        /// points, then subtracts ConvergingInputPortDelta; for (10,40) and (30,20) it starts from
        /// (10,20). The zero fallbacks apply only to an empty list.
        /// </summary>
        private static Point ResolveSequenceControlTopLeftCorner(IEnumerable<IAcfPoint> points)
        {
            var sortedPointsByXCoord = points.ToList();
            sortedPointsByXCoord.Sort(ComparePointX);

            var sortedPointsByYCoord = points.ToList();
            sortedPointsByYCoord.Sort(ComparePointY);

            var xMostLeft = sortedPointsByXCoord.Any() ? sortedPointsByXCoord.First().Pt.X : 0;
            var yMostTop = sortedPointsByYCoord.Any() ? sortedPointsByYCoord.First().Pt.Y : 0;

            // checked makes the subtraction throw OverflowException instead of wrapping near
            // int.MinValue.
            return new Point(checked(xMostLeft - Isa5SfcSequenceControl.ConvergingInputPortDelta.Width), checked(yMostTop - Isa5SfcSequenceControl.ConvergingInputPortDelta.Height));
        }

        private static Point ResolveTopLeftCorner(IAcfPoint point, Size delta)
        {
            var topCorner = point.Pt;

            return new Point(checked(topCorner.X - delta.Width), checked(point.Pt.Y - delta.Height));
        }

        private static AcfSequenceQualifier GetQualifier(string identifier)
        {
            // Pairs are structs, so a miss yields a default pair whose null Key makes the lookup
            // fall back to SelectionDivergence. ORCONVCONNECT maps to SelectionConvergence, like
            // ORCONV.
            var qualifierPair = GetSequenceQualifiers().FirstOrDefault(keyValue => keyValue.Key == identifier);
            if (qualifierPair.Key == null)
                return AcfSequenceQualifier.SelectionDivergence;

            return qualifierPair.Value;
        }

        private static bool IsNormalizedSequenceControl(string identifier)
        {
            // True unless the identifier is ORCONVCONNECT, the only non-normalized signature
            // listed.
            return GetNonNormalizedSequenceControl().All(signature => signature != identifier);
        }

        private static IEnumerable<KeyValuePair<string, AcfSequenceQualifier>> GetSequenceQualifiers()
        {
            yield return new KeyValuePair<string, AcfSequenceQualifier>(OrDiv, AcfSequenceQualifier.SelectionDivergence);
            yield return new KeyValuePair<string, AcfSequenceQualifier>(OrConv, AcfSequenceQualifier.SelectionConvergence);
            yield return new KeyValuePair<string, AcfSequenceQualifier>(AndDiv, AcfSequenceQualifier.SimultaneousDivergence);
            yield return new KeyValuePair<string, AcfSequenceQualifier>(AndConv, AcfSequenceQualifier.SimultaneousConvergence);
            yield return new KeyValuePair<string, AcfSequenceQualifier>(OrConvConnect, AcfSequenceQualifier.SelectionConvergence);
        }

        private static IEnumerable<string> GetNonNormalizedSequenceControl()
        {
            yield return OrConvConnect;
        }

        /// <summary>
        /// Negative when a lies left of b, so Sort orders ascending and the first element has the
        /// smallest X; a difference outside the int range throws.
        /// </summary>
        private static int ComparePointX(IAcfPoint a, IAcfPoint b)
        {
            return checked(a.Pt.X - b.Pt.X);
        }

        private static int ComparePointY(IAcfPoint a, IAcfPoint b)
        {
            return checked(a.Pt.Y - b.Pt.Y);
        }
    }
}
