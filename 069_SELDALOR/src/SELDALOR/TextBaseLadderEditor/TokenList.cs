using ActiproSoftware.Text.Lexing;
using System.Collections.Generic;

namespace SELDALOR.TextBaseLadderEditor
{
    // Objectif pour la liste est de pourvoir recuperer la position dans la liste, d'un token donner via ça position au carractère
    public static class TokenList
    {
        /// <summary>
        /// Shared by every caller with no locking; it is filled elsewhere and holds one list for
        /// the whole process.
        /// </summary>
        public static List<IToken> Tokens { get; private set; }

        #region Methods

        static TokenList()
        {
            Tokens = new List<IToken>();
        }

        /// <summary>
        /// Returns the index of the token that starts exactly at offset; an offset inside a token,
        /// or no match, gives -1.
        /// </summary>
        public static int GetIndex(int offset)
        {
            for (int i = 0; i < Tokens.Count; i++)
            {
                if (Tokens[i].StartOffset == offset)
                    return i;
            }
            return -1;
        }

        #endregion
    }
}
