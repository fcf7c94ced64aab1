/*
 * Carries the settings and results of one import into an owner element. It holds the target owner
 * and the lists of imported, excluded and converted elements, which callers fill in place through
 * the getters. It also holds the duplicate handling, which starts as CopyOf.
 */
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.DistributedComponents;
using System;

namespace ZalveLia.ObviFen.Core.DistributedComponents
{
    public class Isa5OwnerParameters :
        IAcfOwnerParameters
    {
        private readonly IAcfElement _owner;
        /// <summary>
        /// The lists are created once and never replaced, so references handed out stay valid for
        /// this object's lifetime.
        /// </summary>
        private readonly List<IAcfElement> _importedElements = new List<IAcfElement>();
        private readonly List<IAcfElement> _excludedElements = new List<IAcfElement>();
        private readonly List<IAcfElement> _convertedElements = new List<IAcfElement>();
        
        public Isa5OwnerParameters(IAcfElement owner)
        {
            _owner = owner;
            DuplicateAction = AcfImportDuplicateAction.CopyOf;
        }

        public IAcfElement Owner
        {
            get { return _owner; }
        }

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
        /// Marked obsolete with error set to true, so any code that still reads or writes Overwrite
        /// fails to compile.
        /// </summary>
        [Obsolete("Use DuplicateAction property instead", true)]
        public bool Overwrite { get; set; }

        public AcfImportDuplicateAction DuplicateAction { get; set; }
    }
}
