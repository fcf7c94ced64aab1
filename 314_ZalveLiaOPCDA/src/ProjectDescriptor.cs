using System;
using System.Collections.Generic;
using System.IO;
using EvvoLor.Loader;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// A project loaded into the address space: its folder and name, the symbol sections loaded so
    /// far (bit 1 SYSTEM, bit 2 REGULAR), the target type it was loaded for and its configurations.
    /// </summary>
    internal class ProjectDescriptor : IProjectDescriptor
    {
        private readonly List<ConfigurationDescriptor> configurations = new List<ConfigurationDescriptor>();

        /// <summary>
        /// theProjectDir names a file inside the project folder (the folder path with a trailing
        /// separator does); the folder is the project.
        /// </summary>
        public ProjectDescriptor(FileInfo theProjectDir, uint theLoadingMode, uint theTargetType)
        {
            ProjectPath = theProjectDir.DirectoryName;
            ProjectName = theProjectDir.Directory.Name;
            CurrentLoadedSections = theLoadingMode;
            CurrentTargetType = theTargetType;
        }

        public string ProjectPath { get; private set; }

        public string ProjectName { get; private set; }

        public uint CurrentLoadedSections { get; set; }

        public uint CurrentTargetType { get; private set; }

        public List<ConfigurationDescriptor> ConfigurationList
        {
            get { return configurations; }
        }

        /// <summary>A configuration already there (same project and name) is not added twice.</summary>
        public void AddConfiguration(ConfigurationDescriptor theConfiguration)
        {
            if (theConfiguration != null && !configurations.Contains(theConfiguration))
            {
                configurations.Add(theConfiguration);
            }
        }
    }
}
