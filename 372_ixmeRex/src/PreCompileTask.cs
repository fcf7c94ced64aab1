/*
 * Declares an MSBuild task that takes the same four string parameters as the post-compile task.
 * Its Execute does no work and reports success, so the build proceeds.
 */
using Microsoft.Build.Utilities;

namespace ixmeRex
{
	//----------------------------------------------------------------------------
    public class PreCompileTask : Task
    {
        private string _ProjectDir;
        private string _SelectionName;
        private string _ResourceNumber;
        private string _ResourcePaths;

        public string ProjectDir
        {
            get { return this._ProjectDir; }
            set { this._ProjectDir = value; }
        }

        public string SelectionName
        {
            get { return this._SelectionName; }
            set { this._SelectionName = value; }
        }

        public string ResourceNumber
        {
            get { return this._ResourceNumber; }
            set { this._ResourceNumber = value; }
        }

        public string ResourcePaths
        {
            get { return this._ResourcePaths; }
            set { this._ResourcePaths = value; }
        }

        /// <summary>
        /// Returning true tells MSBuild the step passed. Returning false would mark the build as
        /// failed.
        /// </summary>
        public override bool Execute()
        {
            return true;
        }
    }
	//----------------------------------------------------------------------------
}
