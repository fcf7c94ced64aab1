namespace SELDALOR.Micro800.InstructionLibrary
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;

    /// <summary>
    /// The instructions that are favourites by default, per editor language, read once from the
    /// Favorites.xml resource of this assembly.
    /// </summary>
    public static class FavoriteInstructionRepository
    {
        private const string FavoritesResourceName = "SELDALOR.Micro800.InstructionLibrary.Favorites.xml";

        private static Favorites favorites;

        private static Favorites DefaultFavorites
        {
            get { return favorites ?? (favorites = Load()); }
        }

        /// <summary>
        /// Whether the instruction is a default favourite of the language, both matched by name.
        /// </summary>
        public static bool IsFavoriteInstruction(string languageKind, string instructionName)
        {
            var languages = DefaultFavorites.Items;
            if (languages == null)
            {
                return false;
            }

            return languages.Where(language => string.Equals(language.Name, languageKind, StringComparison.Ordinal) && language.Instruction != null)
                            .Any(language => language.Instruction.Any(instruction => string.Equals(instruction.Name, instructionName, StringComparison.Ordinal)));
        }

        private static Favorites Load()
        {
            using (Stream stream = typeof(FavoriteInstructionRepository).Assembly.GetManifestResourceStream(FavoritesResourceName))
            {
                if (stream == null)
                {
                    return new Favorites();
                }

                return (Favorites)new XmlSerializer(typeof(Favorites)).Deserialize(stream);
            }
        }
    }
}
