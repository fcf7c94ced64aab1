/*
 * Composite format strings for feature property names; formatting ColumnIdentifier with Price
 * gives Price Column.
 */
namespace ZalveLia.Acf.Core.Rights.FeatureDefinition
{
    public static class FeatureDefinitionPropertyNames
    {
        public const string ColumnIdentifier = @"{0} Column";
        public const string VariableIdentifier = @"Variable {0}";
    }
}
