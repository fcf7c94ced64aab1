/*
 * Breakpoint tied to one expression in a language container. The expression is stored as two
 * integers taken from its persistent id, so it can be bound again later through the container's id
 * and the IAcfCamProject found above the container. For a ladder rung, the line is the rung's
 * 1-based position among the rungs in its parent's statements. That line is recomputed on each
 * location read, so it follows rungs being inserted or removed. Callers cannot set the location.
 * GetLocation writes a recomputed line back through the base class when it differs.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.ObviFen.Control.Imperative.Fbd;
using ZalveLia.ObviFen.Control.Imperative.Ld;
using System;

namespace ZalveLia.ObviFen.DeviceManagement
{
    sealed class Isa5ExpressionBreakpoint : Isa5Breakpoint, IAcfExpressionBreakpoint
    {
        private readonly int _leftId;
        private readonly int _rightId;

        private static AcfLocation createLocation(Isa5QLDRung rung)
        {
            uint line = 0;
            foreach (IAcfExpression expression in ((IAcfExpressionCollectionProvider)((Isa5QLDRung)rung).Parent).Statements)
            {
                Isa5QLDRung ladderElement = expression as Isa5QLDRung;
                if (null != ladderElement)
                {
                    checked { ++line; }

                    if (ladderElement == rung)
                    {
                        break;
                    }
                }
            }

            return new AcfLocation(line, 0);
        }

        public Isa5ExpressionBreakpoint(Isa5QLDRung rung)
            : base(rung.LanguageContainer, createLocation(rung))
        {
            if (null == rung)
            {
                throw new ArgumentNullException("rung");
            }

            ((IAcfExpressionPersistId)rung.Id).ToInt32Pair(out _leftId, out _rightId);
        }

        public Isa5ExpressionBreakpoint(IAcfExpression expression, IAcfLocation location)
            : base(expression.LanguageContainer, location)
        {
            if (null == expression)
            {
                throw new ArgumentNullException("expression");
            }
            if (null == location)
            {
                throw new ArgumentNullException("location");
            }

            ((IAcfExpressionPersistId)((IAcfElement)expression).Id).ToInt32Pair(out _leftId, out _rightId);
        }

        protected override void SetLocation(IAcfLocation location)
        {
            // The location is always derived from the expression, so setting it always throws.
            throw new System.NotSupportedException("Changing location is not supported because location depend on expression");
        }

        protected override IAcfLocation GetLocation()
        {
            IAcfLocation currentLocation = base.GetLocation();
            IAcfLocation workLocation = null;
            if (Expression is Isa5QLDRung)
            {
                // The rung's line is recounted from the current statement order.
                workLocation = createLocation((Isa5QLDRung)Expression);
            }
            else if (Expression is Isa5FBDPouCall)
            {
                // An FBD POU call keeps its stored location, so the comparison below never changes
                // it. Other expression types, or an expression that can no longer be bound, also
                // keep the stored location.
                workLocation = base.GetLocation();
            }

            // Writing through base.SetLocation bypasses this class's override, which would throw.
            if (null != workLocation && workLocation.Line != currentLocation.Line)
            {
                base.SetLocation(workLocation);
                currentLocation = workLocation;
            }
            return currentLocation;
        }

        public IAcfExpression Expression
        {
            get
            {
                lock (SyncRoot)
                {
                    return getExpression();
                }
            }
        }

        private IAcfExpression getExpression()
        {
            // Returns null when the container is missing or has no parent, when no IAcfCamProject
            // is found above it, or when its id is not an IAcfLanguageContainerPersistId.
            IAcfExpression expression = null;
            IAcfLanguageContainer container = base.LanguageContainer;
            if (null != container && null != ((IAcfElement)base.LanguageContainer).Parent)
            {
                var camProject = Acf.AcfUtility.SearchInParent<IAcfCamProject>(((IAcfElement)base.LanguageContainer).Parent);
                var containerId = ((IAcfElement)container).Id as IAcfLanguageContainerPersistId;
                if (null != camProject && null != containerId)
                {
                    expression = containerId.BindExpression(camProject, _leftId, _rightId);
                }
            }
            return expression;
        }
    }
}
