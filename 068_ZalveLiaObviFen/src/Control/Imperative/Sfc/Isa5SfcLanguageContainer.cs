/*
 * Holds a Sequential Function Chart's statements and macros for one element context, creating each
 * collection on first access under SyncRoot. When a link from a selection divergence to a
 * transition is added to the statements, the ListChanged handler numbers the sibling transitions
 * that still have priority 0. The trace methods walk links forward or backward through the
 * statements to find the steps around an element. Service lookup hands out a statement tracer,
 * port factory, source generator and diagnostic text generator. Breakpoints are built only for
 * statements of a chart under a POU, and are registered with the library's online session manager
 * when one exists.
 */
namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
	#region Import

	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.Linq;
	using ZalveLia.Acf;
	using ZalveLia.Acf.Control;
	using ZalveLia.Acf.Control.Imperative.Sfc;
	using ZalveLia.Acf.Core.Authoring;
	using ZalveLia.Acf.Core.Diagnostics;
	using ZalveLia.Acf.Core.DistributedComponents;
	using ZalveLia.Acf.Fieldbus.Debug;
	using ZalveLia.Acf.Core.Shell;
	using ZalveLia.ObviFen.Control;
	using ZalveLia.ObviFen.Control.Iec61131;
	using ZalveLia.ObviFen.DeviceManagement;
	using ZalveLia.ObviFen.ComponentModel;
	using ZalveLia.ObviFen.Globalization;

	using EnvDTE;
	using ZalveLia.ObviFen.Core.DistributedComponents;
	using ZalveLia.ObviFen.Core.Diagnostics.Sfc;
	using ZalveLia.ObviFen.Core.Authoring;
	using EnvDTE80;

	#endregion // End of Import

	/// <summary>
	/// This class implements <see cref="IAcfSfcLanguageContainer"/>.
	/// SFC Language Container.
	/// </summary>
	public class Isa5SfcLanguageContainer : Isa5LanguageContainer, IAcfSfcLanguageContainer, IAcfSfcBreakpointFactory, IAcfAggregatorOwnership
	{
		public static readonly PointF StandardCoordinateFactor = new PointF(3.75f, 5.0f);

		/// <summary>
		/// Null until first read through GetSfcStatements, and set back to null by Dispose.
		/// </summary>
		private IAcfCollection<IAcfSfcElement> _statements;
		private IAcfCollection<IAcfSfcMacro> _macros;

		#region Public Properties
		public IAcfElement Context
		{
			get;
			private set;
		}

		#endregion // End of Public Properties

		#region Constructors

		public Isa5SfcLanguageContainer(IAcfElement context)
			: base(AcfLanguageContainerKind.SFC)
		{
			this.Context = context;
			// The container listens to its own ListChanged event; the handler acts only when the
			// sender is the statements collection.
			this.ListChanged += new ListChangedEventHandler(Isa5SfcLanguageContainer_ListChanged);
		}

		private void Isa5SfcLanguageContainer_ListChanged(object sender, ListChangedEventArgs e)
		{
			// Only additions matter here, and e.NewIndex is the position of the added item in the
			// statements.
			if (null != _statements && ReferenceEquals(sender, _statements) && ListChangedType.ItemAdded == e.ListChangedType)
			{
				var addedElement = ((IList<IAcfSfcElement>)_statements)[e.NewIndex];

				if (null != addedElement)
				{
					if (addedElement is Isa5SfcLink)
					{
						var sfcLink = addedElement as Isa5SfcLink;
						// The new link must leave a selection divergence and end at a transition;
						// every other link is ignored.
						if (null != sfcLink.From && IsSequenceControl(sfcLink.From) && IsDivergence(sfcLink.From)) // Sequence Selection Divergence
						{
							if (null != sfcLink.To && IsTransition(sfcLink.To))
							{
								var transition = sfcLink.To as Isa5SfcTransition;
								// Gathers all links that leave the same divergence; collection
								// holds their non-null targets and is a deferred query, so both
								// loops below re-run it against the current statements.
								var links = (from link in _statements.OfType<IAcfLink>() where link.From == sfcLink.From select link);
								var collection = from link in links.Select(as_link => as_link.To) where null != link select link;

								// The highest priority among the other transitions; the new
								// transition is skipped, so a priority it already has is not
								// counted.
								var maxPriority = 0;
								foreach (var target in collection)
								{
									if (!ReferenceEquals(target, transition)) // except self
										if (target is Isa5SfcTransition)
											if (maxPriority < (target as Isa5SfcTransition).Priority)
												maxPriority = (target as Isa5SfcTransition).Priority;
								}

								// Each transition still at priority 0, the new one included, gets
								// the next number in link order. Example: siblings at 1 and 3 and
								// a new one at 0 give the new one 4; three transitions all at 0
								// become 1, 2 and 3.
								foreach (var target in collection)
								{
									if (target is Isa5SfcTransition)
									{
										var transObj = target as Isa5SfcTransition;
										if (transObj.Priority == 0)
										{
											transObj.Priority = maxPriority + 1;
											maxPriority = maxPriority + 1;
										}
									}
								}
							}
						}
					}
				}
			}
		}
		#endregion

		#region Implement IAcfSfcLanguageContainer
		/// <summary>
		/// A step yields itself, and a jump continues at its target step or yields nothing if it
		/// has none. Any other element recurses through every outgoing link, so a divergence fans
		/// out to the steps behind all its branches. The result is deferred and is computed when
		/// enumerated.
		/// </summary>
		public IEnumerable<IAcfStep> TraceSucceedingSteps(IAcfSfcElement from)
		{
			if (from is IAcfStep)
				return new[] { (IAcfStep)from };
			else if (from is IAcfSfcJump)
			{
				if (null != ((IAcfSfcJump)from).Step)
					return TraceSucceedingSteps(((IAcfSfcJump)from).Step);
				else
					return Enumerable.Empty<IAcfStep>();
			}
			else
			{
				IEnumerable<IAcfLink> connections = SfcStatements.OfType<IAcfLink>();
				IEnumerable<IAcfLink> filteredLinks = connections.Where(link => link.From == from);
				IEnumerable<IAcfSfcElement> elements = filteredLinks.Select(link => link.To).Where(element => null != element);
				IEnumerable<IAcfStep> result = elements.SelectMany(element => TraceSucceedingSteps(element));
				return result;
			}
		}
		#endregion

		#region Implement IAcfSfcLanguageContainer
		/// <summary>
		/// Walks incoming links backward until steps are reached. initialElement defaults to the
		/// starting element, and links coming from it are skipped. Example: transition T fed by
		/// divergence D, itself fed by step S, yields S.
		/// </summary>
		public IEnumerable<IAcfStep> TracePreceedingSteps(IAcfSfcElement to, IAcfSfcElement initialElement)
		{
			IEnumerable<IAcfStep> result = null;
			if (null == initialElement)
				initialElement = to;

			if (to is IAcfStep)
				return new[] { (IAcfStep)to };
			else
			{
				IEnumerable<IAcfLink> connections = SfcStatements.OfType<IAcfLink>();
				IEnumerable<IAcfLink> filteredLinks = connections.Where(link => link.To == to);
				IEnumerable<IAcfSfcElement> elements = filteredLinks.Select(link => link.From).Where(element => null != element && element != initialElement);
				result = elements.SelectMany(element => TracePreceedingSteps(element, initialElement));

				return result;
			}
		}
		#endregion

		#region Static Methods
		/// <summary>
		/// True for the IEC 61131-3 qualifiers that take a duration: L, D, SD, DS and SL.
		/// </summary>
		public static bool IsTimedQualified(AcfActionQualifier qualifier)
		{
			return
				AcfActionQualifier.L == qualifier ||
				AcfActionQualifier.D == qualifier ||
				AcfActionQualifier.SD == qualifier ||
				AcfActionQualifier.DS == qualifier ||
				AcfActionQualifier.SL == qualifier;
		}

		/// <summary>
		/// Uses the first statement provider among the element's thread elements; returns null when
		/// there is none.
		/// </summary>
		public static IAcfCollection<IAcfSfcElement> GetSfcNetwork(IAcfElement element)
		{
			var languageContainer = element.GetThreadElements<IAcfSfcStatementCollectionProvider>().FirstOrDefault();
			if (null != languageContainer)
				return languageContainer.SfcStatements;

			return null;
		}

		/// <summary>
		/// Is <see cref="IAcfSfcElement"/> type sequence control.
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		public static bool IsSequenceControl(IAcfSfcElement element)
		{
			return element is IAcfSequenceControl;
		}

		/// <summary>
		/// Is <see cref="IAcfSfcElement"/> type simultaneous divergence.
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		public static bool IsSimultaneousDivergence(IAcfSfcElement element)
		{
			return IsSequenceControl(element) && ((IAcfSequenceControl)element).Qualifier == AcfSequenceQualifier.SimultaneousDivergence;
		}

		/// <summary>
		/// Is <see cref="IAcfSfcElement"/> type Selection Convergence.
		/// </summary>
		public static bool IsConvergence(IAcfSfcElement element)
		{
			return IsSequenceControl(element) && ((IAcfSequenceControl)element).Qualifier == AcfSequenceQualifier.SelectionConvergence;
		}

		/// <summary>
		/// IsSequentialDivergence.
		/// </summary>
		public static bool IsDivergence(IAcfSfcElement element)
		{
			return IsSequenceControl(element) && ((IAcfSequenceControl)element).Qualifier == AcfSequenceQualifier.SelectionDivergence;
		}

		/// <summary>
		/// Check whether the given <paramref name="element"/> is <see cref="IAcfStep"/>.
		/// </summary>
		public static bool IsStep(IAcfSfcElement element)
		{
			return element is IAcfStep;
		}

		/// <summary>
		/// Check whether the given <paramref name="element"/> is <see cref="IAcfTransition"/>.
		/// </summary>
		public static bool IsTransition(IAcfSfcElement element)
		{
			return element is IAcfTransition;
		}

		/// <summary>
		/// Check whether the given <paramref name="element"/> is <see cref="IAcfSfcJump"/>.
		/// </summary>
		public static bool IsJump(IAcfSfcElement element)
		{
			return element is IAcfSfcJump;
		}

		/// <summary>
		/// Check whether the given <paramref name="element"/> is <see cref="IAcfSfcMacroCall"/>.
		/// </summary>
		public static bool IsMacroCall(IAcfSfcElement element)
		{
			return element is IAcfSfcMacroCall;
		}
		#endregion

		#region Tracer
		/// <summary>
		/// Trace casts the container to a statement provider, so passing any other container throws
		/// InvalidCastException.
		/// </summary>
		private class Isa5SfcStatementTracer : AcfPart, IIsa5StatementTracer
		{
			public IEnumerable<IAcfPart> Trace(IAcfLanguageContainer languageContainer)
			{
				return ((IAcfSfcStatementCollectionProvider)languageContainer).SfcStatements.Select(statement => (IAcfPart)statement);
			}
		}
		#endregion

		#region Override Methods

		protected override IAcfValidator CreateValidatorCore()
		{
			return Isa5SfcLanguageContainerValidator.Singleton;
		}

		/// <summary>
		/// The collections are disposed only on an explicit dispose, but the fields are cleared in
		/// both cases before the base class runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				DisposePart(_statements);
				DisposePart(_macros);
			}

			_statements = null;
			_macros = null;
			base.Dispose(disposing);
		}

		protected override IAcfPartFactory CreateFactoryCore()
		{
			return new Isa5SfcLanguageContainerFactory(Context);
		}

		/// <summary>
		/// Each supported service type gets a new instance on every request; any other type goes to
		/// the base class.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		protected override object GetServiceCustomCore(Type serviceType)
		{
			if (typeof(IIsa5StatementTracer) == serviceType)
				return GetStatementTracer();
			else if (typeof(IAcfPortFactory) == serviceType)
				return GetPortFactory();
			else if (typeof(IIsa5SourceCodeGenerator) == serviceType)
				return GetStfGenerator();
			else if (typeof(IAcfDiagnosticTextGenerator) == serviceType)
			{
				return GetDiagnosticTextGenerator();
			}

			return base.GetServiceCustomCore(serviceType);
		}

		/// <summary>
		/// After the base update, every Isa5SfcElement in every collection, the statements included
		/// through GetCollectionsCore, updates its own references from the symbol table.
		/// </summary>
		protected override void UpdateReferencesCore(IAcfSymbolicElementTable symbolsTable)
		{
			base.UpdateReferencesCore(symbolsTable);

			var objects = from element in base.GetCollections().SelectMany(col => col.BindingList.OfType<Isa5SfcElement>()) select element;
			foreach (var obj in objects)
				obj.UpdateReferences(symbolsTable);
		}

		/// <summary>
		/// Adds the statements collection to the base collections; enumerating it creates the
		/// statements if they do not exist yet. The macros are not part of this list.
		/// </summary>
		protected override IEnumerable<IAcfCollection> GetCollectionsCore()
		{
			return base.GetCollectionsCore().Concat(GetInnerCollections());
		}
		#endregion // End of Override Methods

		#region Helper Methods
		private static IIsa5StatementTracer GetStatementTracer()
		{
			return new Isa5SfcStatementTracer();
		}

		/// <summary>
		/// Virtual so a derived container can supply its own source code generator.
		/// </summary>
		protected virtual IIsa5SourceCodeGenerator GetStfGenerator()
		{
			return new Isa5SfcLanguageContainerGenerator(Context);
		}

		protected virtual IAcfPortFactory GetPortFactory()
		{
			return new Isa5LanguageContainerPortFactory()
			{
				Parent = this
			};
		}

		/// <summary>
		/// Returned for IAcfDiagnosticTextGenerator requests in GetServiceCustomCore.
		/// </summary>
		private static IAcfTextGenerator GetDiagnosticTextGenerator()
		{
			return new Isa5SfcLanguageContainerTextGenerator();
		}

		private IEnumerable<IAcfCollection> GetInnerCollections()
		{
			yield return GetSfcStatements();
		}
		#endregion // End of Helper Methods

		#region Implement IAcfTextBufferLocactionProviderContainer
		/// <summary>
		/// Get the locations of all program objects.
		/// </summary>
		/// <returns></returns>
		public IEnumerable<IAcfTextBufferLocationPartProvider> GetTextBufferLocationProviders()
		{
			return SfcStatements.OfType<IAcfTextBufferLocationPartProvider>();
		}
		#endregion

		#region Implement IAcfSfcLanguageContainer
		/// <summary>
		/// The lock keeps two threads from both creating the collection on first access.
		/// </summary>
		public IAcfCollection<IAcfSfcElement> SfcStatements
		{
			get
			{
				lock (this.SyncRoot)
				{
					return GetSfcStatements();
				}
			}
		}

		/// <summary>
		/// Does not take the lock; GetInnerCollections calls it directly.
		/// </summary>
		private IAcfCollection<IAcfSfcElement> GetSfcStatements()
		{
			return _statements ?? InitializeStatements();
		}

		private IAcfCollection<IAcfSfcElement> InitializeStatements()
		{
			_statements = new Isa5SfcElementCollection();
			// The new collection is passed to PostInitializeChild before anyone else can use it.
			this.PostInitializeChild(_statements);

			return _statements;
		}
		#endregion

		#region Implement IAcfSfcMacroCollectionProvider
		/// <summary>
		/// The macros of this chart, created on first access like the statements.
		/// </summary>
		public IAcfCollection<IAcfSfcMacro> SfcMacros
		{
			get
			{
				lock (this.SyncRoot)
				{
					// Same lazy pattern as the statements, under the same lock.
					return _macros ?? InitializeMacros();
				}
			}
		}

		private IAcfCollection<IAcfSfcMacro> InitializeMacros()
		{
			_macros = new Isa5Collection<IAcfSfcMacro>();
			this.PostInitializeChild(_macros);

			return _macros;
		}

		/// <summary>
		/// A new macro, not yet attached: the caller adds it to SfcMacros once it is set up.
		/// </summary>
		public IAcfSfcMacro CreateSfcMacro()
		{
			return new Isa5SfcMacro(Context);
		}
		#endregion

		#region IAcfSfcBreakpointFactory 成員

		public IAcfSfcBreakpoint CreateBreakpoint(IAcfSfcElement sfcElement, AcfSfcBreakpointType acfSfcBreakpointType)
		{
			return this.CreateBreakpointCore(sfcElement, acfSfcBreakpointType, null);
		}

		public IAcfSfcBreakpoint CreateBreakpoint(IAcfSfcElement sfcElement, AcfSfcBreakpointType acfSfcBreakpointType, IAcfServiceProviderElement context)
		{
			return this.CreateBreakpointCore(sfcElement, acfSfcBreakpointType, context);
		}

		/// <summary>
		/// Throws on a null element. Returns null when no POU is found above the parent or when the
		/// element is not one of this chart's statements.
		/// </summary>
		private IAcfSfcBreakpoint CreateBreakpointCore(IAcfSfcElement sfcElement, AcfSfcBreakpointType acfSfcBreakpointType, IAcfServiceProviderElement context)
		{
			if (null == sfcElement)
				throw new ArgumentNullException("sfcElement");

			Isa5SfcBreakpoint createBreakpoint = null;

			IIsa5Pou parentPou = this.Parent.SearchInParent<IIsa5Pou>();

			if (null != parentPou)
			{
				if (this.SfcStatements.Contains(sfcElement))
				{
					createBreakpoint = new Isa5SfcBreakpoint(this, sfcElement, acfSfcBreakpointType);

					if (null != context)
						createBreakpoint.Context = context;
				}
			}
			else
			{
				// There might be a designer without internal structure view, CREATE BREAK POINT, fail.

				DTE dte = ((IServiceProvider)AcfShell.Shell).GetService(typeof(DTE)) as DTE;

				if (null != dte)
				{
					dte.StatusBar.Text = Control.BreakPointAddFail;
					dte.StatusBar.Highlight(true);
				}
			}

			// The library is searched from this container, while the POU is searched from its
			// parent.
			IIsa5Library parentLibrary = this.SearchInParent<IIsa5Library>();
			Isa5OnlineSessionManager sessionManager = (null != parentLibrary) ? parentLibrary.OnlineSessionManager as Isa5OnlineSessionManager : null;

			// The breakpoint's running state is set from the session manager's AddBreakpoint
			// result; without a session it is returned unregistered.
			if (null != createBreakpoint && null != sessionManager)
				createBreakpoint.SetRunning(sessionManager.AddBreakpoint(createBreakpoint));

			return createBreakpoint;
		}

		/// <summary>
		/// Does nothing for a null element or when no online session manager is found; otherwise
		/// the session manager forces the transition.
		/// </summary>
		public void ClearTransition(IAcfSfcElement sfcElement, IAcfServiceProviderElement context)
		{
			if (null == sfcElement)
				return;

			IIsa5Library lib = this.SearchInParent<IIsa5Library>();
			Isa5OnlineSessionManager sessionManager = (null != lib) ? lib.OnlineSessionManager as Isa5OnlineSessionManager : null;
			if (null != sessionManager)
				sessionManager.ForceSfcTransition(sfcElement, context);
		}
		#endregion

		#region Override

		/// <summary>
		/// Any IAcfSfcLanguageContainer with item-equal statements counts as equal, even if it is
		/// of another class.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(obj, this))
				return true;

			if (null == obj)
				return false;

			var thatSfc = obj as IAcfSfcLanguageContainer;
			if (null == thatSfc)
				return false;

			return Isa5Collection.ItemsEquals(thatSfc.SfcStatements, this.SfcStatements);
		}

		/// <summary>
		/// An iterator, so the lock is taken when enumeration starts and held until it ends or the
		/// enumerator is disposed. It yields only SFC elements whose text buffer column and line
		/// match exactly; Point stores the column as X and the line as Y.
		/// </summary>
		public override IEnumerable<IAcfElement> LocateElements(int line, int column)
		{
			lock (this.SyncRoot)
			{
				IIsa5StatementTracer tracer = this.GetServiceCustomCore(typeof(IIsa5StatementTracer)) as IIsa5StatementTracer;
				if (null != tracer)
				{
					var trace = new Point(column, line);
					foreach (var element in tracer.Trace(this).Cast<IAcfElement>())
					{
						var sfc = element as Isa5SfcElement;
						if (null == sfc)
							continue;

						var point = new Point(sfc.TextBufferLocation.TextBufferColumn, sfc.TextBufferLocation.TextBufferLine);
						if (point == trace)
						{
							yield return element;
						}
					}
				}
			}
		}
		#endregion

		#region Override

		/// <summary>
		/// Claims SFC elements and SFC language containers, any instance and not only its own; null
		/// is never owned.
		/// </summary>
		public virtual bool IsOwnsComponent(IAcfElement component)
		{
			return
				null != component &&
				(component is Isa5SfcElement || component is Isa5SfcLanguageContainer);
		}

		#endregion
	}
}
