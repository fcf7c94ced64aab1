namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD
{
    /// <summary>
    /// The ladder editor's defaults for new graphic elements, shared by the graphic and the text editor.
    /// </summary>
    public sealed class WbLdGraphicalDefaultSettingsSingleton
    {
        private WbLdGraphicalDefaultSettingsSingleton()
        {
            this.DefaultForceEnEno = false;
        }

        public static WbLdGraphicalDefaultSettingsSingleton Instance { get; } = new WbLdGraphicalDefaultSettingsSingleton();

        /// <summary>Whether a new block shows EN and ENO.</summary>
        public bool? DefaultForceEnEno { get; set; }
    }
}
