namespace ZalveLia.ObviFen.Control.Imperative
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using System.Threading;

	using Acf.Core.Authoring;
	using Acf.Core.Graphical;
	using Acf;
	using Acf.Control;
	using Acf.Control.Imperative;

	/// <summary>
	/// represents a POU call. this is a synonym for the Boolean expression.
	/// </summary>
	/// <remarks>
	/// <para>Inheritance:</para>
	/// <para>Object</para>
	/// <para>	AcfElement	MarshalByRefObject, IDisposable, IAcfPersistable, IAcfXmlElementProvider, IAcfTextBufferLocationPartProvider, IAcfVerifiablePart,</para>
	/// <para>				IAcfCommentedPart, IAcfHelpLinkedPart, IAcfNotifyChange, IAcfNotifyPropertyChanged, IAcfPropertyChanging, IAcfViewpointProvider</para>
	/// <para>	  AcfExpression	IAcfExpression, IAcfExpressionPart</para>
	/// <para>		AcfStatement	IAcfStatement</para>
	/// <para>		  Isa5PowerFlowStatement	IAcfPowerFlowStatement</para>
	/// <para>		    Isa5PowerFlowPouCall	IAcfPouCall, IIsa5PouCall</para>
	/// <para>Collection:	get_Collection of elements <see cref="IAcfArgument"/></para>
	/// </remarks>
	[DebuggerDisplay("CalledPouName")]
	public abstract class Isa5PowerFlowPouCall : Isa5PowerFlowStatement
												,IIsa5PouCall
	{
		// Members
		private readonly Isa5PouCall _pouCall;
		private ZalveLia.Acf.Control.IAcfVariable _EN;
		private ZalveLia.Acf.Control.IAcfVariable _ENO;
		// Properties
		public IAcfElement Context
		{
			get;
			private set;
		}
		// Methods
		public Isa5PowerFlowPouCall(IAcfElement context, Isa5PouCall pouCall)
		{
			// The wrapped call carries all call data; every property below forwards to it, so it
			// is required.
			if (pouCall == null) throw new ArgumentNullException("pouCall");
			Context = context;
			_pouCall = pouCall;
			// Registers the wrapped call as a child part of this statement.
			PostInitializeChild(_pouCall);
		} // Isa5PowerFlowPouCall

		protected override void Dispose(bool disposing)
		{
			// The wrapped call is owned here and disposed only on explicit disposal, not from a
			// finalizer.
			if (disposing)
				Isa5Element.DisposePart(_pouCall);
			base.Dispose(disposing);
		}	// Dispose

		#region	IAcfElement Implementation

		protected override void FillWithErrorsCore(ICollection<IAcfValidationResult> results)
		{
			// Errors of the wrapped call are appended to this statement's own results.
			base.FillWithErrorsCore(results);
			((AcfElement)_pouCall).Validator.Validate( _pouCall, results);
		} // FillWithErrorsCore

		/// <summary>
		/// Update refereces for this item and subparts.
		/// </summary>
		/// <param name="symbolsTable">Where to look for symbols.</param>
		protected override void UpdateReferencesCore(IAcfSymbolicElementTable symbolsTable)
		{
			base.UpdateReferencesCore(symbolsTable);

			//  Pou Call
			((AcfExpression)_pouCall).UpdateReferences(symbolsTable);
		} // UpdateReferencesCore

		protected override IAcfTextBufferLocationPart GetSurrogateTextBufferLocationCore()
		{
				// Text location and bounds come from the wrapped call, so the statement has no
				// position of its own.
				return ((AcfExpression)_pouCall).TextBufferLocation;
		} // GetSurrogateTextBufferLocationCore

		#endregion	IAcfElement Implementation

		#region	IAcfPouCall Implementation

		/// <summary>
		/// is the instance automatically created if necessary?
		/// </summary>
		public bool IsAutomaticInstance
		{
			#region	get, set
			get
			{
				return _pouCall.IsAutomaticInstance;
			}
			set
			{
				// Only the setters of IsAutomaticInstance and BoxNumber take the lock; the other
				// forwarding properties do not.
				Monitor.Enter(SyncRoot);
				try
				{
					_pouCall.IsAutomaticInstance = value;
				}
				finally
				{
					Monitor.Exit(SyncRoot);
				}
			}
			#endregion	get, set
		} // IsAutomaticInstance

		/// <summary>
		/// Box number
		/// </summary>
		public int BoxNumber
		{
			#region	get, set
			get
			{
				return _pouCall.BoxNumber;
			}
			set
			{
				Monitor.Enter(SyncRoot);
				try
				{
					_pouCall.BoxNumber = value;
				}
				finally
				{
					Monitor.Exit(SyncRoot);
				}
			}
			#endregion	get, set
		} // BoxNumber

		// Helper method for CalledPouEN property
		private ZalveLia.Acf.Control.IAcfVariable GetCalledPouEN()
		{
			ZalveLia.Acf.Control.IAcfVariable result =	null;

			if (_pouCall.CalledPou != null)
			{
				//	access EN variable
				result =	GetCalledPouPowerFlowArgumentAccess(/* input */ true);
			}

			// A local EN variable replaces the called POU's own when none qualifies, or when
			// either force flag is set. Because the flags may be set by the lookup just above, a
			// first argument named "EN" switches to the local variable at once.
			if (	result == null
					||	ForceAdditionalEN
					||	ForceAdditionalENO)
			{
				// Created lazily once and reused, so repeated reads return the same part.
				if (_EN == null)
				{
					_EN =	(ZalveLia.Acf.Control.IAcfVariable)
								CreatePart(typeof (ZalveLia.Acf.Control.IAcfVariable));
					_EN.Name =	/* symbol */  "EN";
				}
				result =	_EN;
			}

			return result;
		}	// GetCalledPouEN

		// Helper method for CalledPouEN and CalledPouENO properties.
		private ZalveLia.Acf.Control.IAcfVariable GetCalledPouPowerFlowArgumentAccess(bool input)
		{
			// EN maps to the enabled-input kind and ENO to the enabled-output kind; only the first
			// variable of that kind is considered.
			ZalveLia.Acf.Control.AcfVariableKind kind =	input
														?	ZalveLia.Acf.Control.AcfVariableKind.EnabledInput
														:	ZalveLia.Acf.Control.AcfVariableKind.EnableOutput;
			ZalveLia.Acf.Control.IAcfVariable result = _pouCall.CalledPou.Variables.FirstOrDefault(v => v.Kind == kind);

			if (result	==	null)
				return null;

			// Operators are checked on all their input or output types; other POUs only on the
			// found variable's type. Either must be logical, or no power-flow argument is used.
			if (_pouCall.CalledPou is ZalveLia.ObviFen.Control.IIsa5Operator)
			{
				ZalveLia.ObviFen.Control.IIsa5Operator calledOperator =	(ZalveLia.ObviFen.Control.IIsa5Operator)_pouCall.CalledPou;
				IEnumerable<IAcfDataType> argumentDataTypes =	input
																?	calledOperator.InputDataTypes
																:	calledOperator.OutputDataTypes;
				bool allLogical =	argumentDataTypes
									.All(dataType => dataType.StandardDataType == AcfStandardDataType.Bool);
				if (allLogical == false)
					return null;

				//	set flags
				LoadForceAdditionalEnEno(input);
			}
			else
			{
				if (result.DataType.StandardDataType != AcfStandardDataType.Bool)
					return null;

				//	set flags
				LoadForceAdditionalEnEno(input);
			}

			return result;

		} // GetCalledPouPowerFlowArgumentAccess

		/// <summary>
		/// Sets both force flags when the first argument of the given direction references "EN"
		/// (input) or "ENO" (output). The flags are never cleared here, so once set they stay set.
		/// </summary>
		private void LoadForceAdditionalEnEno(bool input)
		{
			// First argument match with the type
			ZalveLia.Acf.Control.Imperative.IAcfArgument firstArgument =
										_pouCall
										.Arguments
										.FirstOrDefault(v => v.IsInput == input);

			if (	firstArgument != null
					&&	string.IsNullOrEmpty(firstArgument.Reference)	== false)
			{
				string signal =	input ? "EN" : "ENO";
				if (firstArgument.Reference ==	signal)
				{
					ForceAdditionalEN = true;
					ForceAdditionalENO = true;
				}
			}
		} // LoadForceAdditionalEnEno

		///<summary>
		/// additional output - in ZalveLia POUs, this output means that the code has executed.
		/// </summary>
		private ZalveLia.Acf.Control.IAcfVariable GetCalledPouENO()
		{
			ZalveLia.Acf.Control.IAcfVariable result = null;

			if (_pouCall.CalledPou != null)
				result =	GetCalledPouPowerFlowArgumentAccess(/* input */ false);

			// Mirrors GetCalledPouEN: a local ENO variable is used when no logical output
			// qualifies or either force flag is set.
			if (      (result == null)
					||	ForceAdditionalEN
					||	ForceAdditionalENO)
			{
				if (_ENO == null)
				{
					_ENO =	(ZalveLia.Acf.Control.IAcfVariable)
								CreatePart(typeof (ZalveLia.Acf.Control.IAcfVariable));
					_ENO.Name =	/* symbol */  "ENO";
				}

				result = _ENO;
			}

			return result;

		} // GetCalledPouENO

		protected override IAcfRectangle GetSurrogateRectangleCore()
		{
			return ((AcfExpression)this._pouCall).Bounds;

		} // GetSurrogateRectangleCore

		/// <summary>
		/// the called POU type name.
		/// </summary>
		public string CalledPouName
		{
			#region	get, set
			get
			{
				return _pouCall.CalledPouName;
			}
			set
			{
				_pouCall.CalledPouName = value;
			}
			#endregion	get, set
		} // CalledPouName

		/// <summary>
		/// instance name
		/// </summary>
		public string InstanceName
		{
			#region	get, set
			get
			{
				return _pouCall.InstanceName;
			}
			set
			{
				_pouCall.InstanceName = value;
			}
			#endregion	get, set
		} // InstanceName

		/// <summary>
		///  the called POU
		/// </summary>
		public ZalveLia.Acf.Control.IAcfPou CalledPou
		{
			#region	get, set
			get
			{
				return _pouCall.CalledPou;
			}
			set
			{
				_pouCall.CalledPou = value;
			}
			#endregion	get, set
		} // CalledPou

		/// <summary>
		/// instance variable
		/// </summary>
		public ZalveLia.Acf.Control.IAcfVariable Instance
		{
			#region	get, set
			get
			{
				return _pouCall.Instance;
			}
			set
			{
				_pouCall.Instance = value;
			}
			#endregion	get, set
		} // Instance

		public ZalveLia.Acf.Control.IAcfVariable CalledPouEN
		{
			#region	get, set
			get
			{
				// The lock covers the lazy creation of _EN and the flag updates made during
				// lookup.
				Monitor.Enter(SyncRoot);
				try
				{
					return GetCalledPouEN();
				}
				finally
				{
					Monitor.Exit(SyncRoot);
				}
			}
			#endregion	get, set
		} // CalledPouEN

		public ZalveLia.Acf.Control.IAcfVariable CalledPouENO
		{
			#region	get, set
			get
			{
				// The lock covers the lazy creation of _ENO and the flag updates made during
				// lookup.
				Monitor.Enter(SyncRoot);
				try
				{
					return GetCalledPouENO();
				}
				finally
				{
					Monitor.Exit(SyncRoot);
				}
			}
			#endregion	get, set
		} // CalledPouENO

		public bool IsUnionOutputPorts
		{
			get
			{
				return _pouCall.IsUnionOutputPorts;
			}
			set
			{
				_pouCall.IsUnionOutputPorts = value;
			}

		} // IsUnionOutputPorts

		/// <summary>
		/// Re-build this instance arguments sets
		/// </summary>
		/// <param name="calledPouName">About the Called Pou name to re=build</param>
		public void RebuildArguments(string calledPouName)
		{
			// A null argument number is passed to rebuild all argument sets; the overload below
			// passes one number.
			Isa5PouCall.RebuildArgumentsCoreS(Context, calledPouName, /* argumentNumber */ null, /* pC */ this);
		} // RebuildArguments

		public void RebuildArguments(string calledPouName, uint argumentNumber)
		{
			Isa5PouCall.RebuildArgumentsCoreS(Context, calledPouName, argumentNumber, /* pC */ this);
		} // RebuildArguments

		public IAcfCollection<Acf.Control.Imperative.IAcfArgument> Arguments
		{
			get
			{
				return this._pouCall.Arguments;
			} // get
		}

		public string HelpLink
		{
			get
			{
				// Without a help link provider, or when it returns a null link, an empty string is
				// returned rather than null.
				IAcfHelpLinkProvider helpLinkProvider = (IAcfHelpLinkProvider)GetService(typeof(IAcfHelpLinkProvider));
				if (helpLinkProvider == null)
					return string.Empty;

				// Always Rebuild help link.
				string link = helpLinkProvider.GetHelpLink(GetType(), null).HelpLink;
				return link ?? string.Empty;
			}
		} // HelpLink

		public AcfHelpLinkFormat HelpLinkFormat
		{
			get
			{
				return AcfHelpLinkFormat.Topic;
			}
		} // HelpLinkFormat

		#endregion	IAcfPouCall Implementation

		public bool ForceAdditionalEN {get; set;}

		public bool ForceAdditionalENO {get; set;}

	} // Isa5PowerFlowPouCall
} // ZalveLia.ObviFen.Control.Imperative
