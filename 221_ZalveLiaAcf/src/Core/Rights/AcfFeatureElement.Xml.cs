using System.Security;

namespace ZalveLia.Acf.Core.Rights
{
    internal partial class AcfFeatureElement
    {
        /// <summary>
        /// Encodes the feature with the attributes that FromXml reads back: ModuleId and FeatureId
        /// always, Name, Description and HelpF1Keyword when they are set.
        /// </summary>
        public SecurityElement ToXml()
        {
            SecurityElement element = new SecurityElement("Feature");
            FeatureId fid = Id as FeatureId;
            element.AddAttribute(AcfSecurityElementTags.ModuleId, (fid != null ? fid.Module : ModuleId).ToString());
            element.AddAttribute(AcfSecurityElementTags.FeatureId, SecurityElement.Escape(fid != null ? fid.Feature : FeatureId));
            if (!string.IsNullOrEmpty(Name))
            {
                element.AddAttribute(AcfSecurityElementTags.Name, SecurityElement.Escape(Name));
            }
            if (!string.IsNullOrEmpty(Description))
            {
                element.AddAttribute(AcfSecurityElementTags.Description, SecurityElement.Escape(Description));
            }
            if (!string.IsNullOrEmpty(HelpKeyword))
            {
                element.AddAttribute(AcfSecurityElementTags.HelpF1Keyword, SecurityElement.Escape(HelpKeyword));
            }
            return element;
        }
    }
}
