/*
 * String constants naming properties, kept in one static class so callers share the same spelling.
 * Because they are const, each value is copied into every assembly that uses it when that assembly
 * is compiled, so changing a value means rebuilding those callers too.
 */
namespace ZalveLia.Acf
{
    /// <summary>
    /// Represents common property names used in ZalveLia IDE.
    /// </summary>
    public static class AcfPropertiesNames
    {
        /// <summary>
        /// Several values equal property names declared on the interfaces: Status and Parent on
        /// IAcfElement, Name and FullName on IAcfNamedPart, Comment on IAcfCommentedPart, Alias on
        /// IAcfAlias and Attributes on IAcfAttributes.
        /// </summary>
        public const string Variables = "Variables";
        public const string Scope = "Scope";
        public const string Alias = "Alias";
        public const string AccessRights = "AccessRights";
        public const string Kind = "Kind";
        public const string StandardDataType = "StandardDataType";
        public const string ElementDataType = "ElementDataType";
        public const string ReturnType = "ReturnType";
        public const string Comment = "Comment";
        public const string IsDirty = "IsDirty";
        public const string Documentation = "Documentation";
        public const string Info = "Info";
        public const string InitialValue = "InitialValue";
        public const string Channel = "Channel";
        public const string Address = "Address";
        public const string Size = "Size";
        public const string Length = "Length";
        public const string Lower = "Lower";
        public const string Upper = "Upper";
        public const string DataType = "DataType";
        public const string Status = "Status";
        public const string Parent = "Parent";
        public const string Name = "Name";
        /// <summary>
        /// Expression, CalledPou and Instance have values that start with a lowercase letter,
        /// unlike most names here; an ordinal, case-sensitive comparison treats "expression" and
        /// "Expression" as different strings.
        /// </summary>
        public const string Expression = "expression";
        public const string CalledPou = "calledPou";
        public const string Instance = "instance";
        public const string ArrayItem = "ArrayItem";
        public const string StructureField = "StructureField";
        public const string LogicalValue = "LogicalValue";
        public const string PhysicalValue = "PhysicalValue";
        public const string LiteralValue = "LiteralValue";
        /// <summary>
        /// Lock and Locked further down are separate names with different values, as are Active and
        /// IsActive, so as strings they cannot stand in for each other.
        /// </summary>
        public const string Lock = "Lock";
        public const string Variable = "Variable";
        public const string Reference = "Reference";
        public const string Value = "Value";
        public const string Line = "Line";
        public const string Column = "Column";
        public const string Location = "Location";
        public const string Enable = "Enable";
        public const string Running = "Running";
        public const string Step = "Step";
        public const string Order = "Order";
        public const string Icon = "Icon";
        public const string Active = "Active";
        public const string IsActive = "IsActive";
        public const string Languages = "Languages";
        public const string ExecutionOrder = "ExecutionOrder";
        public const string Locked = "Locked";
        public const string VariableCategoryName = "VariableCategoryName";
        public const string ToolTipText = "ToolTipText";
        public const string Context = "Context";
        public const string IsWorkbenchNetwork = "IsWorkbenchNetwork";
        public const string FullName = "FullName";
        public const string Attributes = "Attributes";
        public const string TagReferences = "TagReferences";
        public const string Statements = "Statements";
    }
}
