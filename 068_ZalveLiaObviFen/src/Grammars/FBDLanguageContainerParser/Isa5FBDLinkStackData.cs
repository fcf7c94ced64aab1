/*
 * Models one link of a function block diagram during parsing and turns it into a link expression.
 * The constructor keeps the box ids, the port indexes, the negation flag and a copy of the route
 * points. UpdateBoxes must then resolve both ids before CreateStatementCore runs, because that
 * method reads the source box's statement. CreateStatementCore picks parameter accesses on call
 * boxes and wraps the source in a NOT when the link is negated. It records the ids and ports on
 * the link, and PostInitialize then appends the scaled route.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.ObviFen.Control.Imperative.Fbd;

namespace ZalveLia.ObviFen.Grammars.FBDLanguageContainerParser {

    internal sealed class Isa5FBDLinkStackData : Isa5FBDElementStackData {
        private bool _isNegated;
        private Isa5FBDBoxStackData _fromBox;
        private int _fromBoxId;
        private int _fromData;
        private Isa5FBDBoxStackData _toBox;
        private int _toBoxId;
        private int _toData;
        private List<Point> _points;

        public Isa5FBDLinkStackData(FBDLanguageContainerParser parser, bool isNegated,
            int fromBoxId, int fromData, int toBoxId, int toData, IEnumerable<Point> points)
            : base(parser) {

            _isNegated = isNegated;
            _fromBoxId = fromBoxId;
            _fromData = fromData;
            _toBoxId = toBoxId;
            _toData = toData;
            // Copies the sequence, so later changes to the caller's collection do not change the
            // stored route.
            _points = new List<Point>(points);
        }

        /// <summary>
        /// The dictionary indexer throws when either id is missing, so both ends of every link must
        /// name boxes that are already in the index.
        /// </summary>
        public void UpdateBoxes(Dictionary<int, Isa5FBDBoxStackData> boxesIndex) {
            _fromBox = boxesIndex[_fromBoxId];
            _toBox = boxesIndex[_toBoxId];
        }

        public Point EndingPoint {
            get {
                if (_toBox == null) {
                    return new Point(Int32.MaxValue, Int32.MaxValue);
                }
                
                Rectangle bounds = _toBox.Bounds;
                int dataCount = _toBox.InputData.Length + _toBox.InputEvent.Length;
                // Ports are spaced evenly down the left edge. With Height 100 and two data plus
                // two event inputs, the step is 100 / 4 = 25, so port 2 lands at Top + 50. Integer
                // division drops any remainder.
                return new Point(bounds.Left, bounds.Top + (_toData * (bounds.Height / dataCount)));
            }
        }

        public Isa5FBDBoxStackData FromBox {
            get { return _fromBox; }
        }

        public Isa5FBDBoxStackData ToBox {
            get { return _toBox; }
        }

        private IAcfArgument GetArgumentAccess(Isa5FBDPouCallStackData pouCallBox, bool isLeft, int parameter) {
            // The source side of a link reads a call's outputs and the target side reads its
            // inputs. An index past the end of the array gives null instead of throwing.
            IAcfArgument argument = isLeft ?
                (parameter < pouCallBox.OutputParameters.Length ? pouCallBox.OutputParameters[parameter] : null) :
                (parameter < pouCallBox.InputParameters.Length ? pouCallBox.InputParameters[parameter] : null);
            return argument;
        }

        /// <summary>
        /// Allows the derived class to post initialize the expression with additional information after
        /// the expression has been created and properly linked to its container.
        /// </summary>
        /// <param name="expression">The expression that was created.</param>
        protected override void PostInitialize(IAcfExpression expression) {
            IAcfBrokenLine brokenLine = expression is IAcfBrokenLineProvider ? ((IAcfBrokenLineProvider)expression).BrokenLine : null;
            if (brokenLine != null) {
                IAcfCollection<IAcfPoint> points = brokenLine.Points;
                foreach (Point point in _points) {
                    // Each stored point is scaled per axis. For example, (3, 4) with a factor of
                    // (10, 20) becomes (30, 80).
                    Point displayPoint = new Point(point.X * CoordinateFactor.X, point.Y * CoordinateFactor.Y);
                    points.Add(Isa5PouBodyFactory.CreatePoint(displayPoint));
                }
            }
        }

        protected override IAcfExpression CreateStatementCore() {
            IAcfExpression fromExpr = _fromBox.Statement;    // cannot be null
            IAcfExpression toExpr = _toBox.Statement;        // can be null (eg: loose link)

            if (_fromBox is Isa5FBDPouCallStackData) {
                fromExpr = GetArgumentAccess((Isa5FBDPouCallStackData)_fromBox, true, _fromData);
            }

            // Negation comes after the parameter lookup, so the NOT wraps the chosen output and
            // not the whole box.
            if (_isNegated) {
                Isa5Not notExpr = Isa5PouBodyFactory.CreateNot();
                notExpr.Right = fromExpr;
                fromExpr = notExpr;
            }

            if (_toBox is Isa5FBDPouCallStackData) {
                toExpr = GetArgumentAccess((Isa5FBDPouCallStackData)_toBox, false, _toData);
            }

            // The target expression is passed first, and the ids and ports keep the graphical
            // endpoints on the link.
            Isa5FBDLink link = Isa5FBDFactory.CreateLink(toExpr, fromExpr);
            link.LinkCore.LeftId = _fromBoxId;
            link.LinkCore.LeftPort = _fromData;
            link.LinkCore.RightId = _toBoxId;
            link.LinkCore.RightPort = _toData;
            PostInitialize(link);
            return link;
        }

    }

}
