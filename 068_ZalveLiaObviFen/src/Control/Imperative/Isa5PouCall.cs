/*
 * A POU call that adds an automatic-instance flag, a box number written as an extra child of its
 * XML element, and a help link taken from an optional service. It also rebuilds the call's
 * argument list from the called POU. RebuildArgumentsCore hands off to the static
 * RebuildArgumentsCoreS. That method finds the enclosing language container, resolves the called
 * POU through the container's symbolic table and resets the call. It then adds arguments in an
 * order set by the container kind: inputs, in-outs, outputs and shared variables for FBD, IL and
 * ST, or EN, inputs, ENO and outputs for LD.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Linq;

using ZalveLia.ObviFen.Grammars.FBDLanguageContainerParser;
using ZalveLia.ObviFen.Grammars.LDLanguageContainerParser;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Control.Imperative.Fbd;

namespace ZalveLia.ObviFen.Control.Imperative
{
	using Acf;
	using Acf.Core.Authoring;
	using Acf.Control;
	using Acf.Control.Iec61131;
	using Acf.Control.Imperative;

	/// <summary>
	/// Provides a method or function call.
	/// </summary>
	public class Isa5PouCall : AcfPouCall, IIsa5PouCall, IAcfHelpLinkedPart, IIsa5BoxNumber
	{
		#region Fields
		private bool _isAutomatic;
		private Isa5BoxNumber _boxNumber;
		#endregion // Fields




		#region Constructors
		public Isa5PouCall(IAcfElement context)
		{
			_isAutomatic = false;
			_boxNumber = new Isa5BoxNumber();
			_boxNumber.BoxNumber = 0;

			// Kept so that argument rebuilding can pass it on to the parameter factories.
			Context = context;
		}
		#endregion // Constructors




		#region Properties
		public IAcfElement Context { get; private set; }
		#endregion // Properties




		#region Methods
		/// <summary>
		/// Drops the box number before base disposal, so BoxNumber and GetXmlElement rely on the
		/// call not yet being disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			_boxNumber = null;

			base.Dispose(disposing);
		}

		/// <summary>
		/// This call reports no EN variable of its own.
		/// </summary>
		protected override IAcfVariable GetCalledPouEN()
		{
			return null;
		}

		protected override IAcfVariable GetCalledPouENO()
		{
			return null;
		}

		protected override AcfPersistId CreateIdCore()
		{
			return Isa5ExpressionPersistId.CreateExpressionPersistId(this);
		}


        /// <summary>
        /// Returns the base element with the box number's own XML element appended as a child.
        /// </summary>
        public override XElement GetXmlElement()
        {
            XElement element = base.GetXmlElement();

            element.Add(_boxNumber.GetXmlElement());

            return element;
        }
		#endregion // Methods




		#region	 IIsa5PouCall Members
		/// <summary>
		/// The getter reads without locking; only the setter takes SyncRoot.
		/// </summary>
		public bool IsAutomaticInstance
		{
			get
			{
				return _isAutomatic;
			}
			set
			{
				lock (SyncRoot)
				{
					_isAutomatic = value;
				}
			}
		}
		
		public int BoxNumber
		{
			get
			{
				lock (SyncRoot)
				{
					return _boxNumber.BoxNumber;
				}
			}
			set
			{
				lock (SyncRoot)
				{
					_boxNumber.BoxNumber = value;
				}
			}
		}


		#endregion	// IIsa5PouCall Members

		#region IAcfHelpLinkedPart Members

		/// <summary>
		/// Returns an empty string when no help-link provider service exists or it gives a null
		/// link. The lookup key is the runtime type plus the container kind, or None when there is
		/// no language container.
		/// </summary>
		public string HelpLink
		{
			get
			{
				var hlps = (IAcfHelpLinkProvider)GetService(typeof(IAcfHelpLinkProvider));

				if (hlps == null) return string.Empty;

				return hlps.GetHelpLink
					(		GetType()
						,	LanguageContainer != null 
						?	LanguageContainer.Kind 
						:	AcfLanguageContainerKind.None
						).HelpLink ?? string.Empty;
			}
		}

		public AcfHelpLinkFormat HelpLinkFormat
		{
			get
			{
				return AcfHelpLinkFormat.Topic;
			}
		}

		#endregion

		/// <summary>
		/// Delegates to the static helper, passing this call's stored context.
		/// </summary>
		protected override void RebuildArgumentsCore(string calledPouName, uint? argumentsNumber)
		{
			RebuildArgumentsCoreS(Context, calledPouName, argumentsNumber, this);
		}

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		internal static void RebuildArgumentsCoreS(IAcfElement context, string calledPouName, uint? inputArgumentsNumber, IAcfPouCall pouCall)
		{
			// The call must sit inside a language container, otherwise rebuilding throws before
			// anything is changed.
			var container = AcfUtility.SearchInParent<IAcfLanguageContainer>(pouCall);
			if (container == null)
			{
				throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.Control.ApiError_RebuildArgumentsCore_InvalidOperationException_NoValidContainer);
			}

			IAcfSymbolicElementTable table = container.CreateSymbolicElementTable();

			IAcfPou calledPou = null;
			// Distributed FBD calls are looked up by their project-qualified name first; the plain
			// name is the fallback when that fails or for other call types.
			if (pouCall is Isa5FBDDistributedPouCall)
			{
				calledPou = table.Find<IAcfPou>(((Isa5FBDDistributedPouCall)pouCall).CalledPouProjectQualifiedName);
			}
			if (calledPou == null)
			{
				calledPou = table.Find<IAcfPou>(calledPouName);
			}

			// An explicit input count is allowed only for operators. An unresolved POU skips this
			// check, and the call is left with just its new name and no arguments.
			if (calledPou != null && inputArgumentsNumber != null && calledPou.Kind != AcfPouKind.Operator)
			{
				throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.Control.ApiError_RebuildArgumentsCore_InvalidOperationException_SupportedOnlyForOperator);
			}

			// The call is reset before rebuilding, so any earlier arguments, instance and called
			// POU are discarded even if the POU is not found.
			pouCall.Arguments.Clear();
			pouCall.Instance = null;
			pouCall.CalledPou = null;
			pouCall.CalledPouName = calledPouName;

			if (calledPou != null)
			{
				switch (container.Kind)
				{
					case AcfLanguageContainerKind.FBD:
					case AcfLanguageContainerKind.IL:
					case AcfLanguageContainerKind.ST:
						{
							List<string> inputVariableNames = new List<string>();

							// With an IEC 61131 function block subpart, an input is a variable of
							// Input kind whose same-named field has a field adapter subpart. The
							// break stops at the first matching field per variable.
							Iec61131.Isa5FunctionBlock iec61131Block = AcfPart.FindSubpart<Iec61131.Isa5FunctionBlock>(calledPou);
							if (iec61131Block != null)
							{
								foreach (IAcfVariable variable in iec61131Block.Variables)
								{
									foreach (IAcfField field in iec61131Block.Fields)
									{
										if (field.Name == variable.Name)
										{
											Isa5FunctionBlockFieldAdapter blockFild =
												AcfPart.FindSubpart<Isa5FunctionBlockFieldAdapter>(field);
											if (blockFild != null && variable.Kind == AcfVariableKind.Input)
											{
												inputVariableNames.Add(variable.Name);
												break;
											}
										}
									}
								}
							}
							else
							{
								// Without that subpart, every Input variable of the called POU is
								// used, in its listed order.
								inputVariableNames = calledPou.Variables.Where(variable => variable.Kind == AcfVariableKind.Input).Select(variable => variable.Name).ToArray().ToList();
							}

							// A given count that differs from the real input count replaces the
							// names with synthetic ones. For example, a count of 3 with prefix "i"
							// gives i1, i2, i3; statement containers supply their own InputPrefix.
							if (inputArgumentsNumber != null && inputArgumentsNumber != inputVariableNames.ToArray().Length)
							{
								// Create input argument names from the input prefix and a running number.
								string inputArgumentNamePrefix = "i";
								if (container is Isa5StatementLanguageContainer)
								{
									var isac = container as Isa5StatementLanguageContainer;
									inputArgumentNamePrefix = isac.InputPrefix;
								}

								List<string> InputNames = new List<string>((int)inputArgumentsNumber);

								for (int pindex = 1; pindex <= inputArgumentsNumber; pindex++)
									InputNames.Add(inputArgumentNamePrefix + pindex);

								pouCall.Arguments.AddRange(Isa5FBDPouCallStackData.EnumParameters(context, InputNames.ToArray(), true));
							}
							else
							{
								pouCall.Arguments.AddRange(Isa5FBDPouCallStackData.EnumParameters(context, inputVariableNames.ToArray(), true));
							}

							// The boolean flag is true for inputs and in-outs and false for
							// outputs and shared variables.
							pouCall.Arguments.AddRange(Isa5FBDPouCallStackData.EnumParameters(context, calledPou.Variables.Where(variable => variable.Kind == AcfVariableKind.InOut).Select(variable => variable.Name).ToArray(), true));
							pouCall.Arguments.AddRange(Isa5FBDPouCallStackData.EnumParameters(context, calledPou.Variables.Where(variable => variable.Kind == AcfVariableKind.Output).Select(variable => variable.Name).ToArray(), false));
							pouCall.Arguments.AddRange(Isa5FBDPouCallStackData.EnumParameters(context, calledPou.Variables.Where(variable => variable.Kind == AcfVariableKind.Shared).Select(variable => variable.Name).ToArray(), false));

							break;
						}

					case AcfLanguageContainerKind.LD:
						// References are updated here so that CalledPouEN and CalledPouENO are
						// resolved before their names are read below.
						pouCall.UpdateReferences(table);

						// An EN argument is added only when the EN variable is named exactly "EN",
						// using an invariant, case-sensitive comparison.
						if (pouCall.CalledPouEN.Name.Equals("EN", StringComparison.InvariantCulture))
						{
							pouCall.Arguments.Add(LDLanguageContainerParser.EnumParameter(context, new[]{"EN",string.Empty}, true));
						}

						var inputarr = makeParametersForLd(calledPou.Variables, true).ToArray();
						if (inputArgumentsNumber != null && inputArgumentsNumber != inputarr.Length)
						{
							var inputArgumentNamePrefix = "i";
							if (container is Isa5StatementLanguageContainer)
							{
								var isac = container as Isa5StatementLanguageContainer;
								inputArgumentNamePrefix = isac.InputPrefix;
							}

							// LD parameters are pairs of a name and an empty string, matching what
							// makeParametersForLd produces.
							var InputNames = new List<string[]>((int)inputArgumentsNumber);

							for (int pindex = 1; pindex <= inputArgumentsNumber; pindex++)
								InputNames.Add(new[] {inputArgumentNamePrefix + pindex, string.Empty});

							pouCall.Arguments.AddRange(LDLanguageContainerParser.EnumParameters(context, InputNames, true));
						}
						else
						{
							pouCall.Arguments.AddRange(LDLanguageContainerParser.EnumParameters(context, inputarr, true));
						}

						if (pouCall.CalledPouENO.Name.Equals("ENO", StringComparison.InvariantCulture))
						{
							pouCall.Arguments.Add(LDLanguageContainerParser.EnumParameter(context,new[] {"ENO",string.Empty},false));
						}
						pouCall.Arguments.AddRange(LDLanguageContainerParser.EnumParameters(context, makeParametersForLd(calledPou.Variables, false), false));					

						break;
				}
			}

			// A final update binds the rebuilt arguments and the called POU against the same
			// symbolic table.
			pouCall.UpdateReferences(table);
		}

		/// <summary>
		/// Yields a two-element array per variable: its name followed by an empty string, filtered
		/// to Input or Output kind.
		/// </summary>
		private static IEnumerable<string[]> makeParametersForLd(IEnumerable<IAcfVariable> variables, bool isInput)
		{
		    return variables.Where(v => v.Kind == (isInput ? AcfVariableKind.Input : AcfVariableKind.Output)).Select(variable => new[] { variable.Name, string.Empty });
		}
	}
}
