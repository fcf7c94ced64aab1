/*
 * Supplies the map from statement elements to text generators: containers, arguments, variable
 * accesses, Pou calls and general expressions.
 */
using System.Collections.Generic;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.ObviFen.Control.Imperative;

namespace ZalveLia.ObviFen.Core.Diagnostics.Statement
{
    public class Isa5StatementLanguageContainerTextGeneratorFactory : Isa5TextGeneratorFactory
    {
        /// <summary>
        /// Pairs are tried in order and the first assignable key wins. Because the broad
        /// IAcfExpression key comes last, it catches only elements that match none of the earlier
        /// keys.
        /// </summary>
        protected override IEnumerable<KeyValuePair<System.Type, System.Type>> GetGenerators()
        {
            yield return new KeyValuePair<System.Type, System.Type>(typeof(Isa5StatementLanguageContainer), typeof(Isa5StatementLanguageContainerTextGenerator));
            yield return new KeyValuePair<System.Type, System.Type>(typeof(Isa5Argument), typeof(Isa5ArgumentTextGenerator));
            yield return new KeyValuePair<System.Type, System.Type>(typeof(IAcfVariableAccess), typeof(Isa5VariableAccessTextGenerator));
            yield return new KeyValuePair<System.Type, System.Type>(typeof(Isa5PouCall), typeof(Isa5PouCallTextGenerator));
            yield return new KeyValuePair<System.Type, System.Type>(typeof(IAcfExpression), typeof(Isa5ExpressionTextGenerator));
        }
    }
}
