/*
 * Models a diagram wire as an assignment between two sides, identified by the endpoints recorded
 * in its link core. Its persistent id pairs the first language container found among the thread
 * elements with that core. Its expression id is built from the two endpoint ids and ports, and
 * validation checks whichever side carries a validator.
 */
using System.Globalization;
using System.Linq;
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.Acf;
using System.Collections.Generic;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
namespace ZalveLia.ObviFen.Control.Imperative.Fbd
{
	public sealed class Isa5FBDLink : AcfAssign, IAcfBrokenLineProvider, IAcfExpressionIdProvider
	{
		internal readonly Isa5FbdLinkCore LinkCore = new Isa5FbdLinkCore();
		public Isa5FBDLink()
		{
		}
		protected override AcfPersistId CreateIdCore()
		{
			// The query selects each container unchanged, so this takes the first one yielded, or
			// null when there is none; a null container gives a null outer id.
			var acfLanguageContainerPersist = (from container in GetThreadElements<IAcfLanguageContainer>()
			select container).FirstOrDefault<IAcfLanguageContainer>();
			IAcfLanguageContainerPersistId acfLanguageContainerPersistId = (acfLanguageContainerPersist != null) ? (IAcfLanguageContainerPersistId)((IAcfElement)acfLanguageContainerPersist).Id : null;
			return new Isa5FbdLinkPersistId(acfLanguageContainerPersistId, this.LinkCore);
		}
		public IAcfId ExpressionId
		{
			get
			{
				if (this.LinkCore != null)
				{
					// Invariant culture keeps the digits stable. For example, left id 3 port 1 and
					// right id 7 port 0 give (3,1)(7,0).
					string text = string.Format(CultureInfo.InvariantCulture, "({0},{1})({2},{3})", new object[]
					{
						this.LinkCore.LeftId,
						this.LinkCore.LeftPort,
						this.LinkCore.RightId,
						this.LinkCore.RightPort
					});
					return new Isa5FBDExpressionId(text);
				}
				return null;
			}
		}
		protected override void FillWithErrorsCore(ICollection<IAcfValidationResult> results)
		{
			// A missing left side is reported as an expected variable name, and no further checks
			// run.
			if (base.Left == null)
			{
				results.Add(new AcfValidationResult(this, ZalveLia.Acf.Globalization.Imperative.ExpectingVariableName, false));
				return;
			}
			// A right side that is an argument with its own validator is checked instead of the
			// left side, and the left side is then skipped.
			if (base.Right is IAcfArgument && ((IAcfVerifiablePart)base.Right).Validator != null)
			{
				((IAcfVerifiablePart)base.Right).Validator.Validate(base.Right, results);
				return;
			}
			if (((IAcfVerifiablePart)base.Left).Validator != null)
			{
				((IAcfVerifiablePart)base.Left).Validator.Validate(base.Left, results);
			}
		}
		IAcfBrokenLine IAcfBrokenLineProvider.BrokenLine
		{
			get
			{
				return base.BrokenLine;
			}
		}
	}
}
