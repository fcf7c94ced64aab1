using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.MLConverter.CAMCCW;
using ZalveLia.MLConverter.Globalization;

using Microsoft.Build.Framework;

using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.MLConverter.MicroLogix1000Parser;
namespace ZalveLia.MLConverter.Mapping
{
    /// <summary>
    /// Works out a target data type for operands and checks it against the mapping rules and
    /// instruction arguments.
    /// </summary>
    public static class DataTypeMatch
    {
        public static bool IsDataTypeMatchByRs500OrCcw(string dataTypeFromRule, IDictionary<VariableNamePart, string> variablePart)
        {
            if (variablePart == null || dataTypeFromRule == null)
            {
                return false;
            }
            
            // The rule may name the source file type directly, compared without regard to case,
            // before the target type is tried.
            if (dataTypeFromRule.Equals(variablePart[VariableNamePart.FileType], StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            var targetType = GetCcwTargetType(variablePart);

            // Rules may list several target types split by '/', such as "INT/DINT"; this
            // comparison is case-sensitive.
            return dataTypeFromRule.Split('/').Contains(targetType);
        }

        /// <summary>
        /// Remain identifier including with check rule of datatype. if there are any variable then string.empty will be returned.
        /// </summary>
        /// <param name="argumentName">
        ///     eg: ADD_2_IN2
        ///         EQU_1_IN
        ///         EQU_2_IN
        /// </param>
        /// <param name="token">
        ///     any types of operand like variable, constant. 
        ///</param>
        /// <param name="identifier">
        ///    if match datatype being string.empty
        ///</param>
        ///<returns>
        ///    if datatype match then reamin identifier.
        ///</returns>
        public static string IgnoreNotMatchedVariableForMappingRuleOfAny(string argumentName, MicroLogixTokenData token, string identifier)
        {
            try
            {
                // Only argument names ending in "_" plus a known type suffix are filtered; all
                // others, or a null token, keep the identifier.
                if (!argumentName.EndsWith(anySeperator + ElementNameMapping.dataTypeString)
                && !argumentName.EndsWith(anySeperator + ElementNameMapping.dataTypeInt)
                && !argumentName.EndsWith(anySeperator + ElementNameMapping.dataTypeDint)
                && !argumentName.EndsWith(anySeperator + ElementNameMapping.dataTypeReal) || token == null)
                {
                    return identifier;
                }

                // The last "_" segment is the required type, so for "OP_ANY_STRING" it is
                // "STRING".
                var desiredType = argumentName.Split(anySeperator).Last();
                string realType = string.Empty;
                
                if (token.VariableStd == null)
                {
                    // A constant whose token type has no mapping counts as a mismatch.
                    if (!ConstantToCcwDir.ContainsKey(token.TokType))
                    {
                        return string.Empty;
                    }

                    realType = ConstantToCcwDir[token.TokType];
                }
                else
                {
                    var splittedParts = token.VariableStd.SplittedParts;
                    if (splittedParts != null)
                    {
                        realType = GetCcwTargetType(splittedParts);
                    }
                }

                if (desiredType != realType)
                {
                    return string.Empty;
                }

                return identifier;

            }
            catch (Exception)
            {
                LogErrorMessage();
                return string.Empty;
            }
        }

        private static void LogErrorMessage()
        {
            string message = string.Format(ConversionReportResource.ErrorOfMappingVaribleToCCW);
            IMlConverterParameter param = Singleton<ParameterProvider>.Instance.Parameter;
            Report.GetReporter().LogErrorEvent(new BuildErrorEventArgs(null, null, param.SlcSourceProjectFilePath, 0, 0, 0, 0, message, null, ConversionReportResource.InvalidMappingInstruction));
        }

        /// <summary>
        /// Validate instruction in slc file
        ///     a. Check count arg list basing on instruction name. 
        ///     b. Compared each element of arg list.
        /// </summary>
        /// <param name="instructionSlc">
        ///     instruction from slc file
        /// </param>
        /// <returns></returns>
        public static bool IsParametersValidInCcw(Instruction instructionSlc)
        {
            try
            {
                if (instructionSlc == null)
                {
                    return false;
                }

                bool isValid = false;
                string insName = instructionSlc.TokOptCode.TokValue;
                if (ComparatorsArithmetixOperations.ContainsKey(insName))
                {
                    if (instructionSlc.ArgList == null)
                    {
                        return false;
                    }

                    // The table value N means N+1 arguments are read (indexes 0..N), so a count of
                    // exactly N still reaches the loop and throws, which is caught below.
                    if (instructionSlc.ArgList.Count < ComparatorsArithmetixOperations[insName])
                    {
                        return false;
                    }

                    isValid = true;
                    string firstTypeOfVariable = GetCcwTargetType(instructionSlc.ArgList[0]);
                    // Every argument must share the first argument's type, compared without regard
                    // to case; for example ADD with N and F operands fails.
                    for (int i = 1; i <= ComparatorsArithmetixOperations[insName]; i++)
                    {
                        string otherTypeOfVariable = GetCcwTargetType(instructionSlc.ArgList[i]);
                        if (!firstTypeOfVariable.Equals(otherTypeOfVariable, StringComparison.OrdinalIgnoreCase))
                        {
                            return false;
                        }
                    }
                }

                // Instructions missing from the table always yield false.
                return isValid;
            }
            catch (Exception)
            {
                LogErrorMessage();
                return false;
            }
        }
        /// <summary>
        /// Get the datatype of a variable
        /// </summary>
        /// <param name="variablePart">
        ///     an arg which need to find its datatype from dictionary
        /// </param>
        /// <returns>
        ///     a string which is corresponding datatype in its arg.
        /// </returns>
        private static string GetCcwTargetType(IDictionary<VariableNamePart, string> variablePart)
        {
            string mlBase = variablePart[VariableNamePart.None];

            // Names with these prefixes are always treated as INT.
            if (mlBase.StartsWith("UnsFunc_") || mlBase.StartsWith("IndAddr_"))
            {
                return ElementNameMapping.dataTypeInt;
            }
            
            if (MicroLogixConverterRegularExpressions.VariableStringDataReg.IsMatch(mlBase) || MicroLogixConverterRegularExpressions.VariableStringLenReg.IsMatch(mlBase))
            {
                return ElementNameMapping.dataTypeInt;
            }

            var fileType = variablePart[VariableNamePart.FileType];

            // input / output actually DO NOT have any sub element. But for covering all cases in reality. There is not program using input as struct.
            if (fileType.Equals("I", StringComparison.OrdinalIgnoreCase) || fileType.Equals("O", StringComparison.OrdinalIgnoreCase))
            {
                return ElementNameMapping.dataTypeInt;
            }

            if (NonStructDataTypes.ContainsKey(fileType))
            {
                return NonStructDataTypes[fileType];
            }

            if (StructDataTypes.ContainsKey(fileType))
            {
                return GetStructureElementType(variablePart, fileType);
            }  

            // Unknown file types give empty, which matches no rule type.
            return string.Empty;
        }
        /// <summary>
        /// Identify the datatype of an arg.
        /// </summary>
        /// <param name="arg">
        ///     an arg which is result from tokenize from instruction arg list.
        /// </param>
        /// <returns>
        ///     a string corresponding type of arg.
        /// </returns>
        private static string GetCcwTargetType(MicroLogixTokenData arg)
        {
            if (arg != null)
            {
                if (arg.VariableStd != null)
                {
                    if (arg.VariableStd.SplittedParts != null)
                    {
                        return GetCcwTargetType(arg.VariableStd.SplittedParts);
                    }
                }
                else if (ConstantToCcwDir.ContainsKey(arg.TokType))
                {
                    return ConstantToCcwDir[arg.TokType];
                }
            }

            return string.Empty;
        }
        /// <summary>
        /// Get the definition of a struct from Lib file and find its elements datatype. 
        /// </summary>
        /// <param name="variablePart">
        ///     part of variable
        /// </param>
        /// <param name="fileType">
        ///     the first part of an argument. eg: there is an arg called RTC_NORM[0].YEAR, fileType is RTC_NORM
        /// </param>
        /// <returns>
        ///     the datatype of structure element.
        /// </returns>
        private static string GetStructureElementType(IDictionary<VariableNamePart, string> variablePart, string fileType)
        {
            string structElement = variablePart[VariableNamePart.StructMember];

            // Any element with an index in brackets is taken to be INT.
            if (structElement.Contains("[") && structElement.Contains("]"))
            {
                return ElementNameMapping.dataTypeInt;
            }

            // Looks up the structure's definition by its library name and returns the type of the
            // matching member, compared without regard to case.
            var definition = StructureDataProvider.GetStructureDefinition(StructDataTypes[fileType]);
            var structData = definition.Struct.FirstOrDefault();

            if (structData == null || structData.Variable == null)
            {
                return string.Empty;
            }

            var initValues = definition.Struct.FirstOrDefault();
            if (initValues != null)
            {
                var datatype = initValues.Variable.FirstOrDefault(x => x.Name.Equals(structElement, StringComparison.OrdinalIgnoreCase));

                if (datatype != null)
                {
                    return datatype.DataType;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// dune '_' for seperating desired datatype for using in mapping file, must be called anySeperator
        /// eg: <Name>OP_ANY_STRING_Input</Name>
        /// the last part <Input> is a desired datatype which is defined in mapping file.
        /// </summary>
        private static readonly char anySeperator = '_';
        /// <summary>
        /// Maps file types without members to a target type.
        /// </summary>
        private static readonly Dictionary<string, string> NonStructDataTypes = new Dictionary<string, string>
        {
            {"S", ElementNameMapping.dataTypeInt},
            {"B", ElementNameMapping.dataTypeInt},
            {"N", ElementNameMapping.dataTypeInt},
            {"F", ElementNameMapping.dataTypeReal},
            {"ST", ElementNameMapping.dataTypeString},
            {"L", ElementNameMapping.dataTypeDint},
            {"A", ElementNameMapping.dataTypeInt},
        };

        /// <summary>
        /// Maps file types to structure names in the library, used to look up member types.
        /// </summary>
        private static readonly Dictionary<string, string> StructDataTypes = new Dictionary<string, string>
        {
            {"R", "Control"},
            {"C", "Counter"},
            {"T", "Timer"},
            {"MG", "Mg"},
            {"PLS", "Pls"},
            {"PD", "Pid"},
            { "RI", "Ri" },
            { "RIX", "Rix"},
        };

        // arthemetic operations with number of arguments
        private static readonly Dictionary<string, int> ComparatorsArithmetixOperations = new Dictionary<string, int>
        {
            {"ADD", 2},
            {"SUB", 2},
            {"DIV", 2},
            {"MUL", 2},
            {"EQU", 1},
            {"GEQ", 1},
            {"GRT", 1},
            {"LEQ", 1},
            {"LES", 1},
            {"NEG", 1},
            {"NEQ", 1},
            {"MOV", 1},
        };

        /// <summary>
        /// Maps constant token types to target types; unlisted token types have no type.
        /// </summary>
        private static readonly Dictionary<MicroLogixTokenType, string> ConstantToCcwDir = new Dictionary<MicroLogixTokenType, string>
        {
            { MicroLogixTokenType.String, ElementNameMapping.dataTypeString },
            { MicroLogixTokenType.Real, ElementNameMapping.dataTypeReal },
            { MicroLogixTokenType.Int16, ElementNameMapping.dataTypeInt },
            { MicroLogixTokenType.Int32, ElementNameMapping.dataTypeDint },
        };
    }
}
