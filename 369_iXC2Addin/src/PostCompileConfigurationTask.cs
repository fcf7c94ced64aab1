/*
 * MSBuild task that looks up a configuration by its SelectionName property, shows a message box
 * naming it, and returns true so the build step counts as successful.
 */
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;

using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control.Iec61131;

using System.Windows.Forms;

namespace iXC2Addin
{
	public class PostCompileConfigurationTask : Task
	{
		public string ProjectDir { get; set; }
		public string SelectionName { get; set; }
		public string ResourceNumber { get; set; }
		public string ResourcePaths { get; set; }

		public override bool Execute()
		{
			// Find the Configuration from the Solution
			IAcfConfiguration config = AddinAamUtil.FindConfiguration(this.SelectionName);

			// MessageBox.Show blocks until the user closes it, so the build waits here.
			MessageBox.Show("Post Build Configuration: " + this.SelectionName);

			return true;
		}

	}
}
