/*
 * Attached FlowDocument property that, when changed on a RichTextBox, assigns the new document to
 * the box's Document property, and it binds two-way by default.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace LORLEVEX.Utilities.WPF
{
	public class RTFHelper
	{
		public static readonly DependencyProperty DocumentBindProperty = DependencyProperty.RegisterAttached(
			"DocumentBind",
			typeof(FlowDocument),
			typeof(RTFHelper),
			new FrameworkPropertyMetadata() { BindsTwoWayByDefault = true, PropertyChangedCallback = (obj, e) =>
			{
				var richTextBox = obj as RichTextBox;
				if (null != richTextBox)
				{
					var doc = GetDocumentBind(richTextBox);

					// A null value is ignored and leaves the box's current document in place, and
					// on other element types the value is only stored.
					if (null != doc)
					{
						richTextBox.Document = doc;
					}
				}
			}});

		public static FlowDocument GetDocumentBind(DependencyObject obj)
		{
			return (FlowDocument)obj.GetValue(DocumentBindProperty);
		}

		public static void SetDocumentBind(DependencyObject obj, FlowDocument value)
		{
			obj.SetValue(DocumentBindProperty, value);
		}
	}
}
