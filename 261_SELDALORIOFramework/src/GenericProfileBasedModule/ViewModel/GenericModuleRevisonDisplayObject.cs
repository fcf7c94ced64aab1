/*
 * Wraps one module revision for display in the revision list, shown as its major revision number.
 */
namespace SELDALOR.IOFramework.GenericProfileBasedModule.ViewModel
{
    public class GenericModuleRevisonDisplayObject : System.IComparable<GenericModuleRevisonDisplayObject>
    {
        public GenericModuleRevisonDisplayObject(IIOModule module)
        {
            this.RevisionValue = module.ModuleRevision;
            this.MajorRevisionValue = module.MajorRev;
            // Shows only the major revision, in decimal.
            this.DisplayRevisionValue = module.MajorRev.ToString();
            this.Module = module;
        }

        public System.UInt16 RevisionValue { get; private set; }
        public System.UInt16 MajorRevisionValue { get; private set; }
        public string DisplayRevisionValue { get; private set; }
        public IIOModule Module { get; private set; }

        public override string ToString()
        {
            return DisplayRevisionValue;
        }

        /// <summary>
        /// Sorts in descending order: for example, major revision 3 compared with 2 gives -1, so
        /// revision 3 is listed first.
        /// </summary>
        public int CompareTo(GenericModuleRevisonDisplayObject other)
        {
            if (this.MajorRevisionValue > other.MajorRevisionValue)
            {
                return -1;
            }
            else if (this.MajorRevisionValue < other.MajorRevisionValue)
            {
                return 1;
            }

            return 0;
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            // Objects of any other type, and null, are never equal.
            GenericModuleRevisonDisplayObject revisionDisplayObject = obj as GenericModuleRevisonDisplayObject;
            if (revisionDisplayObject == null)
            {
                return false;
            }

            // Only the major revision counts, so the view model's Contains check keeps one entry
            // per major revision even when full revisions differ.
            return this.MajorRevisionValue == revisionDisplayObject.MajorRevisionValue;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
