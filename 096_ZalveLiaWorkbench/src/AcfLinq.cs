/*
 * Extension helpers over the Acf model: they build a variable's reference path by walking up its
 * parents, take a list's last item by index, and test a program unit's type either directly or
 * through the instance type it offers as a service.
 */
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;

namespace ZalveLia.Workbench
{
    public static class AcfLinq
    {
        public static string GetReferenceName(this IAcfVariable variable)
        {
            // The path is built recursively, one parent at a time. A member x of structure s gives
            // "s.x". Under an I2W parent the name is appended with no dot. If the parent matches
            // none of the cases, or there is no variable parent, the walk stops with the
            // variable's own name.
            var parent = variable.Parent as IAcfVariable;
            if (parent != null)
            {
                var parentDT = parent.DataType;
                if (parentDT.StandardDataType == AcfStandardDataType.Structure ||
                    parentDT.StandardDataType == AcfStandardDataType.BigStructure)
                {
                    return parent.GetReferenceName() + "." + variable.Name;
                }
                else if (parentDT.StandardDataType == AcfStandardDataType.I2W)
                {
                    return parent.GetReferenceName() + variable.Name;
                }
                else if (AcfAnyBitAccessUtility.IsBitField(variable))
                {
                    return parent.GetReferenceName() + "." + variable.Name;
                }
            }

            return variable.Name;
        }

        public static TSource QuickLastOrDefault<TSource>(this IList<TSource> list)
        {
            // The last item is read by index, so nothing is enumerated; an empty list yields
            // default(TSource), which is null for reference types.
            if (list.Count > 0)
                return list[list.Count - 1];
            else
                return default(TSource);
        }

        /// <summary>
        /// True when the unit, or the instance type that it offers as a service, is a T.
        /// </summary>
        public static bool DataTypeIs<T>(this IAcfPou pou) where T : class
        {
            return pou is T || pou.GetService(typeof(IAcfPouInstanceType)) is T;
        }
    }
}
