/*
 * Holds the recipe command's identifier as a single unsigned constant, 0x0101.
 */
namespace JALROTIX.PVcRecipePackage
{
    static class PkgCmdIDList
    {
        public const uint cmdidRecipe = 0x0101;
    };
}
