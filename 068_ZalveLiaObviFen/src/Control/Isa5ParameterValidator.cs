/*
 * Reuses variable validation unchanged for parameters and adds no checks.
 */
namespace ZalveLia.ObviFen.Control
{
    public class Isa5ParameterValidator : Isa5VariableValidator
    {
    }
}
