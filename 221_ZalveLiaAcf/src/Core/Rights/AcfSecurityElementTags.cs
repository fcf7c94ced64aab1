using System;
using System.Security;
using System.Security.Permissions;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Defines xml tag in security element definition in xml.
    /// </summary>
    /// <remarks>
    /// Let the internal access level because some properties are used to build
    /// xml for <see cref="SecurityElement"/>, compared to usual constants/enums
    /// that are designed to be consumed publicly.
    /// </remarks>
    internal static class AcfSecurityElementTags
    {
        /// <summary>
        /// Module id tag in security element.
        /// </summary>
        internal const string ModuleId = "ModuleId";
        /// <summary>
        /// Feature id tag in security element.
        /// </summary>
        internal const string FeatureId = "FeatureId";
        /// <summary>
        /// Name tag in security element.
        /// </summary>
        internal const string Name = "Name";
        /// <summary>
        /// Description tag in security element.
        /// </summary>
        internal const string Description = "Description";
        /// <summary>
        /// Help F1 keyword tag in security element.
        /// </summary>
        internal const string HelpF1Keyword = "HelpF1Keyword";
        /// <summary>
        /// IPermission tag in security element.
        /// </summary>
        internal const string IPermission = "IPermission";
        /// <summary>
        /// Class tag value to instance :
        /// <see cref="IPermission"/> object which implements
        /// <see cref="IUnrestrictedPermission"/>.
        /// </summary>
        internal const string Class = "class";
        /// <summary>
        /// Version tag value.
        /// </summary>
        internal const string VersionName = "version";
        /// <summary>
        /// Version number in string=1.
        /// </summary>
        internal const string VersionNumber = "1";
        /// <summary>
        /// Unrestricted tag value=code of unrestricted right.
        /// </summary>
        internal const string Unrestricted = "Unrestricted";
        /// <summary>
        /// Flags tag value=flags of <see cref="AcfUserFeatureAccessLevel"/>.
        /// </summary>
        internal const string Flags = "Flags";
        /// <summary>
        /// Value in string for <b>True.</b>
        /// </summary>
        internal const string True = "true";
    }
}
