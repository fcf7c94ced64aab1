namespace SELDALOR.IOFramework
{
	using System;

	/// <summary>
	/// Event data carrying the project path.
	/// </summary>
	public class ProjectEventArgs : EventArgs
	{
		public String ProjectPath
		{
			get;
			private set;
		}
		public ProjectEventArgs(String projectPath)
		{
			this.ProjectPath = projectPath;
		}
	}
}
