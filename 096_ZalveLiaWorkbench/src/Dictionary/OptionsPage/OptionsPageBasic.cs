namespace ZalveLia.Workbench.Dictionary.OptionsPage
{
    using System.ComponentModel;
    using System.Drawing;
    using Microsoft.VisualStudio.Shell;
    using ZalveLia.Workbench.Dictionary.GUI.VsInteraction;

    /// <summary>
    /// Options page of a grid view's colours: its properties are those of the view's customization singleton,
    /// so the options dialog edits them and the shell saves and loads them with the page.
    /// </summary>
    public abstract class OptionsPageBasic : DialogPage
    {
        /// <summary>The customization the page edits.</summary>
        protected abstract BasicCustomizationSingleton OptionsPageSingleton { get; }

        [Category("Colors")]
        public Color TopLeft { get { return OptionsPageSingleton.TopLeft; } set { OptionsPageSingleton.TopLeft = value; } }

        [Category("Colors")]
        public Color RowHeaderColor { get { return OptionsPageSingleton.RowHeaderColor; } set { OptionsPageSingleton.RowHeaderColor = value; } }

        [Category("Colors")]
        public Color ColumnHeaderColor { get { return OptionsPageSingleton.ColumnHeaderColor; } set { OptionsPageSingleton.ColumnHeaderColor = value; } }

        [Category("Colors")]
        public Color AlternateColor1 { get { return OptionsPageSingleton.AlternateColor1; } set { OptionsPageSingleton.AlternateColor1 = value; } }

        [Category("Colors")]
        public Color AlternateColor2 { get { return OptionsPageSingleton.AlternateColor2; } set { OptionsPageSingleton.AlternateColor2 = value; } }

        [Category("Colors")]
        public Color RowDisabled { get { return OptionsPageSingleton.RowDisabled; } set { OptionsPageSingleton.RowDisabled = value; } }

        [Category("Rows")]
        public int AlternateRowValue { get { return OptionsPageSingleton.AlternateRowValue; } set { OptionsPageSingleton.AlternateRowValue = value; } }
    }
}
