/*
 * Holds the statements of an FBD diagram and connects them to editor locations, execution order,
 * breakpoints and distributed program copies. A nested tracer flattens the statement list,
 * together with each statement's Left and Right expressions, into one sequence. LocateElements and
 * LocateLineColumn use that sequence to match expressions whose top-left corner, divided into
 * legacy cells, equals a requested column and line; breakpoint creation then takes the first
 * match. Execution order is computed by saving the document, running an external tool over the
 * .stf file, reading the resulting .exo file into _execOrder, and copying the order numbers onto
 * statements. UpdateReferencesCore keeps same-named programs in line with the resources that
 * distributed calls refer to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.DeviceManagement;

using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Core.Diagnostics;
using ZalveLia.ObviFen.Control.Iec61131;

using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Legacy;
using System.Collections;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.ObviFen.Core.Diagnostics.Statement;
using ZalveLia.ObviFen.Control.Iec61499;

namespace ZalveLia.ObviFen.Control.Imperative.Fbd {
    /// <summary>
    /// This class represent the FBD language container of a Visual Studio project.
    /// </summary>
    [TypeDescriptionProvider(typeof(ZalveLia.ObviFen.Viewpoints.Properties.FBDLanguageContainerTypeDescriptorProvider))]
    public sealed class Isa5FBDLanguageContainer : Isa5StatementLanguageContainer
    {
        /// <summary>
        /// Maps an expression ID (its TextBufferLine, as written by the external tool) to its
        /// 1-based order in the .exo file; ReadExecutionOrder refills it and GetExecutionOrder
        /// reads it.
        /// </summary>
        private readonly Dictionary<int, int> _execOrder;
        private Point _coordinateFactor;
        private bool _isManualExecutionOrder;
        private bool _isScalingInFile;

        public IAcfElement Context { get; private set; }

        public string OneGainName = Isa5Operator.OneGainName;
        public string CornerName = Isa5Operator.OneGainName;

        private int _version = 1;
        /// <summary>
        /// Starts as Size.Empty (0 x 0) until CellSize is set; cell lookups use _legacyCellSize
        /// instead.
        /// </summary>
        private Size _cellSize = Size.Empty;

        /// <summary>
        /// Static, so every container returns this same generator instance from GetStfGenerator.
        /// </summary>
        private static readonly IIsa5SourceCodeGenerator _stfGenerator = new Isa5FBDLanguageContainerGenerator();

        private Size _scaling;
        /// <summary>
        /// Divisor for ToCell. A zero width or height makes the double division yield infinity or
        /// NaN, and the checked cast then throws OverflowException.
        /// </summary>
        private Size _legacyCellSize;

        public Isa5FBDLanguageContainer(IAcfElement context, Size legacyCellSize, Point coordinateFactor)
            : base(AcfLanguageContainerKind.FBD) {
            this.Context = context;
            _execOrder = new Dictionary<int, int>();
            _legacyCellSize = legacyCellSize;
            _coordinateFactor = coordinateFactor;
        }

        /// <summary>
        /// A CustomFBD value of 1 takes precedence over IsIec61499; only the first Isa5Pou thread
        /// element is inspected, and with none the base kind is returned.
        /// </summary>
        protected override AcfLanguageContainerKind GetKind() {
            Isa5Pou iPou = GetThreadElements<Isa5Pou>().FirstOrDefault();
            if (iPou != null && iPou.CustomFBD == 1)
                return AcfLanguageContainerKind.FbdCustom;
            else if (iPou != null && iPou.IsIec61499)
                return AcfLanguageContainerKind.IEC61499;
            return base.GetKind();
        }

        /// <summary>
        /// The lock on SyncRoot stays held across every yield until enumeration finishes or the
        /// enumerator is disposed. Because the tracer also yields Left and Right sub-expressions,
        /// several expressions can match one cell; note that the column becomes X and the line
        /// becomes Y.
        /// </summary>
        public override IEnumerable<IAcfElement> LocateElements(int line, int column) {
            lock (SyncRoot) {
                Point pt = new Point(column, line);
                Isa5FbdExpressionTracer item = new Isa5FbdExpressionTracer();
                foreach (IAcfExpression expression in item.Trace(this).Cast<IAcfExpression>()) {
                    IAcfRectangleProvider provider = expression as IAcfRectangleProvider;
                    if (provider != null && ToCell(provider.Bounds.Pt) == pt)
                    {
                        yield return expression;
                    }
                }
            }
        }

        public override bool IsManualExecutionOrder {
            get { return _isManualExecutionOrder; }
            set { _isManualExecutionOrder = value; }
        }

        /// <summary>
        /// Both settings must be on; if either is off, manual ordering is reported as unsupported
        /// whatever IsManualExecutionOrder holds.
        /// </summary>
        public override bool IsManualExecutionOrderSupported {
            get { return Isa5Settings.Current.GenerateOtherInformation && Isa5Settings.Current.SupportingExecutionOrder; }
        }

        /// <summary>
        /// First() throws InvalidOperationException when no IAcfPou thread element exists.
        /// Application POUs get their own table type; every other kind uses the base table.
        /// </summary>
        public override IAcfSymbolicElementTable CreateSymbolicElementTable() {
            IAcfPou pou = GetThreadElements<IAcfPou>().First();
            if (pou.Kind == AcfPouKind.Application)
                return new Isa5ApplicationSymbolicElementTable(this);
            else
                return base.CreateSymbolicElementTable();
        }

        /// <summary>
        /// Floor rather than truncation keeps negative coordinates in the right cell: X = -5 with
        /// width 20 gives floor(-0.25) = -1, not 0.
        /// </summary>
        private Point ToCell(Point graphicalPoint) {
            return new Point(
                checked((int)Math.Floor((double)graphicalPoint.X / (double)_legacyCellSize.Width)),
                checked((int)Math.Floor((double)graphicalPoint.Y / (double)_legacyCellSize.Height)));
        }

        #region Tracer
        /// <summary>
        /// Presents the statement list as a flat stream in which each statement is followed by its
        /// Left, then its Right expression, when it provides them.
        /// </summary>
        private class Isa5FbdExpressionTracer : AcfPart, IIsa5StatementTracer {

            private static IEnumerable<IAcfExpression> GetExpressions(IAcfExpressionCollectionProvider expressionProvider) {
                // Because this is an iterator, the lock is taken on the first MoveNext and
                // released only when the sequence ends or the enumerator is disposed.
                lock (expressionProvider.Statements.SyncRoot) // protect this code so nobody else modifies the statement list while we iterate over it
                {
                    foreach (IAcfExpression expression in expressionProvider.Statements) {
                        yield return expression;
                        // Left and Right are yielded without a null check, so callers must
                        // tolerate null items.
                        if (expression is IAcfLeftExpressionProvider) {
                            yield return ((IAcfLeftExpressionProvider)expression).Left;
                        }
                        if (expression is IAcfRightExpressionProvider) {
                            yield return ((IAcfRightExpressionProvider)expression).Right;
                        }
                    }
                }
            }

            #region IIsa5StatementTracer Members

            /// <summary>
            /// The cast throws InvalidCastException for containers that are not statement
            /// containers. Nothing is enumerated until the caller iterates.
            /// </summary>
            public IEnumerable<IAcfPart> Trace(IAcfLanguageContainer languageContainer) {
                IAcfStatementLanguageContainer fbdContainer = (IAcfStatementLanguageContainer)languageContainer;
                return GetExpressions(fbdContainer).Select(expression => (IAcfPart)expression);
            }

            #endregion
        }
        #endregion
        /// <summary>
        /// A new tracer is returned on each call; it holds no state between traces.
        /// </summary>
        private static IIsa5StatementTracer GetStatementTracer() {
            return new Isa5FbdExpressionTracer();
        }

        private static IAcfTextGenerator GetDiagnosticGextGenerator() {
            return new Isa5StatementLanguageContainerTextGenerator();
        }


        protected override IAcfPartFactory CreateFactoryCore() {
            return new Isa5FBDLanguageContainerFactory(Context);
        }

        /// <summary>
        /// An expression's ID is its TextBufferLine; the same value keys _execOrder. Throws when
        /// the expression has no text location or that location is null.
        /// </summary>
        public static int GetId(IAcfExpression expression) {
            if (expression == null)
                throw new ArgumentNullException("expression");
            IAcfTextBufferLocationPartProvider provider = expression as IAcfTextBufferLocationPartProvider;


            if (provider == null)
                throw new InvalidOperationException(SourceCode.NotSupportedTextLocation);
            if (provider.TextBufferLocation == null)
                throw new InvalidOperationException(SourceCode.NotSupportedTextLocationProperty);
            return provider.TextBufferLocation.TextBufferLine;
        }

        /// <summary>
        /// Mirrors GetId, overwriting TextBufferLine with the given ID, so it must stay unique for
        /// execution order lookups to work.
        /// </summary>
        public static void SetId(IAcfExpression expression, int id) {
            if (expression == null)
                throw new ArgumentNullException("expression");
            IAcfTextBufferLocationPartProvider provider = expression as IAcfTextBufferLocationPartProvider;


            if (provider == null)
                throw new InvalidOperationException(SourceCode.NotSupportedTextLocation);
            if (provider.TextBufferLocation == null)
                throw new InvalidOperationException(SourceCode.NotSupportedTextLocationProperty);
            provider.TextBufferLocation.TextBufferLine = id;
        }



        /// <summary>
        /// Runs a command-line tool from the install Bin folder with the /executionOrder switch, an
        /// ini path, the .stf input and the output path. It returns silently when the .stf is
        /// missing, the install home is invalid, or the process cannot start.
        /// </summary>
        private void GetExecutionOrder(string stfFile, string outFile) {
            if (System.IO.File.Exists(stfFile)) {
                string processpath = null;
                if (Home.IsValid)
                    processpath = Home.InstallPath;
                if (processpath == null)
                    return;

                Process p = new Process();
                p.StartInfo.FileName = Path.Combine(Path.Combine(processpath, "Bin"), @"PhoenixClientProPi.exe");
                // Each path is wrapped in double quotes so paths containing spaces stay single
                // arguments.
                p.StartInfo.Arguments = "/executionOrder " + "\"" + Isa5Registry.DiamondIniPath + "\" " + "\"" + stfFile + "\" " + "\"" + outFile + "\"";
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardInput = true;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.WorkingDirectory = Path.Combine(processpath, "Bin");
                try {
                    p.Start();
                } catch (Win32Exception) {
                    p.Close();
                    return;
                }
                // Waits at most 120000 ms (two minutes); on timeout the process is killed, and a
                // failure to kill is ignored.
                if (!p.WaitForExit(120000)) {
                    try {
                        p.Kill();
                    } catch (Win32Exception) { }
                } else {
                    int exitCode = p.ExitCode;
                }
                p.Close();
            }
        }

        /// <summary>
        /// Line i of the file holds an ID, whose order becomes i + 1: lines "17" and "5" give {17:
        /// 1, 5: 2}. A missing file leaves the old map untouched. A blank or non-numeric line
        /// throws FormatException and a repeated ID throws ArgumentException, both after Clear,
        /// leaving a partial map.
        /// </summary>
        private void ReadExecutionOrder(string outFile) {
            if (System.IO.File.Exists(outFile)) {
                _execOrder.Clear();
                string[] lines = File.ReadAllLines(outFile);
                for (int i = 0; i < lines.Length; i++) {
                    _execOrder.Add(int.Parse(lines[i]), i + 1);
                }

            }
        }

        public Point CoordinateFactor { get { return _coordinateFactor; } internal set { _coordinateFactor = value; } }

        public bool IsScalingInFile {
            get { return _isScalingInFile; }
            set { _isScalingInFile = value; }
        }


        #region Statements
        /// <summary>
        /// Filters LocateElements down to IAcfExpression items, holding SyncRoot on top of the lock
        /// the inner iterator takes.
        /// </summary>
        public override IEnumerable<IAcfExpression> LocateLineColumn(int line, int column) {
            lock (SyncRoot) {
                foreach (IAcfElement item in LocateElements(line, column)) {
                    if (item is IAcfExpression) {
                        yield return (IAcfExpression)item;
                    }
                }
            }
        }
        #endregion

        #region Services
        /// <summary>
        /// The breakpoint factory is created once and cached, and only while FBD breakpoints are
        /// enabled in settings; otherwise the request falls through to the base. Tracers and text
        /// generators are new for each request.
        /// </summary>
        protected override object GetServiceCustomCore(Type serviceType) {
            if ((serviceType == typeof(IAcfExpressionBreakpointFactory)) && Isa5Settings.Current.IsSupportingFBDBreakpoints) {
                _breakpointFactory = _breakpointFactory ?? new FBDBreakpointFactory(this);
                return _breakpointFactory;
            } else if (serviceType == typeof(IIsa5StatementTracer)) {
                return GetStatementTracer();
            } else if (serviceType == typeof(IAcfDiagnosticTextGenerator)) {
                return GetDiagnosticGextGenerator();
            } else {
                return base.GetServiceCustomCore(serviceType);
            }
        }
        #endregion
        protected override IIsa5SourceCodeGenerator GetStfGenerator() {
            return _stfGenerator;
        }

        /// <summary>
        /// Does nothing for an empty diagram. The document is saved first so the tool reads the
        /// current .stf; Replace swaps every ".stf" occurrence, so "a.stf" becomes "a.exo". For
        /// each statement the order of its Left expression is preferred when present; statements
        /// whose IDs are not in the map keep their previous ExecutionOrder.
        /// </summary>
        public override void GetExecutionOrder() {
            if (this.Statements.Count > 0) {
                this.Root.Document.Save();
                string exoFile = this.Parent.Document.Moniker.Replace(".stf", ".exo");
                GetExecutionOrder(this.Parent.Document.Moniker, exoFile);
                ReadExecutionOrder(exoFile);
                for (int i = 0; i < this.Statements.Count; i++) {
                    if (this.Statements[i] is IAcfLeftExpressionProvider
                        && ((IAcfLeftExpressionProvider)(this.Statements[i])).Left != null
                        && _execOrder.ContainsKey(((IAcfLeftExpressionProvider)(this.Statements[i])).Left.TextBufferLocation.TextBufferLine)) {
                        ((IAcfLeftExpressionProvider)(this.Statements[i])).Left.ExecutionOrder =
                            _execOrder[((IAcfLeftExpressionProvider)(this.Statements[i])).Left.TextBufferLocation.TextBufferLine];
                    } else if (this.Statements[i] != null && _execOrder.ContainsKey(this.Statements[i].TextBufferLocation.TextBufferLine)) {
                        this.Statements[i].ExecutionOrder =
                            _execOrder[this.Statements[i].TextBufferLocation.TextBufferLine];
                    }
                }
            }
        }


        /// <summary>
        /// Applies only to Application POUs: each resource named by a distributed call must have a
        /// program with this POU's name, and same-named POUs are removed from all other resources.
        /// </summary>
        protected override void UpdateReferencesCore(IAcfSymbolicElementTable symbolsTable) {
            base.UpdateReferencesCore(symbolsTable);
            //タスク設定が変わった時に、自動で分散Pou作る、不要になったら分散Pou削る処理を入れる。
            Isa5Pou currentPou = this.ParentSymbolicElement as Isa5Pou;
            if (currentPou != null && currentPou.Kind == AcfPouKind.Application) {
                // Distinct so that each resource is checked once, however many distributed calls
                // target it.
                IEnumerable<IAcfResource> resources = this.GetStatementsCore().OfType<Isa5FBDDistributedPouCall>().Select(p => p.Resource).Distinct();

                IAcfConfigurationCollectionProvider configurationCollectionProvider = this.Root as IAcfConfigurationCollectionProvider;
                if (configurationCollectionProvider != null) {
                    // Starts as every resource of every configuration; the loop below removes the
                    // referenced ones, leaving the resources whose copies must be dropped.
                    List<IAcfResource> restRTUResources = configurationCollectionProvider.Configurations.SelectMany(c => c.Resources).Distinct().ToList();
                    foreach (IAcfPouCollectionProvider resourceIsa5 in resources.OfType<IAcfPouCollectionProvider>()) {
                        if (resourceIsa5.Pous.FirstOrDefault(p => p.Name.Equals(currentPou.Name)) == null) {
                            // If CreatePart returns something that is not an Isa5Program, nothing
                            // is initialized; the new program copies language, CustomFBD,
                            // IsIec61499 and name from the current POU.
                            Isa5Program retProgram = resourceIsa5.CreatePart(typeof(IIsa5Iec61499Program)) as Isa5Program;
                            if (retProgram != null)
                                retProgram.Initialize(resourceIsa5, currentPou.Language, currentPou.CustomFBD, currentPou.IsIec61499, currentPou.Name, false);
                        }
                        restRTUResources.Remove(resourceIsa5 as IAcfResource);
                    }
                    foreach (IAcfPouCollectionProvider restResource in restRTUResources.OfType<IAcfPouCollectionProvider>()) {
                        IAcfCollection<IAcfPou> pous = restResource.Pous;
                        IAcfPou repeatedpou = pous.FirstOrDefault(p => p.Name.Equals(currentPou.Name));
                        // The current POU itself is never removed, even when it lives in one of
                        // the remaining resources.
                        if (repeatedpou != null && repeatedpou != currentPou) {
                            restResource.Pous.BindingList.Remove(repeatedpou);
                        }
                    }
                }
            }
        }
        #region Breakpoints
        /// <summary>
        /// The checked casts throw OverflowException for line or column values beyond int range.
        /// Only the first matching expression is used; if none matches, Current stays null and null
        /// is returned. Disposing the enumerator releases the locks taken by the locate iterators.
        /// </summary>
        private IAcfBreakpoint CreateBreakpointCore(IAcfLocation location, IAcfServiceProviderElement context) {
            if (location == null)
                throw new ArgumentNullException("location");

            IAcfExpressionBreakpoint breakpoint = null;
            using (IEnumerator<IAcfExpression> enumerator = LocateLineColumn(checked((int)location.Line), checked((int)location.Column)).GetEnumerator()) {
                enumerator.MoveNext();
                if (enumerator.Current != null) {
                    breakpoint = CreateBreakpointCore(enumerator.Current, context);
                }
            }
            return breakpoint;
        }

        /// <summary>
        /// A breakpoint is made only when the POU generates debug info, the expression is a
        /// top-level statement, and its BoxNumber is zero or more; e.g. BoxNumber 7 gives location
        /// (7, 0). With debug info off, the IDE status bar shows a failure message instead. A
        /// created breakpoint is registered with the library's online session, and the result of
        /// that registration sets its running state.
        /// </summary>
        private IAcfExpressionBreakpoint CreateBreakpointCore(IAcfExpression expression, IAcfServiceProviderElement context) {
            if (expression == null)
                throw new ArgumentNullException("expression");

            Isa5ExpressionBreakpoint breakpoint = null;
            IIsa5Pou pou = this.Parent.SearchInParent<IIsa5Pou>();
            if (pou != null && pou.IsGenerateDebugInfo) {
                if (Statements.Contains(expression)) {
                    IIsa5BoxNumber boxNumber = expression as IIsa5BoxNumber;
                    if (boxNumber != null && boxNumber.BoxNumber >= 0) {
                        breakpoint = new Isa5ExpressionBreakpoint(expression,
                            new AcfLocation((uint)boxNumber.BoxNumber, 0u));
                        if (context != null) {
                            breakpoint.Context = context;
                        }
                    }
                }
            } else {
                EnvDTE.DTE _dteBuildManager = ((IServiceProvider)Acf.Core.Shell.AcfShell.Shell).GetService(typeof(EnvDTE.DTE)) as EnvDTE.DTE;
                if (_dteBuildManager != null) {
                    _dteBuildManager.StatusBar.Text = Globalization.Control.BreakPointAddFail;
                    _dteBuildManager.StatusBar.Highlight(true);
                }
            }
            // The library is searched from this container, not from Parent; without a library or
            // an Isa5OnlineSessionManager the breakpoint is returned unregistered.
            IIsa5Library library = this.SearchInParent<IIsa5Library>();
            Isa5OnlineSessionManager onlineManager = library == null ? null : library.OnlineSessionManager as Isa5OnlineSessionManager;
            if (breakpoint != null && onlineManager != null) {
                breakpoint.SetRunning(onlineManager.AddBreakpoint(breakpoint));
            }
            return breakpoint;
        }

        private FBDBreakpointFactory _breakpointFactory;

        /// <summary>
        /// Thin adapter that forwards every create call to the owning container; a call with no
        /// context passes null, so no Context is set on the breakpoint.
        /// </summary>
        private class FBDBreakpointFactory : IAcfExpressionBreakpointFactory {
            private Isa5FBDLanguageContainer _container;
            private object _syncRoot = new object();

            public FBDBreakpointFactory(Isa5FBDLanguageContainer container) {
                _container = container;
            }
            private Isa5FBDLanguageContainer Container {
                get { return _container; }
            }

            public object SyncRoot {
                get { return _syncRoot; }
            }

            /// <summary>
            /// Allows only expression breakpoints, and only while the enclosing POU generates debug
            /// info, matching the check in CreateBreakpointCore.
            /// </summary>
            public bool IsAllowCreatePart(Type objectType) {
                if (objectType == typeof(IAcfExpressionBreakpoint)) {
                    IIsa5Pou pou = Container.Parent.SearchInParent<IIsa5Pou>();
                    if (pou != null && pou.IsGenerateDebugInfo)
                        return true;
                }
                return false;
            }

            public IAcfBreakpoint CreateBreakpoint(IAcfLocation location) {
                return Container.CreateBreakpointCore(location, context: null);
            }

            public IAcfBreakpoint CreateBreakpoint(IAcfLocation location, IAcfServiceProviderElement context) {
                return Container.CreateBreakpointCore(location, context);
            }

            public IAcfExpressionBreakpoint CreateBreakpoint(IAcfExpression expression) {
                return Container.CreateBreakpointCore(expression, context: null);
            }

            public IAcfExpressionBreakpoint CreateBreakpoint(IAcfExpression expression, IAcfServiceProviderElement context) {
                return Container.CreateBreakpointCore(expression, context);
            }
        }

        #endregion Breakpoints

        public Size Scaling { get => _scaling; set => _scaling = value; }
        public Size CellSize { get => _cellSize; set => _cellSize = value; }
        /// <summary>
        /// Version defaults to 1; these three properties only store their values.
        /// </summary>
        public int Version { get => _version; set => _version = value; }
    }
}
