using System.Collections.Generic;
using System.Linq;

namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// The results of a validation. It is valid while every result in it is.
    /// </summary>
    public class AcfValidationResultCollection : List<IAcfValidationResult>
    {
        public bool IsValid
        {
            get { return this.All(result => result == null || result.IsValid); }
        }
    }
}
