/*
 * Ladder-diagram language container that maps a grid position (line, column) to the expressions
 * drawn there, and builds rung breakpoints from either a position or an expression. A private
 * tracer walks the container's statements depth-first, yielding each statement, its left and right
 * operands, nested statements, sub-branches and arguments. LocateElements runs that walk and keeps
 * expressions whose stored buffer location, divided by the parser's cell size, equals the
 * requested cell. The position-based breakpoint path takes the first matching expression and hands
 * it to the expression-based path, which needs an enclosing POU with debug info and registers the
 * resulting rung breakpoint with the library's online session manager when one exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Acf.Core.Diagnostics;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Grammars;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.ObviFen.Core.Diagnostics.Statement;
using ZalveLia.Workbench.Aam;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.Acf.Core.Shell;
using EnvDTE;
using ZalveLia.Workbench.Wpf;
namespace ZalveLia.ObviFen.Control.Imperative.Ld
{
    public sealed class Isa5QLDLanguageContainer : Isa5StatementLanguageContainer, IAcfBreakpointFactory, IAcfExpressionBreakpointFactory
    {
        /// <summary>
        /// Grid cell dimensions are taken from the LD parser, and ToLineNumber divides stored
        /// buffer coordinates by them, so both sides must use the same cell size for lookups to
        /// match.
        /// </summary>
        private static Size CellSize
        {
            get
            {
                return ZalveLia.ObviFen.Grammars.LDLanguageContainerParser.LDLanguageContainerParser.CellSize;
            }
        }
        /// <summary>
        /// Element passed on to the part factory built in CreateFactoryCore.
        /// </summary>
        public IAcfElement Context { get; private set; }

        public Isa5QLDLanguageContainer(IAcfElement context)
            : base(ZalveLia.Acf.Control.AcfLanguageContainerKind.LD)
        {
            this.Context = context;
        }

        /// <summary>
        /// Rebuilds the full traced expression list on every call and compares each entry's cell
        /// with the requested one. The target point puts column in X and line in Y, matching how
        /// stored locations are built below. Because this is an iterator, the SyncRoot lock stays
        /// held for as long as the caller keeps enumerating.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IAcfElement> LocateElements(int line, int column)
        {
            lock (this.SyncRoot)
            {
                System.Drawing.Point pnt = new System.Drawing.Point(column, line);
                Isa5QldExpressionTracer tracer = new Isa5QldExpressionTracer();
                var statements = tracer.Trace(this).Cast<IAcfExpression>();
                foreach (var statement in statements)
                {
                    // The tracer can yield null entries, for example a null sub-branch, so they
                    // are skipped here.
                    if (statement == null) continue;
                    // POU calls have their column shifted by one before conversion. This changes
                    // the cell only when the shift crosses a boundary: with a cell 100 wide,
                    // column 99 becomes 100 and lands in cell 1 instead of cell 0.
                    int dPouCallWidth = (statement is IAcfPouCall) ? 1 : 0;
                    System.Drawing.Point stNumber = new System.Drawing.Point(
                        (statement.TextBufferLocation.TextBufferColumn +
                            dPouCallWidth), statement.TextBufferLocation.TextBufferLine);
                    if (ToLineNumber(stNumber) == pnt)
                        yield return statement;
                }
            }
        }

        /// <summary>
        /// Filters LocateElements down to expressions. CreateBreakpointCore(location) uses only the
        /// first result.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IAcfExpression> LocateLineColumn(int line, int column)
        {
            lock (this.SyncRoot)
            {
                foreach (IAcfElement element in LocateElements(line, column))
                {
                    if (element is IAcfExpression)
                        yield return element as IAcfExpression;
                }
            }
        }

        /// <summary>
        /// A new tracer or text generator instance is created for each request. Other service types
        /// fall through to the base container.
        /// </summary>
        protected override object GetServiceCustomCore(Type serviceType)
        {
            if (serviceType == typeof(IIsa5StatementTracer))
            {
                return GetStatementTracer();
            }
            else if (serviceType == typeof(IAcfDiagnosticTextGenerator))
            {
                return GetDiagnosticGextGenerator();
            }
            else
            {
                return base.GetServiceCustomCore(serviceType);
            }
        }

        /// <summary>
        /// The expression breakpoint factory is advertised only when an enclosing POU exists and
        /// has debug info generation switched on. This is the same condition CreateBreakpointCore
        /// checks before building a breakpoint.
        /// </summary>
        protected override bool IsSelfServiceAvailable(Type serviceType)
        {
            if (serviceType == typeof(IAcfExpressionBreakpointFactory))
            {
                IIsa5Pou pouElement = AcfUtility.SearchInParent<IIsa5Pou>(this.Parent);
                if (pouElement != null)
                {
                    if (pouElement.IsGenerateDebugInfo == true)
                        return true;
                    else
                        return false;
                }
                return false;
            }
            return base.IsSelfServiceAvailable(serviceType);
        }

        private static IIsa5StatementTracer GetStatementTracer()
        {
            return new Isa5QldExpressionTracer();
        }

        protected override ZalveLia.ObviFen.Core.Authoring.IIsa5SourceCodeGenerator GetStfGenerator()
        {
            return new Isa5QLDLanguageContainerGenerator();
        }

        protected override ZalveLia.Acf.IAcfPartFactory CreateFactoryCore()
        {
            return new Isa5QLDLanguageContainerFactory(this.Context);
        }
        #region Diagnostic
        private static IAcfTextGenerator GetDiagnosticGextGenerator()
        {
            return new Isa5StatementLanguageContainerTextGenerator();
        }
        #endregion

        /// <summary>
        /// Integer division truncates, so every buffer coordinate inside a cell maps to the same
        /// cell index.
        /// </summary>
        private static System.Drawing.Point ToLineNumber(System.Drawing.Point graphicalPoint)
        {
            return new System.Drawing.Point(graphicalPoint.X / CellSize.Width, graphicalPoint.Y / CellSize.Height);
        }

        /// <summary>
        /// Yields in pre-order: each statement comes before its operands and children, so outer
        /// statements precede nested ones in LocateElements results.
        /// </summary>
        private class Isa5QldExpressionTracer : AcfPart, IIsa5StatementTracer
        {
            private static IEnumerable<IAcfExpression> GetExpressions(IAcfExpressionCollectionProvider expressionProvider)
            {
                // The lock is held for the whole walk, including nested recursion and whatever the
                // consumer does between yields.
                lock (expressionProvider.Statements.SyncRoot)
                {
                    foreach (IAcfExpression expression in expressionProvider.Statements)
                    {
                        yield return expression;
                        {
                            IAcfLeftExpressionProvider provider = expression as IAcfLeftExpressionProvider;
                            if (provider != null)
                            {
                                // Left and Right are returned as they are, without walking into
                                // them further.
                                yield return provider.Left;
                            }
                        }
                        {
                            IAcfRightExpressionProvider provider = expression as IAcfRightExpressionProvider;
                            if (provider != null)
                            {
                                yield return provider.Right;
                            }
                        }
                        {
                            IAcfExpressionCollectionProvider provider = expression as IAcfExpressionCollectionProvider;
                            if (provider != null)
                            {
                                // Nested statement collections recurse through this same method,
                                // so any depth of nesting is flattened into one sequence.
                                foreach (IAcfExpression ele in GetExpressions(provider))
                                {
                                    yield return ele;
                                }
                            }
                        }
                        {
                            IAcfSubBranchCollectionProvider provider = expression as IAcfSubBranchCollectionProvider;

                            if (provider != null)
                            {
                                // Sub-branches are expanded by GetSubBranches, which calls back
                                // into this method for each branch's own statements.
                                foreach (IAcfExpression ele in GetSubBranches(provider))
                                {
                                    yield return ele;
                                }

                            }

                        }
                        {
                            IAcfArgumentCollectionProvider provider = expression as IAcfArgumentCollectionProvider;
                            if (provider != null)
                            {
                                foreach (IAcfExpression ele in GetArguments(provider))
                                {
                                    yield return ele;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Each sub-branch is yielded itself, then its statements via GetExpressions, then its
            /// own nested sub-branches recursively. A null sub-branch is still yielded but is not
            /// descended into.
            /// </summary>
            private static IEnumerable<IAcfExpression> GetSubBranches(IAcfSubBranchCollectionProvider subBranchesProvider)
            {
                lock (subBranchesProvider.SubBranches.SyncRoot)
                {
                    foreach (IAcfSubBranch subBranch in subBranchesProvider.SubBranches)
                    {
                        yield return subBranch;
                        if (subBranch != null)
                        {
                            foreach (var ele in GetExpressions(subBranch))
                            {
                                yield return ele;
                            }
                        }

                        if (subBranch is IAcfSubBranchCollectionProvider)
                        {
                            var tmpSubBranchCollection = subBranch as IAcfSubBranchCollectionProvider;
                            foreach (IAcfExpression ele in GetSubBranches(tmpSubBranchCollection))
                            {
                                yield return ele;
                            }
                        }

                    }
                }
            }

            /// <summary>
            /// Arguments are yielded but not descended into, so expressions inside an argument are
            /// not traced.
            /// </summary>
            private static IEnumerable<IAcfExpression> GetArguments(IAcfArgumentCollectionProvider argumentsProvider)
            {
                lock (argumentsProvider.Arguments.SyncRoot)
                {
                    foreach (IAcfArgument argument in argumentsProvider.Arguments)
                    {
                        yield return argument;

                    }
                }
            }

            public IEnumerable<IAcfPart> Trace(IAcfLanguageContainer languageContainer)
            {

                // A container that does not implement IAcfStatementLanguageContainer makes this
                // cast throw InvalidCastException.
                IAcfStatementLanguageContainer container = (IAcfStatementLanguageContainer)languageContainer;

                // The walk is lazy, so collection locks are taken only once the caller starts
                // enumerating.
                return GetExpressions(container).Select(expression => { return expression; });

            }
        }
        #region Breakpoint functions

        /// <summary>
        /// All four explicit interface methods delegate to the two CreateBreakpointCore overloads.
        /// A null context leaves the breakpoint's Context unset.
        /// </summary>
        IAcfBreakpoint IAcfBreakpointFactory.CreateBreakpoint(IAcfLocation location)
        {

            return this.CreateBreakpointCore(location, null);
        }

        IAcfBreakpoint IAcfBreakpointFactory.CreateBreakpoint(IAcfLocation location, IAcfServiceProviderElement context)
        {

            return this.CreateBreakpointCore(location, context);
        }

        IAcfExpressionBreakpoint IAcfExpressionBreakpointFactory.CreateBreakpoint(IAcfExpression expression)
        {
            return this.CreateBreakpointCore(expression, null);
        }

        IAcfExpressionBreakpoint IAcfExpressionBreakpointFactory.CreateBreakpoint(IAcfExpression expression, IAcfServiceProviderElement context)
        {
            return this.CreateBreakpointCore(expression, context);

        }

        /// <summary>
        /// Returns null when no expression lies in the cell. Line and Column are cast to int before
        /// the lookup.
        /// </summary>
        private IAcfBreakpoint CreateBreakpointCore(IAcfLocation location, IAcfServiceProviderElement context)
        {
            if (location == null)
            { throw new ArgumentNullException("location"); }

            IAcfExpressionBreakpoint breakpoint = null;

            IAcfExpression firstExpression = null;

            // Only the first match is used. Disposing the enumerator early runs the iterator's
            // finally blocks, which releases the locks taken during the lookup.
            using (IEnumerator<IAcfExpression> expressions = this.LocateLineColumn((int)location.Line, (int)location.Column).GetEnumerator())
            {
                if (expressions.MoveNext())
                    firstExpression = expressions.Current;
            }


            if (firstExpression != null)
            {
                breakpoint = CreateBreakpointCore(firstExpression, context);

            }

            return breakpoint;
        }

        /// <summary>
        /// Breakpoints are per rung: any expression inside a rung yields a breakpoint wrapping that
        /// whole rung.
        /// </summary>
        private IAcfExpressionBreakpoint CreateBreakpointCore(IAcfExpression expression, IAcfServiceProviderElement context)
        {
            if (expression == null)
                throw new ArgumentNullException("expression");

            Isa5ExpressionBreakpoint breakpoint = null;

            IIsa5Pou pouElement = AcfUtility.SearchInParent<IIsa5Pou>(this.Parent);

            if (pouElement != null && pouElement.IsGenerateDebugInfo == true)
            {
                // Any expression found by the tracer in this container qualifies, including
                // expressions nested inside a rung.
                if (new Isa5QldExpressionTracer().Trace(this).Contains(expression))
                {
                    // The expression may itself be the rung; otherwise the nearest rung above it
                    // is used.
                    IAcfRung rung =
                        expression as IAcfRung ?? AcfUtility.SearchInParent<IAcfRung>(expression.Parent);

                    // Only Isa5QLDRung instances are accepted, and any other rung type leaves the
                    // result null.
                    if (rung != null && rung is Isa5QLDRung)
                    {
                        breakpoint = new Isa5ExpressionBreakpoint((Isa5QLDRung)rung);
                        if (context != null)
                        { breakpoint.Context = context; }
                    }
                }
            }
            else
            {
                // The status bar message appears only when there is no POU or debug info is off. A
                // matching POU whose expression is not traced here, or has no QLD rung, returns
                // null silently.
                DTE service = ((System.IServiceProvider)AcfShell.Shell).GetService(typeof(DTE)) as DTE;

                if (service != null)
                {
                    service.StatusBar.Text = global::ZalveLia.ObviFen.Globalization.Control.BreakPointAddFail;
                    service.StatusBar.Highlight(true);
                }
            }

            // This runs after either branch, but only a non-null breakpoint is added. The library
            // must also be an IAcfCamProject, or the cast throws.
            IIsa5Library library = AcfUtility.SearchInParent<IIsa5Library>(this);

            if (library != null)
            {
                var manager = ((IAcfCamProject)library).OnlineSessionManager as Isa5OnlineSessionManager;
                if (manager != null && breakpoint != null)
                {
                    // The value returned by AddBreakpoint becomes the breakpoint's running state.
                    breakpoint.SetRunning(manager.AddBreakpoint(breakpoint));
                }
            }

            // May be null. Failure is reported through the status bar or the null result, not by
            // an exception.
            return breakpoint;
        }

        #endregion

    }
}
