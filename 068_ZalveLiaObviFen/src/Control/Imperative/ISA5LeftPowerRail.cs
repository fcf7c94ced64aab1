/*
 * Adapts the framework's left power rail to this language. It produces no ENO expression, derives
 * its persistent id from its text position, and fetches a help link through the help provider
 * service, in topic format.
 */
using System.ComponentModel.Design;
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Globalization;
using ZalveLia.Acf.ComponentModel;
using ZalveLia.Acf.Control.Imperative.Ld;
namespace ZalveLia.ObviFen.Control.Imperative
{
	public class Isa5LeftPowerRail : AcfLeftPowerRail, IAcfHelpLinkedPart
	{
		public Isa5LeftPowerRail()
		{
		}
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
				// No provider, or a null link, gives an empty string, so this getter returns a
				// string rather than null.
				IAcfHelpLinkProvider acfHelpLinkProvider = (IAcfHelpLinkProvider)GetService(typeof(IAcfHelpLinkProvider));
				if (acfHelpLinkProvider == null)
				{
					return string.Empty;
				}
				return acfHelpLinkProvider.GetHelpLink(GetType(), null).HelpLink ?? string.Empty;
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
