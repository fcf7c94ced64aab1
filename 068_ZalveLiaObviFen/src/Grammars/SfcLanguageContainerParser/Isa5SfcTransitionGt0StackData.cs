/*
 * Turns the parsed graphical SFC elements of one container into linked statements in
 * SfcStatements. PostInitialize runs once after construction: it snapshots the steps, fills link
 * endpoints named in the stack data, and adds the normalized branch bars. It then walks
 * transitions, bars and steps so each link gets its neighbours and is added, and finishes with
 * jumps that have no source. A successor is found through a link's To, or geometrically by
 * matching a link's end point against bar points or the start points of other links. The Trace
 * methods follow a path recursively, and a stack of elements under trace stops cycles.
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

namespace ZalveLia.ObviFen.Grammars.SfcLanguageContainerParser {
    internal class Isa5SfcTransitionGt0StackData : StackData {
        private readonly Isa5SfcLanguageContainer _container;
        private readonly Isa5SfcListStackData<Isa5SfcCodeInfoStackData> _codeInfosStackData;
        /// <summary>
        /// Snapshot of the steps in SfcStatements, taken by InitializeSteps. FindSucceedingStep
        /// searches only this list, so steps added to SfcStatements later are never matched.
        /// </summary>
        private IList<Isa5SfcStep> _steps;
        /// <summary>
        /// Elements whose TraceStepTransition call is still running. Reaching one of them again
        /// returns an empty path instead of recursing forever.
        /// </summary>
        private readonly Stack<IAcfSfcElement> _tracingStepTransitions;

        public Isa5SfcTransitionGt0StackData(IAcfElement context, Isa5SfcLanguageContainer container, Isa5SfcListStackData<Isa5SfcCodeInfoStackData> codeInfosStackData) {
            Context = context;
            _container = container;
            _codeInfosStackData = codeInfosStackData;
            _tracingStepTransitions = new Stack<IAcfSfcElement>();
        }

        public IAcfElement Context { get; private set; }

        /// <summary>
        /// The order matters. Steps must be captured before any lookup of the step under a bar, and
        /// named endpoints must be set before tracing reads link.To. Each later pass skips links
        /// that an earlier pass already put into SfcStatements.
        /// </summary>
        public void PostInitialize() {
            InitializeSteps();
            ResolveLinks();
            AggregateSequenceControls();
            AggregateTransitionsLinks();
            AggregateSequenceControlsLinks();
            AggregateStepsLinks();
            AggregateFloatingJumps();
        }

        private void ResolveLinks() {
            var codeInfoStackDatas = _codeInfosStackData.Value.OfType<Isa5SfcGraphicalInfoStackData>();
            foreach (var codeInfoStackData in codeInfoStackDatas) {
                // Only graphical stack data holding a link are touched, and an endpoint is set
                // only when the stack data named one. Unnamed ends stay null for later passes to
                // fill from geometry or from neighbours on a traced path.
                if (codeInfoStackData.FromStackData != null && codeInfoStackData.Statement is Isa5SfcLinkBase) {
                    ((Isa5SfcLinkBase)codeInfoStackData.Statement).From = codeInfoStackData.FromStackData.ResolveElementName(_container);
                }

                if (codeInfoStackData.ToStackData != null && codeInfoStackData.Statement is Isa5SfcLinkBase) {
                    ((Isa5SfcLinkBase)codeInfoStackData.Statement).To = codeInfoStackData.ToStackData.ResolveElementName(_container);
                }
            }
        }

        /// <summary>
        /// A jump without a source is still added to the statement list. Its target is set only
        /// when the element after it is a non-normalized branch bar.
        /// </summary>
        private void AggregateFloatingJumps() {
            // Jumps come from the stack data rather than from SfcStatements, so every parsed jump
            // is examined whether or not a trace already handled it.
            var jumps = ExtractLinks().OfType<Isa5SfcJump>();
            foreach (var jump in jumps) {
                if (jump.From == null) {
                    var succeedingElement = FindSucceedingElement(jump);
                    if (succeedingElement is Isa5SfcSequenceControl && !((Isa5SfcSequenceControl)succeedingElement).IsNormalized) {
                        jump.To = FindSucceedingStep((Isa5SfcSequenceControl)succeedingElement);
                    }
                    _container.SfcStatements.Add(jump);
                }
            }
        }

        private void AggregateStepsLinks() {
            foreach (var step in _steps) {
                // Only the first link whose From is this step is handled here.
                var succeedingLink = FindSucceedingLink(step);
                if (succeedingLink != null) {
                    ResolveLinkAndAggregateIfNecessary(step, succeedingLink);
                }
            }
        }

        private void AggregateSequenceControlsLinks() {
            var sequenceControls = ExtractNormalizedSequenceControls();
            foreach (var sequenceControl in sequenceControls) {
                // For a divergence the first point is skipped and every other point may start a
                // branch link. For any other qualifier, only the link starting at the first point
                // is followed.
                if (sequenceControl.Qualifier == AcfSequenceQualifier.SelectionDivergence || sequenceControl.Qualifier == AcfSequenceQualifier.SimultaneousDivergence) {
                    foreach (var point in sequenceControl.BrokenLine.Points.Where(point => point != sequenceControl.BrokenLine.Points.First())) {
                        var succeedingLink = FindSucceedingLink(sequenceControl, point);
                        if (succeedingLink != null) {
                            ResolveLinkAndAggregateIfNecessary(sequenceControl, succeedingLink);
                        }
                    }
                }
                else {
                    var succeedingLink = FindSucceedingLink(sequenceControl, sequenceControl.BrokenLine.Points.First());
                    if (succeedingLink != null) {
                        ResolveLinkAndAggregateIfNecessary(sequenceControl, succeedingLink);}
                }
            }
        }

        private void AggregateSequenceControls() {
            var sequenceControls = ExtractNormalizedSequenceControls();
            _container.SfcStatements.AddRange(sequenceControls.Cast<IAcfSfcElement>());
        }

        private void AggregateTransitionsLinks() {
            // Taken as a list up front, so statements added inside the loop do not change which
            // transitions are visited.
            var transitions = _container.SfcStatements.OfType<Isa5SfcTransition>().ToList();
            foreach (var transition in transitions) {
                // Dequeue empties the reference queues, so each reference is traced once and a
                // repeated call finds nothing left to trace.
                while (transition.PreceedingStepReferences.Any()) {
                    var preceedingStepReference = transition.PreceedingStepReferences.Dequeue();
                    if (preceedingStepReference.Step != null) {
                        var traceElements = TraceStepTransition(preceedingStepReference.Step, transition);
                        // The path is kept only if it reaches the transition. Example: step S,
                        // link L with To set to T, and transition T trace as [S, L, T], and L gets
                        // From S if it had none.
                        if (traceElements.Last() == transition) {
                            ResolveLinksAndAggregatesIfNecessary(traceElements);
                        }
                    }
                }

                while (transition.SucceedingStepReferences.Any()) {
                    var succeedingStepReference = transition.SucceedingStepReferences.Dequeue();
                    if (succeedingStepReference.Step != null) {
                        var traceElements = TraceStepTransition(transition, succeedingStepReference.Step);
                        if (traceElements.Last() == succeedingStepReference.Step) {
                            ResolveLinksAndAggregatesIfNecessary(traceElements);
                        }
                    }
                }

                // The transition's own first outgoing link is aggregated as well, covering links
                // that no step reference leads through.
                var succeedingLink = FindSucceedingLink(transition);
                if (succeedingLink != null) {
                    ResolveLinkAndAggregateIfNecessary(transition, succeedingLink);
                }
            }
        }

        /// <summary>
        /// Fills the gaps along a traced path: each link with no To points at the next element, and
        /// each link with no From points at the previous one. Links that already have ends keep
        /// them.
        /// </summary>
        private void ResolveLinksAndAggregatesIfNecessary(IEnumerable<IAcfSfcElement> elements) {
            var consolidatedElements = ConsolidateSfcElements(elements);
            IAcfSfcElement preceedingElement = null;

            foreach (var element in consolidatedElements) {
                var asInterrnalLink = preceedingElement as Isa5SfcLinkBase;
                if (asInterrnalLink != null && asInterrnalLink.To == null) {
                    asInterrnalLink.To = element;
                }
                
                var asLink = element as Isa5SfcLinkBase;
                if (asLink != null && asLink.From == null) {
                    asLink.From = preceedingElement;
                }

                preceedingElement = element;

                // A jump with a known source also gets a separate link from that source, built by
                // CreatePreceedingJumpLinkAndAggregateIfNecessary.
                var asJump = element as Isa5SfcJump;
                if (asJump != null && asJump.From != null){
                    CreatePreceedingJumpLinkAndAggregateIfNecessary(asJump);
                }
            }
            
            // Every link on the path that is not yet in SfcStatements is added, including links
            // that were already complete. Steps, transitions and bars on the path are not added
            // here.
            var links = consolidatedElements.OfType<Isa5SfcLinkBase>().Where(link => !IsLinkAggregated(link));
            _container.SfcStatements.AddRange(links.Cast<IAcfSfcElement>());
        }

        /// <summary>
        /// Handles a single link with a known predecessor. It returns without adding when the link
        /// is already present or when no successor exists. A successor that is a non-normalized bar
        /// is replaced by the step under it; if that step is null, an unset To stays null.
        /// </summary>
        private void ResolveLinkAndAggregateIfNecessary(IAcfSfcElement preceedingElement, Isa5SfcLinkBase link) {
            if (IsLinkAggregated(link)) {
                return;
            }

            var succeedingElement = FindSucceedingElement(link);
            if (succeedingElement == null) {
                return;
            }

            if (succeedingElement is Isa5SfcSequenceControl && !((Isa5SfcSequenceControl)succeedingElement).IsNormalized) {
                succeedingElement = FindSucceedingStep((Isa5SfcSequenceControl)succeedingElement);
            }

            if (link.From == null) {
                link.From = preceedingElement;
            }
            
            if (link.To == null) {
                link.To = succeedingElement;
            }
            
            _container.SfcStatements.Add(link);
        }

        private void CreatePreceedingJumpLinkAndAggregateIfNecessary(Isa5SfcLinkBase jump) {
            // A jump fed directly by a link needs no extra link. For any other source, a new link
            // runs from the source to the jump.
            if (jump.From is Isa5SfcLinkBase) {
                return;
            }

            var link = Isa5SfcLanguageContainerFactory.CreateLink(Context);
            
            link.From = jump.From;
            link.To = jump;
            // At most the jump's first two points are copied, as new point objects, so the new
            // link follows the start of the jump's line without sharing its points.
            if (jump.BrokenLine.Points.Any()) {
                link.BrokenLine.Points.Add(new AcfPoint(new Point(jump.BrokenLine.Points[0].Pt.X, jump.BrokenLine.Points[0].Pt.Y)));
            }
            if (jump.BrokenLine.Points.Count > 1) {
                link.BrokenLine.Points.Add(new AcfPoint(new Point(jump.BrokenLine.Points[1].Pt.X, jump.BrokenLine.Points[1].Pt.Y)));
            }
            
            // This test runs on the freshly built link, so it blocks the add only when
            // SfcStatements already holds an element that Contains treats as equal to it.
            if (IsLinkAggregated(link)) {
                return;
            }

            _container.SfcStatements.Add(link);
        }

        /// <summary>
        /// Prepares a path for the gap-filling walk. Non-normalized bars are dropped, and each run
        /// of adjacent Isa5SfcLink elements is folded into the run's first link. That first link
        /// itself is changed: it takes the later links' points, ToType and To. Example: [S, L1,
        /// bar, L2, T] with a non-normalized bar gives [S, L1, T], where L1 holds its own points
        /// followed by L2's and L1.To is set to L2.To. Jumps are not merged.
        /// </summary>
        private static IEnumerable<IAcfSfcElement> ConsolidateSfcElements(IEnumerable<IAcfSfcElement> elements) {
            var result = new List<IAcfSfcElement>();
            IAcfSfcElement preceedingElement = null;
            foreach (var element in elements) {
                if (element is Isa5SfcSequenceControl && !((Isa5SfcSequenceControl)element).IsNormalized) {
                    // Skipping leaves the previous element unchanged, so links on both sides of a
                    // dropped bar still merge.
                    continue;
                }

                if (preceedingElement is Isa5SfcLink && element is Isa5SfcLink) {
                    var preceedingLink = (Isa5SfcLink)preceedingElement;
                    var succeedingLink = (Isa5SfcLink)element;
                    
                    foreach (var point in succeedingLink.BrokenLine.Points) {
                        preceedingLink.BrokenLine.Points.Add(new AcfPoint(point.Pt));
                    }
                    preceedingLink.ToType = succeedingLink.ToType;
                    preceedingLink.To = succeedingLink.To;
                }
                else {
                    result.Add(element);
                }
                
                // Kept at the last element of the result, so a third link in a row is also merged
                // into the first link of the run.
                preceedingElement = result.Last();
            }

            return result;
        }

        private bool IsLinkAggregated(IAcfSfcElement link) {
            return _container.SfcStatements.Contains(link);
        }

        private IEnumerable<Isa5SfcSequenceControl> ExtractSequenceControls() {
            var codeInfoStackDatas = _codeInfosStackData.Value.OfType<Isa5SfcGraphicalInfoStackData>();
            return codeInfoStackDatas.Select(stackData => stackData.Statement).OfType<Isa5SfcSequenceControl>();
        }

        private IEnumerable<Isa5SfcSequenceControl> ExtractNormalizedSequenceControls() {
            return ExtractSequenceControls().Where(sequenceControl => sequenceControl.IsNormalized);
        }

        /// <summary>
        /// Jumps are included because they are link bases. No result is cached, so every successor
        /// search scans all graphical stack data again.
        /// </summary>
        private IEnumerable<Isa5SfcLinkBase> ExtractLinks() {
            var codeInfoStackDatas = _codeInfosStackData.Value.OfType<Isa5SfcGraphicalInfoStackData>();
            return codeInfoStackDatas.Select(stackData => stackData.Statement).OfType<Isa5SfcLinkBase>();
        }

        private void InitializeSteps() {
            _steps = _container.SfcStatements.OfType<Isa5SfcStep>().ToList();
        }

        /// <summary>
        /// Returns from followed by the path from its first outgoing link. The path ends at to, or
        /// wherever it dead-ends, so callers check Last(). The result is [from] alone when from
        /// equals to or has no outgoing link.
        /// </summary>
        private IEnumerable<IAcfSfcElement> TraceStepTransition(IAcfSfcElement from, IAcfSfcElement to) {
            if (from == null || to == null) {
                throw new ArgumentNullException();
            }
            
            if (_tracingStepTransitions.Contains(from)) {
                return Enumerable.Empty<IAcfSfcElement>();
            }
            _tracingStepTransitions.Push(from);

            try {
                var result = new List<IAcfSfcElement> { from };

                if (from == to) {
                    return result;
                }

                var link = FindSucceedingLink(from);
                if (link == null) {
                    return result;
                }

                // TraceLink runs as an argument before the finally pops from, so from is still on
                // the guard stack during the deeper trace, and a cycle back to it is detected.
                return result.Concat(TraceLink(link, to));
            }
            finally {
                _tracingStepTransitions.Pop();
            }
        }

        /// <summary>
        /// Pushes nothing onto the guard stack; cycles through bars are caught only when the path
        /// reaches a step or transition again.
        /// </summary>
        private IEnumerable<IAcfSfcElement> TraceSequenceControl(Isa5SfcSequenceControl from, IAcfSfcElement to) {
            if (from == null || to == null) {
                throw new ArgumentNullException();
            }

            var result = new List<IAcfSfcElement> { from };

            if (from == to) {
                return result;
            }

            // A non-normalized bar is not part of the path's continuation through links. Tracing
            // resumes at the step whose input port lies on the bar.
            if (!from.IsNormalized) {
                var succeedingStep = FindSucceedingStep(from);
                if (succeedingStep == null) {
                    return result;
                }

                return result.Concat(TraceStepTransition(succeedingStep, to));
            }

            Isa5SfcLinkBase link = null;

            if (from.Qualifier == AcfSequenceQualifier.SelectionDivergence || from.Qualifier == AcfSequenceQualifier.SimultaneousDivergence) {
                // Each branch is tried in point order, and the first whose path ends at to wins.
                // If none does, only the bar is returned, which the callers' Last() check rejects.
                foreach (var point in from.BrokenLine.Points.Where(point => point != from.BrokenLine.Points.First())) {
                    link = FindSucceedingLink(from, point);
                    if (link != null) {
                        var traceResult = TraceLink(link, to);
                        if (traceResult.Last() == to) {
                            return result.Concat(traceResult);
                        }
                    }
                }
                
                return result;
            }

            link = FindSucceedingLink(from,from.BrokenLine.Points.First());
            if (link == null) {
                return result;
            }

            return result.Concat(TraceLink(link, to));
        }

        private IEnumerable<IAcfSfcElement> TraceLink(Isa5SfcLinkBase from, IAcfSfcElement to) {
            if (from == null || to == null) {
                throw new ArgumentNullException();
            }

            // A chain of links is followed one segment at a time. A bar switches to
            // TraceSequenceControl, and any other element is traced as a step or transition.
            var result = new List<IAcfSfcElement> { from };

            if (from == to) {
                return result;
            }

            var succeedingElement = FindSucceedingElement(from);
            if (succeedingElement == null) {
                return result;
            }

            if (succeedingElement is Isa5SfcLinkBase) {
                return result.Concat(TraceLink((Isa5SfcLinkBase)succeedingElement, to));
            }

            if (succeedingElement is Isa5SfcSequenceControl) {
                return result.Concat(TraceSequenceControl((Isa5SfcSequenceControl)succeedingElement, to));
            }

            return result.Concat(TraceStepTransition(succeedingElement, to));
        }

        private IAcfSfcElement FindSucceedingElement(Isa5SfcLinkBase link) {
            if (link.To != null) {
                return link.To;
            }

            // With no explicit To, the symbol type at the link's end selects the bar qualifier to
            // search for at the link's end point.
            switch (link.ToType) {
                case Isa5SfcSymbolType.SYMB_ANDCONV:
                    return FindSucceedingSequenceControl(AcfSequenceQualifier.SimultaneousConvergence, link.GetToPoint());
                case Isa5SfcSymbolType.SYMB_ANDDIV:
                    return FindSucceedingSequenceControl(AcfSequenceQualifier.SimultaneousDivergence, link.GetToPoint());
                case Isa5SfcSymbolType.SYMB_ORCONV:
                    return FindSucceedingSequenceControl(AcfSequenceQualifier.SelectionConvergence, link.GetToPoint());
                case Isa5SfcSymbolType.SYMB_ORDIV:
                    return FindSucceedingSequenceControl(AcfSequenceQualifier.SelectionDivergence, link.GetToPoint());
                case Isa5SfcSymbolType.SYMB_LNK:
                    // A plain link symbol continues in the link whose FromType is also a link
                    // symbol and whose start point equals this end point.
                    return FindSucceedingLink(link.ToType, link.GetToPoint());
                // Steps, transitions and other symbol types are reached only through an explicit
                // To.
                default:
                    return null;
            }
        }

        private Isa5SfcSequenceControl FindSucceedingSequenceControl(AcfSequenceQualifier qualifier, IAcfPoint point) {
            // Returns the first bar of that qualifier whose broken line contains the point,
            // compared by the points' equality, or null.
            return ExtractSequenceControls().FirstOrDefault(sequenceControl => sequenceControl.Qualifier == qualifier && sequenceControl.BrokenLine.Points.Contains(point));
        }

        private IAcfStep FindSucceedingStep(Isa5SfcSequenceControl from) {
            if (from.IsNormalized) {
                throw new ArgumentException();
            }

            var delta = Isa5SfcElement.StepTransitionInputPortDelta;
            // A step at (40, 100) matches when the bar's line holds (40 + delta.Width, 100 +
            // delta.Height). Checked arithmetic throws OverflowException rather than wrapping. The
            // result is null when no step's input port lies on the bar.
            var succeedingStep = _steps.FirstOrDefault(step => from.BrokenLine.Points.Contains(new AcfPoint(new Point(checked(step.Point.Pt.X + delta.Width), checked(step.Point.Pt.Y + delta.Height)))));
            return succeedingStep;
        }

        private Isa5SfcLinkBase FindSucceedingLink(IAcfSfcElement from) {
            // Compares by reference with the element set as From. The first link in stack data
            // order wins.
            return ExtractLinks().FirstOrDefault(link => link.From == from);
        }

        private Isa5SfcLinkBase FindSucceedingLink(Isa5SfcSymbolType linkType, IAcfPoint toPoint) {
            return ExtractLinks().FirstOrDefault(link => link.FromType == linkType && link.GetFromPoint().Equals(toPoint));
        }

        private Isa5SfcLinkBase FindSucceedingLink(IAcfSequenceControl sequenceControl, IAcfPoint toPoint) {
            // The link's FromType must fit the bar's qualifier, as IsFromTypeCorrespondsQualifier
            // decides, and the link must start exactly at the given bar point.
            return ExtractLinks().FirstOrDefault(link => link.IsFromTypeCorrespondsQualifier(sequenceControl.Qualifier) && link.GetFromPoint().Equals(toPoint));
        }
    }
}
