using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Aam.Util;

namespace ZalveLia.ObviFen.CrossReference
{
    /// <summary>
    /// The cross reference builder: the tool in the product's Bin folder that writes the dependency files
    /// (Isa5DependencyTreeBuilder starts it), and the lookup of the POUs of a solution.
    /// </summary>
    public static class Isa5CrossReferenceBuilder
    {
        /// <summary>
        /// File name of the tool under Home.BinPath; no file of the tree gives it, so it is taken from this class's name.
        /// </summary>
        public const string ApplicationName = "Isa5CrossReferenceBuilder.exe";

        /// <summary>
        /// The POUs of type <typeparamref name="T"/> in the resources of every ObviFen project of the solution,
        /// nested POUs included; none without a solution.
        /// </summary>
        public static IEnumerable<T> GetCollectionsPous<T>(IAcfSolution solution) where T : IAcfPou
        {
            if (solution == null)
            {
                return Enumerable.Empty<T>();
            }

            return solution.Projects
                .Select(project => project.CamProject)
                .OfType<IAcf61131Library>()
                .SelectMany(Selectors.SelectAllResourcesPousInLibrary)
                .OfType<T>();
        }
    }
}
