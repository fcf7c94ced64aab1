/*
 * Runs as an MSBuild task after compilation. It finds the open solution's project whose folder
 * plus CAM project name equals ProjectDir and, for an ISA5 library, first generates routing and
 * device binary files for every configuration, then symbol tables. Symbol work goes one resource
 * at a time: it clears a process locking the symbol file, regenerates the table, then loads and
 * compiles its tags. The compiled symbols go to the shared Connect object when one exists, and two
 * XML forms are saved. Execute always returns true, so problems surface as exceptions or
 * output-window messages, never as a failed task result.
 */
using Microsoft.Build.Utilities;
using System;
using System.Collections.Generic;
using ZalveLia.Acf.VsxBase.Utility;
using ixmeRex.WorkBench;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Control.Iec61131;
using ixmeRex.ZalveLia;
using ZalveLia.Acf.Control.Iec61131;
using System.Diagnostics;
using System.Windows.Forms;
using ZalveLia.ObviFen.DeviceManagement;
using ixmeRex.Utility;

namespace ixmeRex
{
	//----------------------------------------------------------------------------
	public class PostCompileTask : Task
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

		//-----------------------------------------------------------
		public override bool Execute()
		{
			VsOutput.PrintToOutputWindow("Post-Compile Task", "ixmeRex");

			IAcfSolution solution = WorkbenchFunctions.GetSolution();

			foreach (IAcfProject project in solution.Projects)
			{
				// This is an exact string comparison, so ProjectDir must match the project folder,
				// a backslash and the CAM project name character for character, including case.
				if ((project.CamProject != null) && (project.ProjectFolder + @"\" + project.CamProject.Name == this.ProjectDir))
				{
					if ((project.CamProject != null) && (project.CamProject is IIsa5Library))
					{
                        // Binaries are generated before mappings, and both write into the project
                        // folder.
                        this.GenerateBinaries(project.CamProject as IIsa5Library, project.ProjectFolder);
						this.GenerateMappings(project.CamProject as IIsa5Library, project.ProjectFolder);
					}
				}
			}

			return true;
		}

		private void GenerateBinaries(IIsa5Library isa5Library, string path)
		{
			// The as cast leaves targetData null when the session manager doesn't implement
			// IIsa5TargetData, and the first call through it below then throws.
			IIsa5TargetData targetData = ((IAcfCamProject)isa5Library).OnlineSessionManager as IIsa5TargetData;

			//Generate binaries
			foreach (IIsa5Configuration configuration in ((IAcfConfigurationCollectionProvider)isa5Library).Configurations)
			{
                // The routing file and device binaries are produced once per configuration, all
                // into the same folder.
                targetData.GenerateNetworkRoutingFile(configuration, path);
                targetData.GenerateDeviceBinaryFiles(configuration, path, false);
			}
		}

		//-----------------------------------------------------------
		private void GenerateMappings(IIsa5Library isa5lib, string path)
		{
			IIsa5TargetData targetData = ((IAcfCamProject)isa5lib).OnlineSessionManager as IIsa5TargetData;

			// A missing Connect is reported but doesn't stop the task. Symbol files are still
			// generated, and only the CompileResource step is skipped.
			Connect connect = ixmeRex.WorkBench.BuildHelper.Instance.Connect;

            if(connect == null)
                VsOutput.PrintToOutputWindow("Post-Compile Error - Connect is null", "ixmeRex");


			//Generate symbol tables
			foreach (IIsa5Configuration configuration in ((IAcfConfigurationCollectionProvider)isa5lib).Configurations)
			{
				foreach (IIsa5Resource resource in ((IAcfResourceCollectionProvider)configuration).Resources)
				{
                    VsOutput.PrintToOutputWindow("Post-Compile GenerateMappings for Resource " + resource.FullName, "ixmeRex");

                    // Before the symbol table is regenerated, the task asks which processes hold
                    // the symbol file. If any do, a modal message names the first one, pausing the
                    // task until it is dismissed, and then only that first process is killed.
                    List<Process> such = FileUtils.WhoIsLocking(path + "\\IDS00101");

                    if(such != null)
                    {
                        if (such.Count > 0)
                        {
                            MessageBox.Show("The Symbols file:\r\n    " + path + "\r\nIs currently being locked by the following process:\r\n    " + such[0].ProcessName, "Symbol File Locked");
                            such[0].Kill();
                        }
                    }

                    // The table file is written, then loaded, its tags compiled and handed to
                    // Connect, and only then saved. Because of this order the XML output reflects
                    // the compiled tags.
                    targetData.GenerateSymbolTableFile(resource, path);
                    IsaSymbolFile symbols = new IsaSymbolFile();
                    symbols.Load(resource, path);

                    symbols.CompileAllTags();

                    if(connect != null)
                    {
                        connect.CompileResource(resource, symbols);
                    }

                    // The symbols are saved twice, with the xms and xml extensions, and the two
                    // calls differ only in their last flag.
                    symbols.SaveXml(path, "xms", false);

                    symbols.SaveXml(path, "xml", true);
				}
			}
		}

        /// <summary>
        /// Writes a column-aligned table of every compiled tag to the output window, walking nested
        /// members through DebugTagname.
        /// </summary>
        private void DebugTagNames(ixmeRex.WorkBench.IsaSymbolFile symbols)
        {
            VsOutput.PrintToOutputWindow("Debugging Compiled Symbol TAGS", "ixmeRex");

            string title = "Tagname".PadRight(40) + "|Dimension".PadRight(10) + "Type".ToString().PadRight(10) + "|Size".ToString().PadRight(4) + "|" + "Offset".ToString();
            VsOutput.PrintToOutputWindow(title, "ixmeRex");

            for (int index = 0; index < symbols.CompiledTags.Count; index++)
            {
                this.DebugTagname(symbols.CompiledTags[index]);
            }

            VsOutput.PrintToOutputWindow("  ...", "ixmeRex");
        }

        /// <summary>
        /// Prints one padded row for the tag, then recurses depth-first so each member's rows
        /// follow its parent's. PadRight never truncates, so long paths push later columns to the
        /// right.
        /// </summary>
        private void DebugTagname(ZalveLiaTag tag)
        {
            string name = tag.Path.PadRight(40) + "|" + tag.DimensionString.PadRight(10) + "|" + tag.Type.ToString().PadRight(10) + "|" + tag.Size.ToString().PadRight(4) + "|" + tag.Offset.ToString();

            VsOutput.PrintToOutputWindow(name, "ixmeRex");

            if (tag.Members.Count > 0)
            {
                for (int i = 0; i < tag.Members.Count; i++)
                {
                    this.DebugTagname(tag.Members[i]);
                }
            }
        }
	}
	//----------------------------------------------------------------------------
}
