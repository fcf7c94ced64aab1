namespace ZalveLia.ObviFen
{
    public partial class ProjectStructure
    {
        public const string ReduceBooleanExpressionEvaluationColumnName = "ReduceBooleanExpressionEvaluation";

        public partial class Resource_propertiesRow
        {
            /// <summary>The resource's "reduce Boolean expression evaluation" option; false when unset.</summary>
            public bool ReduceBooleanExpressionEvaluation
            {
                get
                {
                    return Table.Columns.Contains(ReduceBooleanExpressionEvaluationColumnName)
                        && !IsNull(ReduceBooleanExpressionEvaluationColumnName)
                        && (bool)this[ReduceBooleanExpressionEvaluationColumnName];
                }
                set { this[ReduceBooleanExpressionEvaluationColumnName] = value; }
            }
        }
    }
}

namespace ZalveLia.ObviFen.Control.Iec61131
{
    using ZalveLia.Acf.Control.Iec61131;
    using ZalveLia.Acf.Core.Rights;

    public partial class Isa5Resource
    {
        /// <summary>
        /// As EnableCompilerVerification: false without a properties row, where writes are ignored.
        /// </summary>
        public bool ReduceBooleanExpressionEvaluation
        {
            get { return GetPropertiesRow() != null && GetPropertiesRow().ReduceBooleanExpressionEvaluation; }
            set
            {
                lock (SyncRoot)
                {
                    if (!DemandFeature("SetReduceBooleanExpressionEvaluation",
                      Acf61131Features.EditResource, AcfFeatureArgs.Empty)) { return; }
                    if (GetPropertiesRow() != null) { GetPropertiesRow().ReduceBooleanExpressionEvaluation = value; }
                }
            }
        }
    }
}
