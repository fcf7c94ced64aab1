/*
 * Writes trend nodes as JSON files and removes stale ones. SaveProject writes each child of a tree
 * node to ProjectPath\Name.trend and records each path. CleanDeleteNodeFiles then deletes every
 * other .trend file in the folder of the last saved node. The recorded list and folder stay on the
 * instance across calls, so cleanup depends on an earlier save.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

using ZalveLia.Acf.Core.Authoring;

using Newtonsoft.Json;

using LORLEVEX.Utilities;

namespace TorvaZa.TrendingPackage
{
    internal class TrendNodeSerializer
    {
        private List<string> projectFileList = new List<string>();
        private string projectPath = string.Empty;

        public void SaveProject(IAcfTreeNode parentNode)
        {
            // Every child must be a Nodes.TrendNode; the foreach cast throws InvalidCastException
            // otherwise.
            foreach (Nodes.TrendNode childNode in parentNode.Nodes)
            {
                this.SaveTrendNode(new TrendNodeData(childNode));
            }
        }

        private void SaveTrendNode(TrendNodeData childNode)
        {
            // Overwritten for each node, so after a save the cleanup folder is the last child's
            // path.
            this.projectPath = childNode.ProjectPath;
            string trendFileName = string.Format(CultureInfo.InvariantCulture, "{0}{1}", childNode.Name, Constants.TrendFileExtension);
            string fileNamePath = Path.Combine(childNode.ProjectPath, trendFileName);
            // FileMode.Create replaces any existing file of the same name.
            using (Stream fileStream = new FileStream(fileNamePath, FileMode.Create, FileAccess.ReadWrite))
            using (var streamWriter = new StreamWriter(fileStream))
            {
                var jsonSerializer = new JsonSerializer();
                jsonSerializer.Serialize(streamWriter, childNode);
            }

            this.projectFileList.Add(fileNamePath);
        }

        public TrendNodeData DeserializeNode(string file)
        {
            TrendNodeData trendNode = null;

            // The file's content is not read; only its name becomes Name, so proj\Trend1.trend
            // gives Trend1. A missing file gives null.
            if (File.Exists(file))
            {
                trendNode = new TrendNodeData()
                {
                    Name = Path.GetFileNameWithoutExtension(file),
                    CatalogName = string.Empty,
                    ProjectPath = string.Empty,
                };
            }

            return trendNode;
        }

        public TrendNodeData LoadTrendNode(string projectPath, string fileName)
        {
            return new TrendNodeData()
            {
                Name = fileName,
                CatalogName = string.Empty,
                ProjectPath = projectPath,
            };
        }

        public void CleanDeleteNodeFiles()
        {
            // Does nothing until a save has set projectPath. Matching is an exact, case-sensitive
            // string comparison with the paths recorded by SaveTrendNode, and that list is never
            // cleared.
            if (!string.IsNullOrEmpty(this.projectPath))
            {
                Directory.GetFiles(this.projectPath, string.Format(CultureInfo.InvariantCulture, "*{0}", Constants.TrendFileExtension), SearchOption.TopDirectoryOnly)
                .ForEach(
                    fileName =>
                    {
                        if (!this.projectFileList.Contains(fileName))
                        {
                            File.Delete(fileName);
                        }
                    });
            }
        }
    }

    /// <summary>
    /// SaveTrendNode writes these three public properties as JSON through JsonSerializer.
    /// </summary>
    [Serializable]
    public class TrendNodeData
    {
        public TrendNodeData()
        {
        }

        public TrendNodeData(Nodes.TrendNode trendNode)
        {
            Name = trendNode.Name;
            CatalogName = trendNode.CatalogName;
            ProjectPath = trendNode.ProjectPath;
        }

        public string Name { get; set; }

        public string CatalogName { get; set; }

        public string ProjectPath { get; set; }
    }
}
