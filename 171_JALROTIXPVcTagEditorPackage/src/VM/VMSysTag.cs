/*
 * Holds a system tag's name, access and description as plain settable properties with no change
 * notification or tag manager calls; DisplayNameExAttribute gives each property a display name
 * looked up by key in the package string resources.
 */
using JALROTIX.CommonLibrary.Designtime.ComponentModel;

namespace JALROTIX.PVcTagEditorPackage.VM
{
    public class VMSysTag
    {
        public VMSysTag(string name, string access, string desc)
        {
            TagName = name;
            Access = access;
            Description = desc;
        }
        [DisplayNameExAttribute(typeof(PVcTagEditorPkgStrRes), "TagName")]
        public string TagName { get; set; }

        [DisplayNameExAttribute(typeof(PVcTagEditorPkgStrRes), "Access")]
        public string Access { get; set; }

        [DisplayNameExAttribute(typeof(PVcTagEditorPkgStrRes), "Description")]
        public string Description { get; set; }

    }
}
