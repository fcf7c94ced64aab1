/*
 * Supplies the variable kinds offered for a variable in different contexts, and the display text
 * for each kind. The kind lists are lazy iterators of boxed AcfVariableKind values, so no check
 * runs until a caller enumerates them.
 */
using System.Collections;
using System.Collections.Generic;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary.Utilities
{
    public static class VariableKindProvider
    {
        /// <summary>
        /// Var and VarInput are always offered. VarOutput is left out for functions, and event
        /// kinds are added only for function blocks and programs. Example: a Function gives Var,
        /// VarInput, while a FunctionBlock gives Var, VarOutput, VarInput, EventInput, EventOutput.
        /// </summary>
        public static IEnumerable GetAcfVariableKindValuesForPou(IAcfPou pou)
        {
            yield return AcfVariableKind.Var;

            // pou is first read after Var has been yielded, so a null pou fails only once
            // enumeration moves past the first item.
            if (pou.Kind != AcfPouKind.Function)
                yield return AcfVariableKind.VarOutput;

            yield return AcfVariableKind.VarInput;

            if (pou.Kind == AcfPouKind.FunctionBlock || pou.Kind == AcfPouKind.Program)
            {
                yield return AcfVariableKind.EventInput;
                yield return AcfVariableKind.EventOutput;
            }
        }

        /// <summary>
        /// Gives the same three kinds as the global list, but with VarOutput before VarInput.
        /// </summary>
        public static IEnumerable GetAcfVariableKindValuesForPou()
        {
            yield return AcfVariableKind.Var;
            yield return AcfVariableKind.VarOutput;
            yield return AcfVariableKind.VarInput;
        }

        public static IEnumerable GetAcfVariableKindValuesForGlobal()
        {
            yield return AcfVariableKind.Var;
            yield return AcfVariableKind.VarInput;
            yield return AcfVariableKind.VarOutput;
        }

        public static IEnumerable GetAcfVariableKindValuesForGlobal(IAcfVariable variable)
        {
            yield return AcfVariableKind.Var;
            yield return AcfVariableKind.VarInput;
            yield return AcfVariableKind.VarOutput;

            // VarGlobal is added only when the given variable already has that kind, so its
            // current value stays selectable. A null variable gets just the three base kinds.
            if (variable != null && 
                variable.Kind == AcfVariableKind.VarGlobal)
            {
                yield return AcfVariableKind.VarGlobal;
            }
        }

        public static IEnumerable GetAcfVariableKindValuesForVarDirectlyRepresented()
        {
            yield return AcfVariableKind.VarDirectlyRepresented;
        }

        /// <summary>
        /// Pairs each of the fourteen kinds with its text from Viewpoints_Dictionary, ordered
        /// alphabetically by kind name.
        /// </summary>
        public static IEnumerable<KeyValuePair<object, string>> GetStringValues()
        {
            yield return new KeyValuePair<object, string>(AcfVariableKind.EventInput, Viewpoints_Dictionary.EventInput);
            yield return new KeyValuePair<object, string>(AcfVariableKind.EventOutput, Viewpoints_Dictionary.EventOutput);
            yield return new KeyValuePair<object, string>(AcfVariableKind.Plug, Viewpoints_Dictionary.Plug);
            yield return new KeyValuePair<object, string>(AcfVariableKind.Socket, Viewpoints_Dictionary.Socket);
            yield return new KeyValuePair<object, string>(AcfVariableKind.Var, Viewpoints_Dictionary.Var);
            yield return new KeyValuePair<object, string>(AcfVariableKind.VarAccessPath, Viewpoints_Dictionary.VarAccessPath);
            yield return new KeyValuePair<object, string>(AcfVariableKind.VarConfig, Viewpoints_Dictionary.VarConfig);
            yield return new KeyValuePair<object, string>(AcfVariableKind.VarDirectlyRepresented, Viewpoints_Dictionary.VarDirectlyRepresented);
            yield return new KeyValuePair<object, string>(AcfVariableKind.VarExternal, Viewpoints_Dictionary.VarExternal);
            yield return new KeyValuePair<object, string>(AcfVariableKind.VarGlobal, Viewpoints_Dictionary.VarGlobal);
            yield return new KeyValuePair<object, string>(AcfVariableKind.VarInOut, Viewpoints_Dictionary.VarInOut);
            yield return new KeyValuePair<object, string>(AcfVariableKind.VarInput, Viewpoints_Dictionary.VarInput);
            yield return new KeyValuePair<object, string>(AcfVariableKind.VarOutput, Viewpoints_Dictionary.VarOutput);
            yield return new KeyValuePair<object, string>(AcfVariableKind.VarTemp, Viewpoints_Dictionary.VarTemp);
        }
    }
}
