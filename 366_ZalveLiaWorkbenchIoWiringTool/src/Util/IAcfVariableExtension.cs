using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.Workbench.IoWiringTool.Util
{
    public static class IAcfVariableExtension
    {
        /// <summary>
        /// Gets the variable expression parsed from the variable name.
        /// </summary>
        /// <param name="variable">The variable whose expression will be returned.</param>
        /// <returns>The parsed expression, or null if the variable is null.</returns>
        public static IAcfElement GetVariableExpression(this IAcfVariable variable)
        {
            // A null variable yields null rather than throwing, so callers may pass unwired
            // channels.
            if (variable == null)
            {
                return null;
            }
            // The variable must also implement IAcfServiceProviderElement; otherwise this cast
            // throws InvalidCastException.
            var serviceProvider = (IAcfServiceProviderElement)variable;
            IAcfSymbolicElementTable symbols = serviceProvider.CreateSymbolicElementTable();
            var parser = (IAcfExpressionParser)serviceProvider.GetService(typeof(IAcfExpressionParser));
            IAcfElement expression = parser.ParseExpression(symbols, variable.Name);
            return expression;
        }
    }
}
