/*
 * Builds element names from an inherited attached string. LocalName.BaseName set on a container
 * flows down to its descendants, and the LocalName markup extension returns the target's base name
 * with an optional qualifier appended.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace LORLEVEX.Utilities.WPF
{
    //Master local name
	public class LocalName
	{
		//Master
		public static readonly DependencyProperty BaseNameProperty =
			DependencyProperty.RegisterAttached(
			"BaseName",
			typeof(string),
			typeof(LocalName),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

		public static string GetBaseName(FrameworkElement obj)
		{
			return (string)obj.GetValue(BaseNameProperty);
		}

		public static void SetBaseName(FrameworkElement obj, string value)
		{
			obj.SetValue(BaseNameProperty, value);
		}
	}

	//Suffix local name
	public class LocalNameExtension : MarkupExtension
	{
		public LocalNameExtension()
		{
		}
		public LocalNameExtension(string qualifier)
		{
			m_qualifier = qualifier;
		}

		//Override

		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			IProvideValueTarget provideValueTarget =
				(IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));

			if (provideValueTarget.TargetObject is FrameworkElement)
			{
				// With BaseName "Dialog" and qualifier "_Ok" the result is "Dialog_Ok". With no
				// BaseName, C# concatenation treats the null as empty and returns just the
				// qualifier. With neither set, the result is null.
				string baseName = LocalName.GetBaseName(provideValueTarget.TargetObject as FrameworkElement);

				if (m_qualifier != null)
				{
					baseName += m_qualifier;
				}

				return baseName;
			}
			else
			{
				// Targets that are not a FrameworkElement get an empty string.
				return string.Empty;
			}
		}

		//Member

		private string m_qualifier;
	}
}
