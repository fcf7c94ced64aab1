using System;

namespace ZalveLia.Acf.Core.Rights
{
    public static class AcfFeatureOnlineChangeRestricted
    {
        #region string definition
        /// <summary>
        /// A const string can appear in attribute arguments, which accept no Guid. The readonly
        /// Guid below parses this same text.
        /// </summary>
        public const string GuidAcfOnlineChangeRestrictedString = "044A26A1-0660-481E-B788-0EBD7C8B3B15";

        /// <summary>
        /// To see if the end-user can do online change edit restricted operation in VS.Net when the project is loggedin.
        /// </summary>
        public const string FeatureOnlineChangeEditRestricted = "OnlineChangeEditRestricted";
        #endregion

        #region  Guid definition
        public static readonly Guid GuidAcfOnlineChangeRestricted = new Guid(GuidAcfOnlineChangeRestrictedString);
        #endregion
    }
}
