/*
 * Adapts the framework's right power rail to this language without an ENO expression. It
 * identifies the rail by its text position and returns its help link from the help provider
 * service, or an empty string when there is none.
 */
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
namespace ZalveLia.ObviFen.Control.Imperative
{
	public class Isa5RightPowerRail : AcfRightPowerRail, IAcfHelpLinkedPart
	{
		protected override IAcfExpression CreateENO()
		{
			// Returning null means the rail offers no ENO output.
			return null;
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
