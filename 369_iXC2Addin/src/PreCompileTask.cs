/*
 * MSBuild task that takes the same four string properties as the post-compile tasks and returns
 * true without doing any other work.
 */
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;

using ZalveLia.Acf.Core.Authoring;

using System.Windows.Forms;

namespace iXC2Addin
{
	public class PreCompileTask : Task
	{
		public string ProjectDir { get; set; }
		public string SelectionName { get; set; }
		public string ResourceNumber { get; set; }
		public string ResourcePaths { get; set; }

		public override bool Execute()
		{
			return true;
		}

	}
}
