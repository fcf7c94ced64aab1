/*
 * Defines two ingredient data kinds numbered from 1, so the default value 0 names no member.
 */
using System;

namespace JALROTIX.PVcRecipePackage.VM
{
    public enum IngredientDT
    {
        String = 1,
        Numeric = 2,
    }
}
