/*
 * Describes one program unit: its name, its local variables as ElementData, and its AcfPouKind.
 * Instances can be sorted by name through IComparable. The constructor starts with an empty name,
 * an empty variable list and the default kind.
 */
using System;
using System.Collections.Generic;
using ZalveLia.Acf.Control;

namespace SELDALOR.CrossReferenceBrowserPackage.SolutionData
{
    public sealed class PouData : IComparable
    {
        private string _pouName;
        private List<ElementData> _localVars;
        private AcfPouKind _kind;

        public string PouName
        {
            get { return _pouName; }
            set { _pouName = value; }
        }

        public List<ElementData> LocalVars
        {
            get { return _localVars; }
            set { _localVars = value; }
        }

        public AcfPouKind Kind
        {
            get { return _kind; }
            set { _kind = value; }
        }

        public PouData()
        {
            _pouName = string.Empty;
            _localVars = new List<ElementData>();
            _kind = default(AcfPouKind);
        }

        /// <summary>
        /// Compares by PouName using culture-sensitive string.CompareTo. A null argument or a
        /// non-PouData argument returns -1, which places this instance first. ElementData returns 0
        /// in the same case.
        /// </summary>
        public int CompareTo(object obj)
        {
            PouData other = obj as PouData;
            if (other != null)
            {
                return this.PouName.CompareTo(other.PouName);
            }

            return -1;
        }
    }
}
