namespace ZalveLia.ObviFen.Control
{
    using System;

    /// <summary>
    /// Marks a list whose elements' names depend on the other elements of the same category.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ElementsHaveNamesOfSameCategoryDependencyAttribute : Attribute
    {
        public ElementsHaveNamesOfSameCategoryDependencyAttribute(string category)
        {
            Category = category;
        }

        public string Category { get; private set; }
    }
}
