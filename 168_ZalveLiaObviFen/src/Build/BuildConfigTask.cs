/*
 * An MSBuild task that builds either a whole project or a list of resources through Propi. It then
 * runs the queued embedded source file generators and passes the combined result to a size-limit
 * check against DevicesLimit. If ProjectDir combined with SelectionName is an existing folder with
 * no top-level "*_NetworkConf.*" file, one "Project" build runs, using the project folder's own
 * name as the selection. Otherwise one "Resource" build runs for each semicolon-separated
 * ResourceNumber entry. The embedded source queue on EmbeddedSourceFileGeneratorSingleton is
 * drained only when every build step succeeded.
 */
using System.IO;

namespace ZalveLia.ObviFen.Build
{
    using Microsoft.Build.Framework;
    using Microsoft.Build.Utilities;

    using ZalveLia.ObviFen.Globalization;

    /// <summary>
    /// Build all the resources
    /// </summary>
    public class BuildConfigTask : Task
    {
        public string ProjectDir { get; set; }

        public string SelectionName { get; set; }

        public string ResourceNumber { get; set; }

        public string ResourcePaths { get; set; }

        public string DevicesLimit { get; set; }

        public override bool Execute()
        {
            // Check if we are building a sub-project 
            var subProjectDir = Path.Combine(this.ProjectDir, this.SelectionName);
            var generateCodeSucceed = true;
            var propi = (Propi)null;

            if (Directory.Exists(subProjectDir))
            {
                var fileNames = Directory.GetFiles(subProjectDir, "*_NetworkConf.*", SearchOption.TopDirectoryOnly);
                // A sub-folder holding a network configuration file is treated as a resource
                // selection, so propi stays null and the resource branch below runs.
                if (fileNames.Length == 0)
                {
                    propi = new Propi(this.ProjectDir, Path.GetFileName(this.ProjectDir), this.ResourcePaths, this.Log);
                    generateCodeSucceed = propi.StartBuild("Project", null);
                }
            }

            if (propi == null)
            {
                // We are build the project
                propi = new Propi(this.ProjectDir, this.SelectionName, this.ResourcePaths, this.Log);

                // Check if we have resource numbers
                if (string.IsNullOrEmpty(this.ResourceNumber))
                {
                    this.Log.LogError("ResourceNumber was not supplied, BuildConfigTask Abort!");
                    return false;
                }

                // Start build each resource
                var list = this.ResourceNumber.Split(';');
                foreach (var curr in list)
                {
                    // The non-short-circuit & keeps building every resource after one fails. For
                    // "1;2;3" with 2 failing, resource 3 is still built and the result stays
                    // false. Split keeps empty entries, so "1;;2" passes an empty string to
                    // StartBuild.
                    generateCodeSucceed = generateCodeSucceed & propi.StartBuild("Resource", curr);
                }
            }

            // The && skips the generator queue when any build failed, so its definitions stay
            // queued for a later call.
            var tryToSucceed = generateCodeSucceed &&
                               EmbeddedSourceFileGeneratorSingleton.Instance.GenerateEmbeddedSourceFiles();

            var successfulUpdate = LisensingGlobal.ValidateSizeLimit(this.DevicesLimit, this.ProjectDir, this, Globalization.Build.Config, tryToSucceed, string.Empty, string.Empty);
            return successfulUpdate;
        }
    }
}
