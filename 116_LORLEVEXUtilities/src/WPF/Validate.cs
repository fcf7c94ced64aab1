/*
 * AddValidation takes this as isValid: it returns a bool and hands an error object back through
 * the out parameter.
 */
namespace LORLEVEX.Utilities.WPF
{
    public delegate bool Validate<T>(T value, out object error);
}
