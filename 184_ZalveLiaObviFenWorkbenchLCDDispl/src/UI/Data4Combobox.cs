using System;

namespace ZalveLia.ObviFen.Workbench.LCDDisplay.UI
{
    /// <summary>
    /// A Key / Display pattern to fill a ComboBox.
    /// Key may be Int32, String or enum value...
    /// </summary>
    class Data4Combobox
    {
        public Data4Combobox(object id, string display) { Id = id; Display = display; }
        public object Id { get; set; }
        public string Display { get; set; }

        /// <summary>
        /// These strings must equal the names of the Id and Display properties, because combo box
        /// binding looks members up by name.
        /// </summary>
        public static string ValueMember = "Id";
        public static string DisplayMember = "Display";
    }
}
