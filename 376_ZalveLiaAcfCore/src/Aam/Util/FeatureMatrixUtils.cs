namespace ZalveLia.Acf.Aam.Util
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ZalveLia.Acf.Core.Rights;
    using ZalveLia.Acf.Core.Rights.FeatureDefinition;

    /// <summary>
    /// The dictionary columns that the feature matrix of the element's context hides or makes
    /// read-only (096's variable viewpoints). A column's feature is named "&lt;column&gt; Column"
    /// (FeatureDefinitionPropertyNames.ColumnIdentifier); a column with no such feature is left as is.
    /// </summary>
    public static class FeatureMatrixUtils
    {
        public static List<string> GetUnsupportedPropertiesFromFeatureMatrix(IAcfElement context, IEnumerable<string> columns)
        {
            return ColumnsWithAccess(context, columns, AcfFeaturePermissionAccess.NoAccess);
        }

        public static List<string> GetReadonlyPropertiesFromFeatureMatrix(IAcfElement context, IEnumerable<string> columns)
        {
            return ColumnsWithAccess(context, columns, AcfFeaturePermissionAccess.ReadOnly);
        }

        private static List<string> ColumnsWithAccess(IAcfElement context, IEnumerable<string> columns, AcfFeaturePermissionAccess access)
        {
            var result = new List<string>();
            var provider = context as IServiceProvider;
            var featureMatrix = provider == null ? null : provider.GetService(typeof(SAcfFeatureMatrix)) as IAcfFeatureMatrix;
            var globalMatrix = featureMatrix == null ? null : featureMatrix.GetGlobalFeatureMatrix();
            if (globalMatrix == null)
            {
                return result;
            }
            foreach (string column in columns)
            {
                string feature = string.Format(FeatureDefinitionPropertyNames.ColumnIdentifier, column);
                var permission = globalMatrix.Where(entry => entry.Key != null && entry.Key.ToString() == feature)
                    .Select(entry => entry.Value).FirstOrDefault();
                if (permission != null && permission.FeaturePermissionAccess == access)
                {
                    result.Add(column);
                }
            }
            return result;
        }
    }
}
