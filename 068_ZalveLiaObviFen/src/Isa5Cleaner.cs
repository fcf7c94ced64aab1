/*
 * Finds one ISA-5 item (a library project, configuration, resource or POU) in the solution by its
 * file-system path and asks it to clean itself. Each public method walks Solution.Projects down
 * from Isa5Library through configurations, resources and POUs as far as it needs. It keeps the
 * items whose active path string equals the given one and hands that lazy query to CleanItem.
 * CleanItem demands exactly one match and lets that item fill a result list, which is then
 * returned.
 */
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Aam.Util;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ZalveLia.ObviFen
{
    public class Isa5Cleaner : IIsa5Cleaner
    {
        /// <summary>
        /// Must be assigned before any Clean method runs, since every query starts from its
        /// Projects.
        /// </summary>
        public IAcfSolution Solution { get; set; }

        public ICollection<Isa5CleanResult> CleanProject(string fileSystemPathOfProjectToClean, Isa5CleanOptions cleanOptions)
        {
            // Paths are compared with string ==, which is ordinal and case-sensitive, so a path
            // that differs only in letter case or a trailing separator finds no match.
            var prjToClean = (from p in Solution.Projects
                             where p.CamProject is Isa5Library
                             select p.CamProject)
                             .Cast<Isa5Library>()
                             .Select(project => new
                                                 {
                                                     // A project is matched by the directory holding its
                                                     // file, not the file itself: a project file at
                                                     // C:\a\b\x.prj matches the argument C:\a\b.
                                                     project,
                                                     currentProjectPath = ((FileInfo)project.GetFileSystemPath(AcfFileSystemBindingKind.Active)).DirectoryName
                                                 })
                             .Where(a => fileSystemPathOfProjectToClean == a.currentProjectPath)
                             .Select(a => a.project);

            return CleanItem(cleanOptions, prjToClean);
        }

        public ICollection<Isa5CleanResult> CleanConfiguration(string fileSystemPathOfConfigurationToClean, Isa5CleanOptions cleanOptions)
        {
            var configToClean = (from p in Solution.Projects
                                where p.CamProject is Isa5Library
                                select p.CamProject)
                                .Cast<Isa5Library>()
                                .SelectMany(library => library.Configurations)
                                .Cast<Isa5Configuration>()
                                .Select(configuration => new
                                    {
                                        // Configurations and resources are matched on the full
                                        // path of their own file, so the argument must name the
                                        // file, not its folder.
                                        configuration,
                                        currentConfigurationPath = configuration.GetFileSystemPath(AcfFileSystemBindingKind.Active).FullName
                                    })
                                .Where(a => fileSystemPathOfConfigurationToClean == a.currentConfigurationPath)
                                .Select(a => a.configuration);

            return CleanItem(cleanOptions, configToClean);
        }

        public ICollection<Isa5CleanResult> CleanResource(string fileSystemPathOfResourceToClean, Isa5CleanOptions cleanOptions)
        {
            var resourceToClean = (from p in Solution.Projects
                                  where p.CamProject is Isa5Library
                                  select p.CamProject)
                                  .Cast<Isa5Library>()
                                  .SelectMany(library => library.Configurations)
                                  .SelectMany(config => config.Resources)
                                  .Cast<Isa5Resource>()
                                  .Select(resource => new
                                  {
                                      resource,
                                      currentResourcePath = resource.GetFileSystemPath(AcfFileSystemBindingKind.Active).FullName
                                  })
                                  .Where(a => fileSystemPathOfResourceToClean == a.currentResourcePath)
                                  .Select(a => a.resource);

            return CleanItem(cleanOptions, resourceToClean);
        }

        public ICollection<Isa5CleanResult> CleanPou(string fileSystemPathOfPouToClean, Isa5CleanOptions cleanOptions)
        {
            var pouToClean = (from p in Solution.Projects
                              where p.CamProject is Isa5Library
                              select p.CamProject)
                              .Cast<Isa5Library>()
                              .SelectMany(library => library.Configurations)
                              .SelectMany(config => config.Resources)
                              .Cast<Isa5Resource>()
                              .SelectMany(Selectors.SelectPous)
                              .Cast<Isa5Pou>()
                              .Select(pou => new
                              {
                                  // POUs are reached through Selectors.SelectPous on each resource
                                  // and matched on TemporaryGetRealFileSystemPath rather than
                                  // GetFileSystemPath.
                                  pou,
                                  currentPouPath = pou.TemporaryGetRealFileSystemPath(AcfFileSystemBindingKind.Active).FullName
                              })
                              .Where(a => fileSystemPathOfPouToClean == a.currentPouPath)
                              .Select(a => a.pou);

            return CleanItem(cleanOptions, pouToClean);
        }

        /// <summary>
        /// The query is enumerated twice, once by Count and once by First, so it is evaluated
        /// afresh against the solution each time.
        /// </summary>
        private static ICollection<Isa5CleanResult> CleanItem(Isa5CleanOptions cleanOptions, IEnumerable<IIsa5Cleanable> itemToClean)
        {
            var cleanResults = new List<Isa5CleanResult>() { };

            // Zero matches and duplicate matches both end here, so only a single item is ever
            // cleaned.
            if (itemToClean.Count() != 1)
            {
                throw new ApplicationException("Expected sequence to contain a single item.");
            }

            // The item appends its outcomes to cleanResults, which starts empty and is returned as
            // it is.
            itemToClean.First().Clean(cleanOptions, cleanResults);

            return cleanResults;
        }
    }
}
