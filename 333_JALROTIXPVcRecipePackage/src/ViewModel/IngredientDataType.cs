/*
 * Mirrors IngredientDT's members and values, so casting between the two enums keeps each member's
 * name.
 */
using JALROTIX.PVcRecipePackage.VM;

namespace JALROTIX.PVcRecipePackage.ViewModel
{
    public enum IngredientDataType
    {
        String = 1,
        Numeric = 2,    
    }
}
