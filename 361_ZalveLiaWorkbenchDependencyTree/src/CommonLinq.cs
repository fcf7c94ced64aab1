namespace ZalveLia.Workbench.DependencyTree
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;

    public static class CommonLinq
    {
        ///<summary>
        /// Get the relative name to the root a variable (a variable could be a root variable or a variable inside a structure or an array).
        ///</summary>
        public static string GetReferenceName(this IAcfVariable variable)
        {
            // A variable whose parent is not itself a variable is a root, and its plain name is
            // returned.
            var parent = variable.Parent as IAcfVariable;
            if (parent != null)
            {
                var structParent = parent.DataType as IAcfStructureType;
                var arrayParent = parent.DataType as IAcfArrayType;
                // Structure members are joined to their parent's reference name with a dot, giving
                // for example "Axis.Speed".
                if (structParent != null && structParent.IsComplexType)
                {
                    return parent.GetReferenceName() + "." + variable.Name;
                }
                // Array elements are appended with no separator, so the element's own name must
                // already carry the index notation.
                if (arrayParent != null && arrayParent.IsComplexType)
                {
                    return parent.GetReferenceName() + variable.Name;
                }
            }
            return variable.Name;
        }
    }
}
