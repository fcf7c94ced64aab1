/*
 * Import settings for one owner element. The three lists are handed out as live instances for
 * callers to fill, and DuplicateAction chooses how duplicates are handled.
 */
namespace ZalveLia.Acf.DataImport
{
    using System.Collections.Generic;
    using Core.DistributedComponents;

#pragma warning disable 1591

    public class AcfSimpleOwnerParameters : IAcfOwnerParameters
    {
        private readonly IAcfElement _owner;

        private readonly List<IAcfElement> _importedElements = new List<IAcfElement>();
        private readonly List<IAcfElement> _excludedElements = new List<IAcfElement>();
        private readonly List<IAcfElement> _convertedElements = new List<IAcfElement>();

        public AcfSimpleOwnerParameters(IAcfElement owner)
        {
            _owner = owner;
            // New owners default to asking about duplicates.
            DuplicateAction = AcfImportDuplicateAction.Ask;
        }

        public IAcfElement Owner
        {
            get { return _owner; }
        }

        /// <summary>
        /// The same list is returned on every read, so callers edit this owner's state in place;
        /// the list itself cannot be replaced.
        /// </summary>
        public List<IAcfElement> ExcludedElements
        {
            get { return _excludedElements; }
        }

        public List<IAcfElement> ImportedElements
        {
            get { return _importedElements; }
        }

        public List<IAcfElement> ConvertedElements
        {
            get { return _convertedElements; }
        }

        /// <summary>
        /// Marked obsolete as an error, so any code still using Overwrite fails to compile.
        /// </summary>
        [System.Obsolete("Use DuplicateAction property instead", true)]
        public bool Overwrite { get; set; }

        public AcfImportDuplicateAction DuplicateAction { get; set; }
    }
}
