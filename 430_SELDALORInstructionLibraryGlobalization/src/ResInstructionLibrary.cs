namespace SELDALOR.InstructionLibrary.Globalization
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The instruction library toolbox's localized strings: the favourites tab and the menu
    /// commands of its items and tabs.
    /// </summary>
    public class ResInstructionLibrary
    {
        private static ResourceManager resourceMan;

        internal ResInstructionLibrary()
        {
        }

        public static ResourceManager ResourceManager
        {
            get
            {
                return resourceMan ?? (resourceMan = new ResourceManager("SELDALOR.InstructionLibrary.Globalization.ResInstructionLibrary", typeof(ResInstructionLibrary).Assembly));
            }
        }

        public static CultureInfo Culture { get; set; }

        public static string FavoritesCategoryName
        {
            get { return ResourceManager.GetString("FavoritesCategoryName", Culture); }
        }

        public static string Add2FavoritesCmdName
        {
            get { return ResourceManager.GetString("Add2FavoritesCmdName", Culture); }
        }

        public static string RemoveFromFavoritesCmdName
        {
            get { return ResourceManager.GetString("RemoveFromFavoritesCmdName", Culture); }
        }

        public static string RestoreTabOrderCmdName
        {
            get { return ResourceManager.GetString("RestoreTabOrderCmdName", Culture); }
        }
    }
}
