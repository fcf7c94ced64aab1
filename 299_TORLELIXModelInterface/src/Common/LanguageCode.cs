/*
 * Three-letter lowercase language codes, held as static readonly strings so callers read them at
 * runtime instead of having copies inlined the way const values are.
 */
namespace TORLELIX.ModelInterface.Common
{
    public static class LanguageCode
    {
        public static readonly string Eng = "eng";

        public static readonly string Fra = "fra";

        public static readonly string Spa = "spa";

        public static readonly string Ita = "ita";

        public static readonly string Deu = "deu";

        public static readonly string Jpn = "jpn";

        public static readonly string Por = "por";

        public static readonly string Zho = "zho";

        public static readonly string Rus = "rus";
    }
}
