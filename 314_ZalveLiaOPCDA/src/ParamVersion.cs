/*
 * Lists client versions in ascending order, each tagged with its version text in a Description
 * attribute that reflection can read.
 */
namespace ZalveLia.OPC.DA
{
    // all version of the client DSA
    public enum ParamVersion
    {
        [System.ComponentModel.Description("1.0")]
        V10,
        [System.ComponentModel.Description("1.1")]
        V11,
        [System.ComponentModel.Description("1.2")]
        V12,
        [System.ComponentModel.Description("1.3")]
        V13,
        [System.ComponentModel.Description("1.4")]
        V14,
        [System.ComponentModel.Description("1.5")]
        V15,
        /// <summary>
        /// No member stands for 1.6, but the underlying ints stay contiguous, so V17 has the value
        /// 6.
        /// </summary>
        [System.ComponentModel.Description("1.7")]
        V17,
        [System.ComponentModel.Description("1.8")]
        V18,
        [System.ComponentModel.Description("1.9")]
        V19,
        [System.ComponentModel.Description("1.10")]
        V110,
    }
}
