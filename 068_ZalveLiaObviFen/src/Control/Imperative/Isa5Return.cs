/*
 * Extends the framework's return statement with a persistent id built from its text position. It
 * looks up a help link by its runtime type through the help provider service, returns an empty
 * string when none is found, and uses topic format.
 */
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
namespace ZalveLia.ObviFen.Control.Imperative
{
	/// <summary>
	/// Represents a return statement.
	/// </summary>
	public class Isa5Return : AcfReturn, IAcfHelpLinkedPart
	{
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
				return acfHelpLinkProvider.GetHelpLink(base.GetType(), null).HelpLink ?? string.Empty;
			}
		}
		public AcfHelpLinkFormat HelpLinkFormat
		{
			get
			{
				return AcfHelpLinkFormat.Topic;
			}
		}
	}
}
