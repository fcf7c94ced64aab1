/*
 * Pairs an IAcfElement with a display name and makes the pair sortable by that name, so lists of
 * ElementData can be ordered with List.Sort.
 */
using System;
using ZalveLia.Acf;

namespace SELDALOR.CrossReferenceBrowserPackage.SolutionData
{
    public class ElementData : IComparable
    {
        private string _elementName;
        private IAcfElement _element;

        public IAcfElement Element
        {
            get
            {
                return this._element;
            }
        }

        public string Name 
        {
            get
            {
                return this._elementName;
            }
        }

        public ElementData(IAcfElement element, string name)
        {
            _element = element;
            _elementName = name;
        }

        /// <summary>
        /// Orders by Name with string.CompareTo, which is culture-sensitive. A null argument or one
        /// that is not an ElementData compares as equal (0). This instance's Name must not be null.
        /// </summary>
        public int CompareTo(object other)
        {
            ElementData OtherElementData = other as ElementData;

            if (OtherElementData != null)
            {
                return this.Name.CompareTo(OtherElementData.Name);
            }
                
            return 0;
        }
    }
}
