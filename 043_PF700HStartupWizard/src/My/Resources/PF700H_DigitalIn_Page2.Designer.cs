namespace PF700HStartupWizard.My.Resources
{
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	internal class PF700H_DigitalIn_Page2
	{
		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		internal PF700H_DigitalIn_Page2()
		{
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					resourceMan = new global::System.Resources.ResourceManager("PF700HStartupWizard.PF700H_DigitalIn_Page2", typeof(PF700H_DigitalIn_Page2).Assembly);
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static string DirectionModeBiPolar
		{
			get
			{
				return ResourceManager.GetString("DirectionModeBiPolar", resourceCulture);
			}
		}

		internal static string Hz
		{
			get
			{
				return ResourceManager.GetString("Hz", resourceCulture);
			}
		}

		internal static string NotValidCombo
		{
			get
			{
				return ResourceManager.GetString("NotValidCombo", resourceCulture);
			}
		}

		internal static string P190SetOnPage
		{
			get
			{
				return ResourceManager.GetString("P190SetOnPage", resourceCulture);
			}
		}

		internal static string ReverseDisabled2
		{
			get
			{
				return ResourceManager.GetString("ReverseDisabled2", resourceCulture);
			}
		}

		internal static string ReverseDisabled3
		{
			get
			{
				return ResourceManager.GetString("ReverseDisabled3", resourceCulture);
			}
		}

		internal static string ReverseEnabled2
		{
			get
			{
				return ResourceManager.GetString("ReverseEnabled2", resourceCulture);
			}
		}

		internal static string ReverseEnabled3
		{
			get
			{
				return ResourceManager.GetString("ReverseEnabled3", resourceCulture);
			}
		}

		internal static string RPM
		{
			get
			{
				return ResourceManager.GetString("RPM", resourceCulture);
			}
		}

		internal static string StartStopInput
		{
			get
			{
				return ResourceManager.GetString("StartStopInput", resourceCulture);
			}
		}

		internal static string TooManyInputs
		{
			get
			{
				return ResourceManager.GetString("TooManyInputs", resourceCulture);
			}
		}
	}
}
