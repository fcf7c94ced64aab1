/*
 * Builds an OR box for function block diagrams as a conditional whose condition is a hidden
 * monitoring variable. When the element gets a parent, it creates whichever parts are missing: the
 * variable, named from its text line; an access to it; and an invisible call to OR whose argument
 * o1 reads that access. The access then becomes the condition. The call's collections are added to
 * the element's own, its references are updated along with the element's, and its argument list is
 * exposed as Arguments.
 */
using System.Linq;
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using System.Collections.Generic;
using System.Xml.Linq;
namespace ZalveLia.ObviFen.Control.Imperative.Fbd
{
	public sealed class Isa5FBDOrr : AcfIfThen, IAcfHelpLinkedPart, IIsa5BoxNumber, IAcfRectangleProvider, IAcfExpressionIdProvider, IAcfOrr
	{
		private Isa5PouCall _orCall;
		private IAcfVariable _monitoring;
		private Isa5VariableAccess _monitoringAccess;
		/// <summary>
		/// Only stores the context. The OR call field stays null here, so SetParentCore creates the
		/// call later.
		/// </summary>
		public Isa5FBDOrr(IAcfElement context)
		{
			this.Context = context;
		}
		/// <summary>
		/// Builds an OR call with one argument o1 and no expression bound. SetParentCore rebuilds
		/// the call while Condition is still null.
		/// </summary>
		public Isa5FBDOrr()
		{
			this._orCall = Isa5PouBodyFactory.CreateInvisiblePouCall(this.Context);
			this._orCall.CalledPouName = "OR";
			Isa5Argument item = new Isa5Argument(false)
			{
				Reference = "o1"
			};
			this._orCall.Arguments.Add(item);
			base.PostInitializeChild(this._orCall);
		}
		public int BoxNumber
		{
			get
			{
				return this._boxNumber.BoxNumber;
			}
			set
			{
				this._boxNumber.BoxNumber = value;
			}
		}
		public IAcfElement Context { get; private set; }
		private Isa5BoxNumber _boxNumber = new Isa5BoxNumber();
		protected override void Dispose(bool disposing)
		{
			this._boxNumber = null;
			base.Dispose(disposing);
		}
		protected override void SetParentCore(IAcfElement newParent)
		{
			base.SetParentCore(newParent);
			if (this._monitoring == null)
			{
				int textBufferLine = base.TextBufferLocation.TextBufferLine;
				this._monitoring = Isa5PouBodyFactory.CreateVariableProxy();
				this._monitoring.Name = string.Format("__MO_{0}", textBufferLine);
				base.PostInitializeChild(this._monitoring);
			}
			if (this._monitoringAccess == null)
			{
				// Needs the monitoring variable first, since the access is created from its name
				// and then bound to it.
				this._monitoringAccess =Isa5FBDFactory.CreateVariableAccess(this.Context, this._monitoring.Name);
				this._monitoringAccess.Variable = this._monitoring;
				base.PostInitializeChild(this._monitoringAccess);
			}
			// The call is rebuilt whenever there is no condition yet, even if a call already
			// exists. Its o1 argument therefore refers to the current monitoring access before
			// that access becomes the condition.
			if (this._orCall == null || base.Condition == null)
			{
				this._orCall = Isa5PouBodyFactory.CreateInvisiblePouCall(this.Context);
				this._orCall.CalledPouName = "OR";
				this._orCall.Arguments.Add(Isa5PouBodyFactory.CreateArgument(this.Context, false, "o1", this._monitoringAccess));
				base.PostInitializeChild(this._orCall);
				base.Condition = this._monitoringAccess;
			}
		}
		protected override IEnumerable<IAcfCollection> GetCollectionsCore()
		{
			if (this._orCall != null)
			{
				// Union drops duplicates, so a collection shared with the base appears once.
				return base.GetCollectionsCore().Union(this._orCall.GetCollections());
			}
			return base.GetCollectionsCore();
		}
		protected override void FillWithErrorsCore(ICollection<IAcfValidationResult> results)
		{
			if (base.Condition != null)
			{
				((IAcfVerifiablePart)base.Condition).Validator.Validate(base.Condition, results);
			}
		}
		protected override void UpdateReferencesCore(IAcfSymbolicElementTable symbolsTable)
		{
			base.UpdateReferencesCore(symbolsTable);
			// Relies on the OR call existing, which the parameterless constructor or an earlier
			// SetParentCore provides.
			this._orCall.UpdateReferences(symbolsTable);
		}
		/// <summary>
		/// Does nothing, so the base implementation of this hook is not run.
		/// </summary>
		protected override void SetConditionCore(IAcfExpression condition)
		{
		}
		public IAcfCollection<IAcfArgument> Arguments
		{
			get
			{
				return this._orCall.Arguments;
			}
		}
		protected override IAcfRectangle CreateRectangleCore()
		{
			return new Isa5FBDRectangle();
		}
		public override XElement GetXmlElement()
		{
			XElement xmlElement = base.GetXmlElement();
			xmlElement.Add(this._boxNumber.GetXmlElement());
			return xmlElement;
		}
		protected override AcfPersistId CreateIdCore()
		{
			return Isa5ExpressionPersistId.CreateExpressionPersistId(this);
		}
		public string HelpLink
		{
			get
			{
				IAcfHelpLinkProvider acfHelpLinkProvider = (IAcfHelpLinkProvider)base.GetService(typeof(IAcfHelpLinkProvider));
				if (acfHelpLinkProvider == null)
				{
					return string.Empty;
				}
				// Passing the runtime type lets the provider look up the link for this box's own
				// type; no provider or a null link gives an empty string.
				string helpLink = acfHelpLinkProvider.GetHelpLink(base.GetType(), null).HelpLink;
				return helpLink ?? string.Empty;
			}
		}
		public AcfHelpLinkFormat HelpLinkFormat
		{
			get
			{
				return AcfHelpLinkFormat.Topic;
			}
		}
		public IAcfId ExpressionId
		{
			get
			{
				if (this._boxNumber == null)
				{
					return null;
				}
				return new Isa5FBDExpressionId(this._boxNumber.BoxNumber.ToString());
			}
		}
	}
}
