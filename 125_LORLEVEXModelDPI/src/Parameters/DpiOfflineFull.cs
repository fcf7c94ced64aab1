/*
 * Adds offline-only fields to the shared parameter record. These are instance numbers of the
 * parameters that supply the online minimum, maximum, default and scaling values, plus a formula
 * number and a help instance. Equality and hashing chain onto the base class, so they cover the
 * twelve shared fields plus these nine.
 */
using System;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
    [Serializable]
    public class DpiOfflineFull : DpiFullData
    {
        #region Properties

        public ushort OnlineMinParameter { get; set; }
        public ushort OnlineMaxParameter { get; set; }
        public ushort OnlineDefaultParameter { get; set; }
        public ushort MultiplierParameter { get; set; }
        public ushort DivisorParameter { get; set; }
        public ushort BaseParameter { get; set; }
        public ushort OffsetParameter { get; set; }
        public byte FormulaNumber { get; set; }
        public ushort HelpInstance { get; set; }
        #endregion

        #region Overrides

        /// <summary>
        /// Seeds the combiner with the base hash, so two records differing only in shared fields
        /// still hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetNextHashCode(base.GetHashCode(),
                                                    OnlineMinParameter, OnlineMaxParameter,
                                                    OnlineDefaultParameter, MultiplierParameter, DivisorParameter,
                                                    BaseParameter, OffsetParameter, FormulaNumber, HelpInstance);
        }

        /// <summary>
        /// The base comparison also requires an identical runtime type before the nine offline
        /// fields are compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            DpiOfflineFull data = obj as DpiOfflineFull;
            return (this.RefEquals(data) ||
                    (data.IsNotNull()
                     && base.Equals(obj)
                     && OnlineMinParameter == data.OnlineMinParameter
                     && OnlineMaxParameter == data.OnlineMaxParameter
                     && OnlineDefaultParameter == data.OnlineDefaultParameter
                     && MultiplierParameter == data.MultiplierParameter
                     && DivisorParameter == data.DivisorParameter
                     && BaseParameter == data.BaseParameter
                     && OffsetParameter == data.OffsetParameter
                     && FormulaNumber == data.FormulaNumber
                     && HelpInstance == data.HelpInstance
                   ));
        }
        #endregion
    }
}
