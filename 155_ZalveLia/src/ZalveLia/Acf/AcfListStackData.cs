/*
 * Holds an ordered, growable list of StackData items. List returns the internal list itself, so
 * anything added through it is seen by every holder of this object.
 */
using System;
using System.Collections.Generic;

namespace ZalveLia.Acf
{
    using Oblelin.Parser;

    public class AcfListStackData
        : StackData
    {
        //------------------------------------------------------------------------
        // Construction:
        //------------------------------------------------------------------------

        public AcfListStackData()
        {
            _list = new List<StackData>();
        }

        /// <summary>
        /// Because of params, callers can pass the items directly. The new list copies the array,
        /// so later changes to the array do not reach it. A null array is rejected, but null
        /// elements are kept.
        /// </summary>
        public AcfListStackData(params StackData[] initialItems)
        {
            if (initialItems == null)
            {
                throw new ArgumentNullException("initialItems");
            }

            _list = new List<StackData>(initialItems);
        }

        //------------------------------------------------------------------------
        // Properties:
        //------------------------------------------------------------------------

        public IList<StackData> List
        {
            get
            {
                return _list;
            }
        }

        //------------------------------------------------------------------------
        // Fields:
        //------------------------------------------------------------------------

        private IList<StackData> _list;
    }
}
