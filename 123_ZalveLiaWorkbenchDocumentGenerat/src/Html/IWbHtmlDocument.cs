/*
 * HTML document contract: an output path, string-keyed dictionaries of links, styles, scripts and
 * resource files, and a sequence of parts grown through AppendHtmlPart; CreateLink, CreateStyle
 * and CreateScript supply the entry objects.
 */
using System.Collections.Generic;

namespace ZalveLia.Workbench.DocumentGenerator.Internal.Html
{
	public interface IWbHtmlDocument
	{
		string Path
		{
			get;
		}

		IDictionary<string, IWbHtmlLink> Links
		{
			get;
		}

		IDictionary<string, IWbHtmlStyle> Styles
		{
			get;
		}

		IDictionary<string, IWbHtmlScript> Scripts
		{
			get;
		}

		IDictionary<string, IWbHtmlResourceFile> Files
		{
			get;
		}

		IEnumerable<IWbHtmlDocumentPart> HtmlParts
		{
			get;
		}

		IWbHtmlDocumentPart AppendHtmlPart();

		IWbHtmlLink CreateLink();
		IWbHtmlStyle CreateStyle();
		IWbHtmlScript CreateScript();
	}
}
