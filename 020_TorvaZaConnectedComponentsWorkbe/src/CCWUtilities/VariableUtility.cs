/*
 * Static helpers that find, describe, create, delete and mark variables in a project resource,
 * mostly working from a name string. Names take the forms Name, Name.Field, Name[i] and Name@Pou;
 * an '@' suffix sends the search into that POU's own variables, and no suffix searches the
 * resource's globals. Most query methods first resolve the name through GetAnyAcfVariable, then
 * report through out parameters and return a ZalveLia_RESULT, using ERROR for a null resource or
 * an unknown name. The SelectVariableFromDictionary overloads open a selection dialog from the
 * solution's service provider and turn the chosen access into a display name and type data. The
 * marking methods pass each variable to a marking service that is fetched anew on every call, and
 * all logging goes through one lazily created static logger.
 */
using Ionic.Zip;
using ZalveLia;
using ZalveLia.Acf;
using ZalveLia.Acf.Aam;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.JALRITO.RMD.Vsx;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Workbench.Aam.Dictionary;
using SELDALOR.Core.Globalization;
using SELDALOR.Framework;
using SELDALOR.Framework.Types;
using SELDALOR.Logger;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Linq;
using System.Reflection;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    public static class VariableUtility
    {
        /// <summary>
        /// Logging utility
        /// </summary>
        #region Logging utility
        private static CCWLogger _logger;
        /// <summary>
        /// Created on first access and cached in _logger, so later calls reuse the same instance.
        /// MethodBase.GetCurrentMethod() here is this getter, whose DeclaringType is
        /// VariableUtility, so log entries are tagged with this class.
        /// </summary>
        static CCWLogger Logger
        {
            get
            {
                if (_logger == null)
                    _logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                return _logger;
            }
        }
        #endregion Logging utility

        /// <summary>
        /// Gets all global variables defined in the ZalveLia resource.
        /// </summary>
        /// <param name="resource">The resource.</param>
        /// <returns>Returns all global variables in the resource.</returns>
        public static IEnumerable<IAcfVariable> GetGlobalVariables(IAcfResource resource)
        {
            // A null resource gives null rather than an empty sequence, so callers must test the
            // result before enumerating it.
            if (null == resource)
                return null;

            // Reads the resource's collections through GetCollectionsItems, whereas the
            // parameterless overload reads the Variables property of an IIsa5Resource; the two can
            // be fed from different sources.
            return resource.GetCollectionsItems<IAcfVariable>();
        }

        /// <summary>
        /// Gets all global variables defined in the ZalveLia resource.
        /// </summary>
        /// <returns>Returns all global variables in the resource of the currently selected project.</returns>
        public static IEnumerable<IAcfVariable> GetGlobalVariables()
        {
            // The resource comes from whichever project is selected at the moment of the call, so
            // the result follows the current UI selection.
            IAcfResource resource = AcfUtil.GetResource(AcfUtil.GetCurrentSelectedProject());
            if (null == resource)
                return null;

            // A resource that is not an ZalveLia 5 resource gives null rather than an empty list.
            ZalveLia.ObviFen.Control.Iec61131.IIsa5Resource acfResource = resource as ZalveLia.ObviFen.Control.Iec61131.IIsa5Resource;
            if (null == acfResource)
                return null;

            return acfResource.Variables;
        }

        /// <summary>
        /// Gets all channel variables that satisfy the predicate f.
        /// </summary>
        /// <param name="resource">Resource.</param>
        /// <param name="f">An additional filter that can be used to select variables of interest.</param>
        /// <returns></returns>
        public static IEnumerable<IAcfVariable> GetAllChannelVariables(ZalveLia.ObviFen.Control.Iec61131.IIsa5Resource resource, Func<IAcfVariable, bool> f)
        {
            // Only variables with a non-null Channel reach f, because && stops before f for the
            // rest. f must not be null. Where is deferred, so f runs while the caller enumerates,
            // and changes made to resource.Variables before then are seen.
            return resource == null ? null : resource.Variables.Where(v => v.Channel != null && f(v));
        }

        /// <summary>
        /// Gets the root IAcfVariable.
        /// </summary>
        /// <param name="variable">Variable for which the valid ACF root variable is needed.</param>
        /// <returns></returns>
        public static IAcfVariable GetRootIAcfVariable(IAcfVariable variable)
        {
            // DATALINK IS THE ROOT OF 
            // DATALINK.IPADDRESS_1 : UINT
            // AND ITS PARENT 
            // DATALINK0 : Usr_DataLink 
            while (variable.Parent is IAcfVariable)
            {
                // Climbs one Parent at a time while the parent is still a variable and stops at
                // the first parent that is not, such as a POU or the resource. For a member whose
                // parent variable sits directly in the resource, one step returns that parent. The
                // argument must not be null, since its Parent is read at once.
                variable = variable.Parent as IAcfVariable;
            }
            return variable;
        }

        /// <summary>
        /// Gets the existing root IAcfVariable.
        /// </summary>
        /// <param name="resource">Resource context</param>
        /// <param name="variable">Variable for which the valid IAcfVariable is needed.</param>
        /// <param name="parent">Variable parent</param>
        /// <returns>IAcfVariable</returns>
        public static IAcfVariable GetRootIAcfVariable(IAcfResource resource, string variable, string parent)
        {
            // Both a null resource and a null or empty name log an error and give null, so the
            // name can be parsed safely below.
            if (null == resource || string.IsNullOrEmpty(variable))
            {
                Logger.Error("Failed to get IAcfVariable! Either resource is null or variable is null/empty");
                return null;
            }
            // From Workbench we will receive the variable name with Variable@Parent structure
            if (variable.Contains('@'))
            {
                // The text after the first '@' is used as the parent only when the caller gave
                // none; an explicit parent wins over the suffix. For "Speed@Main" with parent
                // null, parent becomes "Main" and variable becomes "Speed".
                if (string.IsNullOrEmpty(parent))
                    parent = variable.Substring(variable.IndexOf('@') + 1);
                // Remove cuts from the first '@' onward, leaving only the variable part, which may
                // still carry '.' or '[' parts.
                variable = variable.Remove(variable.IndexOf('@'));
            }
            else if (string.IsNullOrWhiteSpace(parent))
            {
                // With no '@' and no usable parent, the resource's own name is used, so the search
                // below is global. With an '@' in the name, a whitespace-only parent is kept,
                // because the test above uses IsNullOrEmpty.
                parent = resource.Name;
            }

            // The parent is compared with the resource name ignoring case. "Speed@RES1" against a
            // resource named "Res1" is therefore searched among globals, and any other parent is
            // looked up as a POU name.
            if (!string.Equals(parent, resource.Name, StringComparison.OrdinalIgnoreCase))
            {
                return GetRootLocalAcfVariable(resource, variable, parent);
            }
            else
            {
                return GetRootGlobalAcfVariable(resource, variable);
            }
        }

        /// <summary>
        /// Gets the root IAcfVariable.
        /// </summary>
        /// <param name="resource">Resource context</param>
        /// <param name="variable">Variable for which the valid IAcfVariable is needed.</param>
        /// <param name="parent">Variable parent</param>
        /// <returns>IAcfVariable</returns>
        public static IAcfVariable GetIAcfVariable(IAcfResource resource, string variable, string parent)
        {
            // Parses and dispatches exactly like GetRootIAcfVariable(resource, variable, parent),
            // so a dotted or indexed name also returns the root variable here, not the member;
            // only the logged message differs.
            if (null == resource || string.IsNullOrEmpty(variable))
            {
                Logger.Error("Failed to get IAcfVariable!");
                return null;
            }
            // From Workbench we will receive the variable name with Variable@Parent structure
            if (variable.Contains('@'))
            {
                if (string.IsNullOrEmpty(parent))
                    parent = variable.Substring(variable.IndexOf('@') + 1);
                variable = variable.Remove(variable.IndexOf('@'));
            }
            else if (string.IsNullOrWhiteSpace(parent))
            {
                parent = resource.Name;
            }

            if (!string.Equals(parent, resource.Name, StringComparison.OrdinalIgnoreCase))
            {
                return GetRootLocalAcfVariable(resource, variable, parent);
            }
            else
            {
                return GetRootGlobalAcfVariable(resource, variable);
            }
        }

        /// <summary>
        /// Gets the root global ACF variable.
        /// </summary>
        /// <param name="acfResource">Resource context.</param>
        /// <param name="variable">Variable name.</param>
        /// <returns>Returns root global Variable.</returns>
        private static IAcfVariable GetRootGlobalAcfVariable(IAcfResource acfResource, string variable)
        {
            // Searches the resource's collections by root name; any sub-element part is stripped
            // in GetVariable.
            return GetVariable(acfResource.GetCollectionsItems<IAcfVariable>(), variable);
        }

        /// <summary>
        /// Gets the local ACF variable.
        /// </summary>
        /// <param name="acfResource">The resource.</param>
        /// <param name="variable">The variable.</param>
        /// <param name="parentName">Name of the parent.</param>
        /// <returns>ACF variable</returns>
        private static IAcfVariable GetRootLocalAcfVariable(IAcfResource acfResource, string variable, string parentName)
        {
            // The POU is the first one whose name matches ignoring case; no match gives null
            // rather than a fallback to globals.
            IAcfPou pou = acfResource.GetCollectionsItems<IAcfPou>().FirstOrDefault(g => string.Equals(g.Name, parentName, StringComparison.OrdinalIgnoreCase));
            if (null == pou)
                return null;

            //Get the list of variable collection of the POU.
            IEnumerable<IAcfVariable> varEnum = pou.GetCollectionsItems<IAcfVariable>();
            // A POU without a variable collection gives null here, before GetVariable is reached.
            if (null == varEnum)
                return null;

            return GetVariable(varEnum, variable);
        }

        /// <summary>
        /// Gets the variable.
        /// </summary>
        /// <param name="varEnum">The variable collection.</param>
        /// <param name="variable">The variable.</param>
        /// <returns></returns>
        private static IAcfVariable GetVariable(IEnumerable<IAcfVariable> varEnum, string variable)
        {
            if (null == varEnum)
                return null;
            // A name with an index or member part is cut to its root, so "Motor.Speed" and
            // "Arr[2]" search for "Motor" and "Arr". The variable returned is always the top-level
            // one, never the member itself.
            var variableName = IsSubElement(variable) ? GetRootVariableName(variable) : variable;
            // The first variable whose name matches ignoring case wins, and no match gives null.
            return varEnum.FirstOrDefault(g => string.Equals(g.Name, variableName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Splits at the first '@' like the methods above, but takes no parent argument and never
        /// compares the suffix with the resource name, so "X@ResName" is searched as a POU named
        /// ResName. A trailing '@' leaves pouName empty and falls back to globals. Neither argument
        /// is checked: a null name throws at Contains.
        /// </summary>
        public static IAcfVariable GetAnyAcfVariable(IAcfResource acfResource, string variableName)
        {
            // From Workbench we will receive the variable name in this structure Variable@Parent
            string pouName = null;
            if (variableName.Contains('@'))
            {
                pouName = variableName.Substring(variableName.IndexOf('@') + 1);
                variableName = variableName.Remove(variableName.IndexOf('@'));
            }

            // An empty pouName covers both a name without '@' and a name ending in '@'; either one
            // is resolved among the resource's globals.
            if (string.IsNullOrEmpty(pouName))
                return GetGlobalAcfVariable(acfResource, variableName);
            else
                return GetLocalAcfVariable(acfResource, variableName, pouName);
        }

        /// <summary>
        /// Gets the member level ACF variable by parsing the variable name as an expression.
        /// </summary>
        /// <param name="acfResource">The ACF resource.</param>
        /// <param name="variableName">The name of the variable, optionally followed by @Pou.</param>
        /// <returns>The ACF variable, or null if it is not found.</returns>
        public static IAcfVariable GetMemberLevelAcfVariable(IAcfResource acfResource, string variableName)
        {
            // The resource is the default scope for parsing; an '@' suffix swaps in the matching
            // POU so that local names can resolve.
            IAcfSymbolicElement symbolicElement = acfResource;
            // From Workbench we will receive the variable name in this structure Variable@Parent
            if (variableName.Contains('@'))
            {
                string pouName = variableName.Substring(variableName.IndexOf('@') + 1);
                variableName = variableName.Remove(variableName.IndexOf('@'));
                // The POU is matched by name ignoring case; an unknown POU gives null before any
                // parsing.
                symbolicElement = acfResource.GetCollectionsItems<IAcfPou>().FirstOrDefault(g => string.Equals(g.Name, pouName, StringComparison.OrdinalIgnoreCase));
                if (null == symbolicElement)
                    return null;
            }

            // The symbol table built from the chosen scope is what the expression parser uses to
            // resolve the identifiers in variableName.
            var symbolicTable = symbolicElement.CreateSymbolicElementTable();
            // The resource is cast directly to IServiceProvider, so a resource that does not
            // implement it throws InvalidCastException. A provider that has no parser gives null
            // at the end.
            var expressionParser = (IAcfExpressionParser)((IServiceProvider)acfResource).GetService(typeof(IAcfExpressionParser));
            if (null != expressionParser)
            {
                // The whole name, member parts included, is parsed as an expression. Only a result
                // that is an IAcfVariableAccess is used; any other expression kind, or a failed
                // parse, gives null.
                var expression = expressionParser.ParseExpression(symbolicTable, variableName) as IAcfVariableAccess;
                if (null != expression)
                {
                    var var = expression.Variable;
                    // The parsed variable is returned only when
                    // GetParentOfType<IAcfVariableCollectionProvider> on it yields the very scope
                    // object used for parsing, compared by reference; otherwise null is returned.
                    if (symbolicElement == var.GetParentOfType<IAcfVariableCollectionProvider>())
                        return var;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the global ACF variable.
        /// </summary>
        /// <param name="acfResource">The resource.</param>
        /// <param name="variable">The variable.</param>
        /// <returns>ACF variable</returns>
        static IAcfVariable GetGlobalAcfVariable(IAcfResource acfResource, string variable)
        {
            // Resolves a global name that may carry index or member parts, but returns the
            // top-level variable once its field layout matches the full name; varName holds the
            // root part.
            IAcfVariable varg = null;
            string varName = null;
            bool isMultiDimensional = false;
            bool isStructure = false;

            // The index form needs both brackets somewhere in the name, and the root is the text
            // before the first '['.
            if (variable.Contains('[') && variable.Contains(']'))
            {
                varName = variable.Substring(0, variable.IndexOf('['));
                isMultiDimensional = true;
            }
            // The member form is tested after the index form. When a name holds both markers, this
            // assignment decides varName.
            if (variable.Contains('.'))
            {
                varName = variable.Substring(0, variable.IndexOf('.'));
                isStructure = true;
            }

            IEnumerable<IAcfVariable> varEnum = acfResource.GetCollectionsItems<IAcfVariable>();
            // A resource without any variables gives null before any name matching is done.
            if (!varEnum.Any())
                return null;

            if (!isMultiDimensional && !isStructure)
            {
                // A plain name is matched whole, ignoring case.
                varg = varEnum.FirstOrDefault(g => string.Equals(g.Name, variable, StringComparison.OrdinalIgnoreCase));
            }
            else
            {
                // A compound name needs its root to exist first; without it there are no fields to
                // compare against, and null is returned.
                IAcfVariable searchVar = varEnum.FirstOrDefault(g => string.Equals(g.Name, varName, StringComparison.OrdinalIgnoreCase));
                if (null == searchVar)
                    return null;
                // Each field name of the root's data type is joined to the root to form a
                // candidate name. The data type must expose fields, because the as-cast result is
                // read without a check. If a field were named "[0]", root "Arr" would give the
                // candidate "Arr[0]".
                foreach (IAcfField field in (searchVar.DataType as IAcfFieldCollectionProvider).Fields)
                {
                    string dummyVar = varName + field.Name;
                    // For member names the candidate gets a dot, and each field one level further
                    // down is also tried: root "Motor", field "Cfg" and subfield "Max" give
                    // "Motor.Cfg.Max". This deeper test is case-sensitive, unlike the one-level
                    // test below and the POU-local version.
                    if (isStructure)
                    {
                        dummyVar = varName + "." + field.Name;
                        var structureDataType = field.DataType as IAcfFieldCollectionProvider;
                        if (null != structureDataType && null != structureDataType.Fields)
                        {
                            foreach (ZalveLia.Acf.Control.IAcfField structureField in structureDataType.Fields)
                            {
                                if (string.Equals(dummyVar + "." + structureField.Name, variable, StringComparison.Ordinal))
                                    return searchVar;
                            }
                        }
                    }
                    // A one-level candidate matches ignoring case. A name more than two levels
                    // below the root never matches here and ends in null.
                    if (string.Equals(dummyVar, variable, StringComparison.OrdinalIgnoreCase))
                        return searchVar;
                }
            }
            // varg is only set on the plain-name path, so an unmatched compound name returns null.
            return varg;
        }

        /// <summary>
        /// Gets the local ACF variable.
        /// </summary>
        /// <param name="acfResource">The resource.</param>
        /// <param name="variable">The variable.</param>
        /// <param name="parentName">Name of the parent.</param>
        /// <returns>Local ACF variable.</returns>
        static IAcfVariable GetLocalAcfVariable(IAcfResource acfResource, string variable, string parentName)
        {
            // Works like GetGlobalAcfVariable, but inside the named POU. An unknown POU gives
            // null, an empty POU simply finds nothing, and the two-level member test ignores case.
            IAcfVariable varg = null;
            string varName = null;
            bool isMultiDimensional = false;
            bool isStructure = false;

            if (variable.Contains('[') && variable.Contains(']'))
            {
                varName = variable.Substring(0, variable.IndexOf('['));
                isMultiDimensional = true;
            }
            if (variable.Contains('.'))
            {
                varName = variable.Substring(0, variable.IndexOf('.'));
                isStructure = true;
            }

           // The POU is the first one whose name matches ignoring case.
           IAcfPou acfPou = acfResource.GetCollectionsItems<IAcfPou>().FirstOrDefault(g => string.Equals(g.Name, parentName, StringComparison.OrdinalIgnoreCase));

            if (null == acfPou)
                return null;
            if (!isMultiDimensional && !isStructure)
            {
                // A plain name is matched whole against the POU's own variables, ignoring case.
                varg = acfPou.GetCollectionsItems<IAcfVariable>().FirstOrDefault(g => string.Equals(g.Name, variable, StringComparison.OrdinalIgnoreCase));
            }
            else
            {
                // A compound name first needs its root variable inside the POU.
                IAcfVariable searchVar = acfPou.GetCollectionsItems<IAcfVariable>().FirstOrDefault(g => string.Equals(g.Name, varName, StringComparison.OrdinalIgnoreCase));
				if (null == searchVar)
                	return null;
                // Candidates are built from the root's data type fields in the same way as for
                // globals, and the root's data type must expose fields.
                foreach (IAcfField field in (searchVar.DataType as IAcfFieldCollectionProvider).Fields)
                {
                    string dummyVar = varName + field.Name;
                    if (isStructure)
                    {
                        dummyVar = varName + "." + field.Name;
                        var structureDataType = field.DataType as IAcfFieldCollectionProvider;
                        if (null != structureDataType && null != structureDataType.Fields)
                        {
                            foreach (IAcfField structureField in structureDataType.Fields)
                            {
                                // The two-level candidate, such as "Motor.Cfg.Max", is compared
                                // ignoring case here.
                                if (string.Equals(dummyVar + "." + structureField.Name, variable, StringComparison.OrdinalIgnoreCase))
                                    return searchVar;
                            }
                        }
                    }
                    if (string.Equals(dummyVar, variable, StringComparison.OrdinalIgnoreCase))
                        return searchVar;
                }
            }

            // As in the global version, a compound name that matches no candidate leaves varg
            // null.
            return varg;
        }

        /// <summary>
        /// find a global variable of in a resource
        /// </summary>
        /// <param name="resource">The resource.</param>
        /// <param name="dataType">The data type.</param>
        /// <param name="name">The name.</param>
        public static IAcfVariable FindGlobalVariable(IAcfResource resource, string dataType, string name)
        {
            // A null resource, or one that is not a variable collection provider, gives null.
            // Otherwise the first variable whose data type name and own name both match, ignoring
            // case, is returned; each variable's DataType is dereferenced while searching.
            var variables = resource as IAcfVariableCollectionProvider;
            if (variables != null)
            {
                return variables.Variables.FirstOrDefault(var =>
                    string.Equals(var.DataType.Name, dataType, StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(var.Name, name, StringComparison.OrdinalIgnoreCase));
            }
            return null;
        }

        /// <summary>
        /// Deletes the variable.
        /// </summary>
        /// <param name="resource">The resource.</param>
        /// <param name="acfVar">The variable.</param>
        /// <returns>Success/Failure</returns>
        public static ZalveLia_RESULT DeleteVariable(IAcfResource resource, IAcfVariable acfVar)
        {
            // The two codes tell different cases apart: FAIL for a null argument or a resource
            // that cannot hold variables, ERROR when Remove does not take the variable out.
            if (resource == null || acfVar == null)
            {
                return ZalveLia_RESULT.FAIL;
            }
            var provider = resource as IAcfVariableCollectionProvider;
            if (provider == null)
            {
                return ZalveLia_RESULT.FAIL;
            }
            // Removal is only attempted from the resource's own collection. A POU-local variable
            // is not found there and gives ERROR.
            if (provider.Variables.Remove(acfVar))
            {
                // SUCCESS means only that the collection's Remove returned true.
                return ZalveLia_RESULT.SUCCESS;
            }
            return ZalveLia_RESULT.ERROR;
        }

        /// <summary>
        /// Creates the resource variable.
        /// </summary>
        /// <param name="library">The library.</param>
        /// <param name="resource">The resource.</param>
        /// <param name="datatypeName">Name of the datatype.</param>
        /// <param name="name">The name.</param>
        public static IAcfVariable CreateResourceVariable(ZalveLia.ObviFen.Control.Iec61131.IIsa5Library library, ZalveLia.ObviFen.Control.Iec61131.IIsa5Resource resource, string datatypeName, string name)
        {
            // The data type is found by exact, case-sensitive name in the library. An unknown name
            // leaves dt null, and the variable is still created with a null data type. The library
            // is read before the resource is checked, so a null library throws even when resource
            // is null.
            var dt = library.DataTypes.FirstOrDefault(_ => _.Name == datatypeName);
            if (resource != null)
            {
                // A direct cast, so a resource that is not a variable collection provider throws
                // InvalidCastException rather than giving null.
                var rp = (IAcfVariableCollectionProvider)resource;
                // The new variable is typed and named before it is added to the collection.
                // Nothing here checks whether the name is already in use.
                var var = rp.CreateVariable();
                var.DataType = dt;
                var.Name = name;
                rp.Variables.Add(var);
                // The returned variable is the instance now held in the resource's collection.
                return var;
            }
            return null;
        }

        /// <summary>
        /// Gets the variable name for the acf variable 
        /// </summary>
        /// <param name="resource">resource</param>
        /// <param name="variableName">variable name</param>
        /// <returns>get the str variable name for acf variable that will be shown in the UI</returns>
        public static string GenerateVariableName(ZalveLia.ObviFen.Control.Iec61131.IIsa5Resource resource, string variableName)
        {
            // An empty string is the result for a null resource, an unknown name and any caught
            // exception alike, so callers cannot tell these cases apart.
            string varName = string.Empty;
            if (resource == null)
            {
                Logger.Error("Null resource is passed to GenerateVariableName");
                return varName;
            }
            try
            {
                // The name may carry '@Pou' and member parts; it is resolved through
                // GetAnyAcfVariable.
                var acfVar = VariableUtility.GetAnyAcfVariable(resource, variableName);
                if (acfVar != null)
                {
                    // For an array variable, the name of the first entry in the array type's
                    // Fields is appended to the given name. If that first field were named "[0]",
                    // "Arr" would become "Arr[0]". An array type with no fields makes First()
                    // throw, which is caught and gives an empty string.
                    if (acfVar.DataType.StandardDataType == AcfStandardDataType.Array)
                    {
                        var structureField = (acfVar.DataType as IAcfFieldCollectionProvider).Fields.First();
                        varName = variableName + structureField.Name;
                    }
                    else
                    {
                        // For any other type, the input name is returned unchanged, including its
                        // '@' suffix.
                        varName = variableName;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return varName;
        }

        /// <summary>
        /// Get the details for the acf variable based on variable name
        /// </summary>
        /// <param name="resource">resource</param>
        /// <param name="varName">variable name</param>
        public static ZalveLia_RESULT GetVariableDetails(ZalveLia.ObviFen.Control.Iec61131.IIsa5Resource resource, string varName, out string acfVarType, out uint totalSize, out bool isBasicType, out int dimension)
        {
            // Every out value gets its default first, so each return path below leaves them
            // defined.
            acfVarType = string.Empty;
            totalSize = 0;
            isBasicType = false;
            dimension = 0;
            if (resource == null)
            {
                Logger.Info("Null IIsa5Resource is passed to GetVariableDetails");
                return ZalveLia_RESULT.ERROR;
            }
            try
            {
                // An unknown name returns SUCCESS with the defaults, whereas a null resource or an
                // exception returns ERROR; callers must look at acfVarType or totalSize to tell
                // that nothing was found.
                var acfVar = VariableUtility.GetAnyAcfVariable(resource, varName);
                if (null == acfVar)
                    return ZalveLia_RESULT.SUCCESS;

                // varName is a by-value parameter of this method, so the display name written into
                // it here is not passed back to the caller.
                VariableUtility.GetVariableDetails(resource, acfVar, out varName, out acfVarType, out totalSize, out isBasicType, out dimension);
                return ZalveLia_RESULT.SUCCESS;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return ZalveLia_RESULT.ERROR;
            }
        }

        /// <summary>
        /// Select the variable from workbench data bag for complex definitions will call variable name
        /// </summary>
        /// <param name="resource">resource context</param>
        /// <param name="varName">variable name</param>
        /// <param name="acfVarType">variable type</param>
        public static ZalveLia_RESULT SelectVariableFromDictionary(IAcfResource resource, out string varName, out string acfVarType)
        {
            // Both outputs stay null unless a variable is actually chosen.
            varName = null;
            acfVarType = null;
            if (null == resource)
            {
                Logger.Error("Null IAcfResource is passed to SelectVariableFromDictionary");
                return ZalveLia_RESULT.ERROR;
            }
            try
            {
                // The service provider and selector are fetched again on every call.
                var svcProvider = SolutionItemsUtil.GetServiceProvider();
                var iVariableSelection = svcProvider.GetService(typeof(IWbVariableSelectorManager)) as IWbVariableSelectorManager;
                if (iVariableSelection != null && resource != null)
                {
                    // Whatever the dialog returns is kept only if it is an IAcfVariableAccess with
                    // a data type; any other result counts as a failed selection and gives ERROR.
                    var access = iVariableSelection.ShowSelectionDialog(resource, null, true) as IAcfVariableAccess;
                    if (access == null || access.DataType == null)
                    {
                        Logger.Error("SelectVariableFromDictionary failed with null IAcfVariableAccess!");
                        return ZalveLia_RESULT.ERROR;
                    }
                    var acfVar = access.Variable;
                    if (acfVar != null)
                    {
                        // The name is the display form from GetVariableNameForDisplay, and the
                        // type is the enum name of the variable's StandardDataType.
                        varName = VariableUtility.GetVariableNameForDisplay(acfVar);
                        acfVarType = acfVar.DataType.StandardDataType.ToString();
                    }
                    else
                    {
                        Logger.Info("SelectVariableFromDictionary IAcfVariable is null");
                        return ZalveLia_RESULT.ERROR;
                    }
                }
                else
                {
                    Logger.Info("SelectVariableFromDictionary cannot get IIsa5Resource or IWbVariableSelectorManager");
                    return ZalveLia_RESULT.ERROR;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and rethrown, unlike GetVariableDetails by name, which
                // turns them into ERROR.
                Logger.Error(ex);
                throw;
            }
            return ZalveLia_RESULT.SUCCESS;
        }

        /// <summary>
        /// Select the variable from workbench data bag for array types will call variable name and acf datatype enum.
        /// </summary>
        /// <param name="resource">resource context</param>
        /// <param name="varName">variable name</param>
        /// <param name="acfStandardDatatypeEnum">standard datatype enum</param>
        /// <param name="arrayDimension">array dimension</param>
        public static ZalveLia_RESULT SelectVariableFromDictionary(IAcfResource resource, out string varName, out int acfStandardDatatypeEnum, out int arrayDimension, out bool isUserDefinedType, out bool isComplex)
        {
            // -1 in acfStandardDatatypeEnum marks that no type was read; the other outputs start
            // as not array, not user-defined and not complex.
            varName = null;
            acfStandardDatatypeEnum = -1;
            arrayDimension = 0;
            isUserDefinedType = false;
            isComplex = false;
            if (null == resource)
            {
                Logger.Error("Null IAcfResource passed to SelectVariableFromDictionary");
                return ZalveLia_RESULT.ERROR;
            }

            try
            {
                var svcProvider = SolutionItemsUtil.GetServiceProvider();
                var iVariableSelection = svcProvider.GetService(typeof(IWbVariableSelectorManager)) as IWbVariableSelectorManager;
                // This overload has no else branch, so a missing selector service returns SUCCESS
                // with the defaults set above, whereas the other overloads return ERROR.
                if (iVariableSelection != null && resource != null)
                {
                    var access = iVariableSelection.ShowSelectionDialog(resource, null, true) as IAcfVariableAccess;
                    if (access == null || access.DataType == null)
                    {
                        Logger.Error("SelectVariableFromDictionary failed with null IAcfVariableAccess!");
                        return ZalveLia_RESULT.ERROR;
                    }
                    var acfVar = access.Variable;
                    isUserDefinedType = access.Variable.DataType.Name.IsDataTypeUserDefined();

                    if (acfVar != null)
                    {
                        varName = VariableUtility.GetVariableNameForDisplay(acfVar);
                        // For arrays this value is replaced below by the element type's enum, so
                        // callers get the element type rather than Array.
                        acfStandardDatatypeEnum = (int)acfVar.DataType.StandardDataType;
                        if (acfVar.DataType.StandardDataType == AcfStandardDataType.Array)
                        {
                            // A direct cast, so an Array-typed data type that is not an
                            // IIsa5ArrayType throws; the null test only catches a null data type.
                            var aDType = (IIsa5ArrayType)acfVar.DataType;
                            if (aDType != null)
                            {
                                acfStandardDatatypeEnum = (int)aDType.ElementDataType.StandardDataType;
                                // A selected array with at least one dimension counts as complex.
                                arrayDimension = VariableUtility.GetVariableArrayDimension(acfVar);
                                if (arrayDimension > 0)
                                {
                                    isComplex = true;
                                }
                            }
                        }
                        // When the selection is itself a member of another variable, the parent
                        // decides the flags. An array parent supplies arrayDimension and, if that
                        // is above zero, the user-defined test on the array type's name. Any other
                        // parent marks the selection as complex.
                        var asd = acfVar.Parent as IAcfVariable;
                        if (asd != null)
                        {
                            if (asd.DataType.StandardDataType == AcfStandardDataType.Array)
                            {
                                arrayDimension = VariableUtility.GetVariableArrayDimension(asd);
                                if (arrayDimension > 0)
                                {
                                    isUserDefinedType = asd.DataType.Name.IsDataTypeUserDefined();
                                }
                            }
                            else
                            {
                                // A member of a non-array parent, such as a structure field, is
                                // always reported as complex.
                                isComplex = true;
                            }
                        }
                    }
                    else
                    {
                        Logger.Error("SelectVariableFromDictionary failed with null IAcfVariable!");
                        return ZalveLia_RESULT.ERROR;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }
            return ZalveLia_RESULT.SUCCESS;
        }

        /// <summary>
        /// Select the variable from workbench data bag for array types will call variable name, 
        /// variable type, variable size, if type is basic and arryay dimension.
        /// </summary>
        /// <param name="resource">resource context</param>
        /// <param name="varName">variable name</param>
        /// <param name="acfVarType">variable type</param>
        /// <param name="totalSize">total size</param>
        /// <param name="isBasicType">if type is basic</param>
        /// <param name="dimension">array dimension</param>
        public static ZalveLia_RESULT SelectVariableFromDictionary(IAcfResource resource, out string varName, out string acfVarType, 
                                                                  out uint totalSize, out bool isBasicType, out int dimension)
        {
            // All outputs get defaults first, so the early returns and a null selection still
            // leave them defined.
            varName = null;
            acfVarType = string.Empty;
            totalSize = 0;
            isBasicType = false;
            dimension = 0;
            IAcfVariable acfVar;
            if (null == resource)
            {
                Logger.Info("Null IIsa5Resource is passed to SelectVariableFromDictionary");
                return ZalveLia_RESULT.ERROR;
            }
            try
            {
                var svcProvider = SolutionItemsUtil.GetServiceProvider();
                var iVariableSelection = svcProvider.GetService(typeof(IWbVariableSelectorManager)) as IWbVariableSelectorManager;
                if (iVariableSelection != null && resource != null)
                {
                    // This overload passes WbVisibleGridType.Local as an extra argument to the
                    // dialog, which the other two overloads do not.
                    var access = iVariableSelection.ShowSelectionDialog(resource, null, true, WbVisibleGridType.Local) as IAcfVariableAccess;
                    if (access == null || access.DataType == null)
                    {
                        Logger.Error("SelectVariableFromDictionary failed with null IAcfVariableAccess!");
                        return ZalveLia_RESULT.ERROR;
                    }
                    // A null Variable on the access is passed straight on; GetVariableDetails then
                    // only logs and leaves the defaults, and SUCCESS is still returned.
                    acfVar = access.Variable;
                    // The "as" cast yields null for a non-ZalveLia 5 resource. GetVariableDetails
                    // then only logs and leaves defaults, yet SUCCESS is returned.
                    GetVariableDetails(resource as ZalveLia.ObviFen.Control.Iec61131.IIsa5Resource, acfVar, out varName, out acfVarType, out totalSize, out isBasicType, out dimension);
                }
                else
                {
                    Logger.Info("SelectVariableFromDictionary cannot get IIsa5Resource or IWbVariableSelectorManager");
                    return ZalveLia_RESULT.ERROR;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
            return ZalveLia_RESULT.SUCCESS;
        }

        /// <summary>
        /// Get the array limits for array and multidimension
        /// </summary>
        /// <param name="resource">resource context</param>
        /// <param name="varName">variable name</param>
        /// <param name="totalLimit">total limit</param>
        public static ZalveLia_RESULT GetArrayLimitPerDimension(ZalveLia.ObviFen.Control.Iec61131.IIsa5Resource resource, string varName,
                                                         out List<long> totalLimit)
        {
            // totalLimit is created before any check, so the caller always gets a list, empty on
            // every error path.
            IAcfVariable acfVar = null;
            totalLimit = new List<long>();
            if (null == resource)
            {
                Logger.Info("Null IIsa5Resource is passed to GetVariableElementArrayDimension");
                return ZalveLia_RESULT.ERROR;
            }
            try
            {
                acfVar = VariableUtility.GetAnyAcfVariable(resource, varName);
                // Both an unknown name and a variable with Deleted status give ERROR.
                if (acfVar != null && acfVar.Status != AcfElementStatus.Deleted)
                {
                    // A variable that is not an array returns SUCCESS with an empty list.
                    if (acfVar.DataType.StandardDataType == AcfStandardDataType.Array)
                    {
                        var arrayType = acfVar.DataType as IIsa5ArrayType;
                        if (arrayType != null)
                        {
                            for (int i = 0; i < arrayType.ArrayDimensions.Count(); i++)
                            {
                                // Each entry is the element count of one dimension, Upper - Lower
                                // + 1, in declaration order; bounds 1..10 and 0..3 give [10, 4].
                                totalLimit.Add((arrayType.ArrayDimensions[i].Upper - arrayType.ArrayDimensions[i].Lower) + 1);
                            }
                        }
                        else
                        {
                            Logger.Info("Failed to conert IAcfVariable to ZalveLia.ZalveLia5.Control.IIsa5ArrayType");
                            return ZalveLia_RESULT.ERROR;
                        }
                    }
                }
                else
                {
                    Logger.Info("GetVariableElementArrayDimension cannot get IAcfVariable");
                    return ZalveLia_RESULT.ERROR;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
            return ZalveLia_RESULT.SUCCESS;
        }

        /// <summary>
        /// Get the variable name of the variable acf element For Simple case: Var
        /// For Compound case when ignoreSubElem = True: Var@Pou
        /// For Compound case when ignoreSubElem = False: Var.Field[0][1]@Pou
        /// </summary>
        /// <param name="acfVar">Acf variable</param>
        public static string GetVariableName(IAcfVariable acfVar, bool ignoreSubElem = false)
        {
            // A null variable throws ArgumentNullException; the other cases build the name by
            // recursion from the root downward.
            if (acfVar == null)
                throw new ArgumentNullException("AcfVar can't be null.");

            var rtnVarName = string.Empty;
            var varName = acfVar.Name;
            if (acfVar.Parent is IAcfVariable)
            {
                var parent = acfVar.Parent as IAcfVariable;
                // The parent's full name is built first. With ignoreSubElem the member part is
                // never added, so any member returns its root's name, such as "Motor@Main".
                rtnVarName = GetVariableName(parent, ignoreSubElem);
                if (!ignoreSubElem)
                {
                    if (parent.DataType.StandardDataType != AcfStandardDataType.Array)
                    {
                        // Pieces are inserted before any '@' so that the POU suffix stays last. A
                        // global Motor with member Speed gives "Motor" → "Motor." → "Motor.Speed",
                        // and in POU Main "Motor@Main" → "Motor.@Main" → "Motor.Speed@Main".
                        rtnVarName = rtnVarName.Insert(rtnVarName.IndexOf('@') >= 0 ? rtnVarName.IndexOf('@') : rtnVarName.Length, ".");
                    }
                    // After an array parent no dot is added, so an element's own Name is appended
                    // directly to the parent's name.
                    rtnVarName = rtnVarName.Insert(rtnVarName.IndexOf('@') >= 0 ? rtnVarName.IndexOf('@') : rtnVarName.Length, varName);
                }
            }
            else if (acfVar.Parent is IAcfPou)
            {
                // A variable declared directly in a POU gets the "@Pou" suffix.
                rtnVarName = varName + "@" + (acfVar.Parent as IAcfPou).Name;
            }
            else
            {
                // A parent that is neither a variable nor a POU, such as the resource, gives the
                // bare name.
                rtnVarName = varName;
            }
            return rtnVarName;
        }

        /// <summary>
        /// An empty string is returned for null and for any variable whose direct parent is not a
        /// POU, including members of a POU-local structure.
        /// </summary>
        public static string GetPouName(IAcfVariable acfVar)
        {
            if (acfVar == null)
                return string.Empty;
            IAcfPou pou = acfVar.Parent as IAcfPou;
            if(pou == null)
                return string.Empty;
            return pou.Name;
        }
        
        /// <summary>
        /// A null, empty or whitespace name throws ArgumentException.
        /// </summary>
        public static string GetVariableRootName(string acfVarName)
        {
            if (string.IsNullOrWhiteSpace(acfVarName))
                throw new ArgumentException("acfVarName is null or empty");

            //index sub elements
            char[] seperators = new char[] { '.', '[' };
            // The first '.' or '[' marks where the member or index part starts; without either,
            // the name is returned whole, so "Speed@Main" comes back unchanged.
            int index = acfVarName.IndexOfAny(seperators);
            if (index < 0)
                return acfVarName;

            string rtnVar = acfVarName.Substring(0, index);

            //index pou name
            index = acfVarName.IndexOf('@');
            if (index < 0)
                return rtnVar;
            
            // An '@' suffix is put back after the root, so "Motor.Speed@Main" gives "Motor@Main"
            // and "Arr[3]" gives "Arr".
            rtnVar += acfVarName.Substring(index);
            return rtnVar;
        }

        /// <summary>
        /// Get the details for the acf variable based on acf variable
        /// </summary>
        /// <param name="resource">resource context</param>
        /// <param name="var">acf variable</param>
        /// <param name="varName">variable name</param>
        /// <param name="acfVarType">variable type</param>
        /// <param name="totalSize">total size</param>
        /// <param name="isBasicType">if type is basic</param>
        /// <param name="dimension">array dimension</param>
        public static void GetVariableDetails(ZalveLia.ObviFen.Control.Iec61131.IIsa5Resource resource, IAcfVariable var, out string varName,
                                              out string acfVarType, out uint totalSize, out bool isBasicType, out int dimension)
        {
            // The outputs are set to defaults, and a null resource returns with them unchanged
            // after logging.
            varName = null;
            acfVarType = string.Empty;
            totalSize = 0;
            isBasicType = false;
            dimension = 0;
            if (resource == null)
            {
                Logger.Info("Null IIsa5Resource is passed to GetVariableDetails");
                return;
            }
            if (var != null)
            {
                // varName is the display form, and it is also the name used for the dimension
                // lookup below.
                varName = VariableUtility.GetVariableNameForDisplay(var);
                if (var.DataType.StandardDataType == AcfStandardDataType.Array)
                {
                    IIsa5ArrayType arrayVar = var.DataType as IIsa5ArrayType;
                    // An array type without fields leaves isBasicType, acfVarType and dimension at
                    // their defaults, while totalSize is still computed below.
                    if (arrayVar != null && (arrayVar as IAcfFieldCollectionProvider).Fields != null)
                    {
                        // A named array data type reports its own StandardDataType, meaning the
                        // Array value. Only when the data type has no name are the basic-type test
                        // and type string taken from the element type.
                        if (var.DataType != null && !string.IsNullOrEmpty(var.DataType.Name))
                        {
                            isBasicType = DatatypeUtility.IsBasicDataType(var.DataType.StandardDataType);
                            acfVarType = var.DataType.StandardDataType.ToString();
                        }
                        else
                        {
                            isBasicType = DatatypeUtility.IsBasicDataType(arrayVar.ElementDataType.StandardDataType);
                            acfVarType = arrayVar.ElementDataType.StandardDataType.ToString();
                        }
                        // For arrays, dimension is the number of declared dimensions, not the
                        // number of elements.
                        dimension = VariableUtility.GetVariableArrayDimension(var);
                    }
                }
                else
                {
                    isBasicType = DatatypeUtility.IsBasicDataType(var.DataType.StandardDataType);
                    acfVarType = var.DataType.StandardDataType.ToString();
                    // For non-arrays, dimension comes from the name-based lookup, so a member of
                    // an array element gets the parent array's dimension count. That lookup's
                    // ZalveLia_RESULT is ignored, and a failure there leaves dimension at 0.
                    VariableUtility.GetVariableDimension(resource, varName, out dimension);
                }
                // The size is taken for both branches from the variable's full data type and cast
                // to uint.
                totalSize = (uint)DatatypeUtility.GetDataTypeSize(var.DataType);
            }
            else
            {
                Logger.Info("SelectVariableFromDictionary IAcfVariable is null");
            }
        }

        /// <summary>
        /// Verify whether a variable exists
        /// </summary>
        /// <param name="resource">resource</param>
        /// <param name="name">variable name</param>
        public static bool VariableExistsInResource(ZalveLia.ObviFen.Control.Iec61131.IIsa5Resource resource, string name)
        {
            // Any name GetAnyAcfVariable resolves counts as existing; a member name counts when
            // its root's fields match. Exceptions are logged and rethrown rather than giving
            // false.
            bool retVal = false;
            if (resource == null)
            {
                Logger.Info("Null IIsa5Resource is passed to VariableExistsInResource");
                return retVal;
            }
            try
            {
                if (VariableUtility.GetAnyAcfVariable(resource, name) != null)
                    retVal = true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
            return retVal;
        }

        /// <summary>
        /// Verify whether a variable is gloabl
        /// </summary>
        /// <param name="resource">The resource.</param>
        /// <param name="variableName">Name of the variable.</param>
        /// <returns>True if the variable is gloabl/False otherwise.</returns>
        public static bool IsVariableGlobal(ZalveLia.ObviFen.Control.Iec61131.IIsa5Resource resource, string variableName)
        {
            // Only a variable whose parent is the resource and whose Kind is Var counts as global.
            // Every failure, including exceptions, gives false; exceptions are logged as Info with
            // their message only.
            if (resource == null)
            {
                Logger.Info("Null resource is passed to IsVariableGlobal");
                return false;
            }
            try
            {
                IAcfVariable var = VariableUtility.GetAnyAcfVariable(resource, variableName);
                if (var != null && var.Parent != null && var.Parent is IAcfResource)
                {
                    // A resource-level variable of any other kind returns false.
                    return var.Kind == AcfVariableKind.Var;
                }
            }
            catch (Exception ex)
            {
                Logger.Info(ex.Message);
                return false;
            }
            return false;
        }

        /// <summary>
        /// determines whether a variable is simple input, simple output, or variable of function block
        /// </summary>
        /// <param name="acfVar">acf variable</param>
        public static bool IsUserDefinedVar(IAcfVariable acfVar)
        {
            // Var, VarInput and VarOutput count as user variables, and every other kind does not;
            // a null argument throws on reading Kind.
            if (acfVar.Kind == AcfVariableKind.Var || acfVar.Kind == AcfVariableKind.VarInput
                || acfVar.Kind == AcfVariableKind.VarOutput)
                return true;
            return false;
        }

        /// <summary>
        /// determine whether an IAcfVariable is user defined or part of function block
        /// </summary>
        /// <param name="acfVar">acf variable</param>
        public static bool IsUDFOrUDFBVariable(IAcfVariable acfVar)
        {
            // True only when the direct parent is a function block or a function; a member of a
            // variable inside one of them has that variable as its parent and gives false.
            if ((acfVar.Parent is IIsa5FunctionBlock) || (acfVar.Parent is IIsa5Function))
                return true;
            return false;
        }

        /// <summary>
        /// Verify whether the search string is subelement of existing pou
        /// </summary>
        /// <param name="variable"></param>
        static bool IsSubElement(string variable)
        {
            // The index form needs both brackets somewhere in the string, while a single dot is
            // enough on its own; "A[" without a dot gives false.
            if (variable.Contains('[') && variable.Contains(']'))
            {
                return true;
            }
            if (variable.Contains('.'))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get the variable name from the Iec Name Dotted
        /// </summary>
        /// <param name="acfVar">acf variable</param>
        public static string GetVariableNameForDisplay(IAcfVariable acfVar)
        {
            // A null variable, or one whose Status is Deleted, gives an empty string.
            if (acfVar == null)
            {
                return string.Empty;
            }
            string varName = string.Empty;
            if (acfVar.Status != AcfElementStatus.Deleted)
            {
                // FullName is split at dots, and the first three segments are dropped while the
                // rest are joined again with dots. FullName must have at least four segments, or
                // names[3] throws IndexOutOfRangeException.
                string[] names = acfVar.FullName.Split('.');
                string returnValue = names[3];
                for (int i = 4; i < names.Count(); i++)
                {
                    returnValue += ".";
                    returnValue += names[i];
                }
                // For a member of another variable, the joined text is used as is, unless that
                // variable lives in a POU.
                if (acfVar.Parent is IAcfVariable)
                {
                    IAcfVariable parent = acfVar.Parent as IAcfVariable;
                    varName = returnValue;
                    if (parent.Parent is IAcfPou)
                    {
                        // Inside a POU the first remaining segment is dropped and "@" plus the POU
                        // name is appended; joined text "P.M.S" becomes "M.S@" followed by the POU
                        // name.
                        varName = returnValue.Substring(returnValue.IndexOf('.') + 1, returnValue.Length - returnValue.IndexOf('.') - 1) + "@"
                            + (parent.Parent as IAcfPou).Name;
                    }
                }
                else if (acfVar.Parent is IAcfPou)
                {
                    // A variable declared directly in a POU is handled the same way: its first
                    // remaining segment is dropped and the POU suffix is added.
                    varName = returnValue.Substring(returnValue.IndexOf('.') + 1, returnValue.Length - returnValue.IndexOf('.') - 1) + "@" + (acfVar.Parent as IAcfPou).Name;
                }
                else
                {
                    // Any other parent keeps the joined text as the name.
                    varName = returnValue;
                }
            }
            return varName;
        }

        /// <summary>
        /// Gets the name of the root variable.
        /// </summary>
        /// <param name="variable">The variable.</param>
        /// <returns>Return root of the variable</returns>
        static string GetRootVariableName(string variable)
        {
            // The name is cut at the first '[' or '.', so "Arr[1].X" gives "Arr". An '@' suffix is
            // not treated specially: "Motor@Main" is returned whole, and "Motor.Speed@Main" gives
            // "Motor".
            int firstIndexOf = variable.IndexOfAny(new char[] { '[', '.' });
            if (firstIndexOf != -1)
            {
                return variable.Remove(firstIndexOf);
            }
            return variable;
        }

        /// <summary>
        /// Gets subelement of a variable.
        /// </summary>
        /// <param name="variable">The variable.</param>
        /// <returns>Return subelement of the variable</returns>
        public static string GetVariableSubElement(string variable)
        {
            // The remainder after the root is returned: "Motor.Speed" gives ".Speed", "Arr[1][2]"
            // gives "[1][2]", and a plain name gives an empty string. A null name throws.
            string rootVar = GetRootVariableName(variable);
            return variable.Remove(0, rootVar.Length);
        }

        /// <summary>
        /// Get the Dimension of the variable 
        /// </summary>
        /// <param name="resource">resource context</param>
        /// <param name="varName">variable name</param>
        /// <returns>returns dimension of the variable</returns>
        public static ZalveLia_RESULT GetVariableDimension(ZalveLia.ObviFen.Control.Iec61131.IIsa5Resource resource, string varName, out int dimension)
        {
            // dimension starts at 0, so a found variable that is not an array and has no array
            // parent returns SUCCESS with 0.
            IAcfVariable iacfVar = null;
            dimension = 0;
            if (resource == null)
            {
                Logger.Info("GetVariableElementArrayDimension cannot get IIsa5Resource");
                return ZalveLia_RESULT.ERROR;
            }
            try
            {
                iacfVar = VariableUtility.GetAnyAcfVariable(resource, varName);
                if (iacfVar != null)
                {
                    // An element or member whose parent is an array first takes the parent's
                    // dimension count.
                    var parent = iacfVar.Parent as IAcfVariable;
                    if (parent != null && parent.DataType.StandardDataType == AcfStandardDataType.Array)
                    {
                        dimension = VariableUtility.GetVariableArrayDimension(parent);
                    }

                    // The variable's own array type is checked second and overrides the parent's
                    // count. The direct cast throws if the Array-typed data type is not an
                    // IIsa5ArrayType.
                    if ((iacfVar.DataType.StandardDataType == AcfStandardDataType.Array) && ((IIsa5ArrayType)iacfVar.DataType) != null)
                    {
                        dimension = VariableUtility.GetVariableArrayDimension(iacfVar);
                    }
                }
                else
                {
                    Logger.Info("GetVariableElementArrayDimension cannot get IAcfVariable");
                    return ZalveLia_RESULT.ERROR;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
            return ZalveLia_RESULT.SUCCESS;
        }

        /// <summary>
        /// Get the struct soport of the variable
        /// </summary>
        /// <param name="resource">resource context</param>
        /// <param name="varName">variable name</param>
        /// <param name="isElementOfStructure">is struct soport</param>
        public static ZalveLia_RESULT VariableIsElementOfStructure(ZalveLia.ObviFen.Control.Iec61131.IIsa5Resource resource, string varName, 
                                                                  out bool isElementOfStructure)
        {
            // isElementOfStructure stays false unless a found variable's name passes the test
            // below.
            IAcfVariable iacfVar = null;
            isElementOfStructure = false;
            if (resource == null)
            {
                Logger.Info("Null IIsa5Resource is passed to VariableIsElementOfStructure");
                return ZalveLia_RESULT.ERROR;
            }
            try
            {
                iacfVar = VariableUtility.GetAnyAcfVariable(resource, varName);
                if (iacfVar != null)
                {
                    // GetAnyAcfVariable returns the root, so "Motor.Speed" finds Motor and gives
                    // true. Contains here is an ordinal, case-sensitive substring test, so a name
                    // typed in a different case from the stored name gives false.
                    if (varName.Contains('.') && varName.Contains(iacfVar.Name))
                    {
                        isElementOfStructure = true;
                    }
                }
                else
                {
                    Logger.Info("VariableIsComplex cannot get IAcfVariable");
                    return ZalveLia_RESULT.ERROR;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
            return ZalveLia_RESULT.SUCCESS;
        }

        /// <summary>
        /// Determine whether a variable is complex (array or User Defined (UDT orUDFB))
        /// </summary>
        /// <param name="resource">resource context</param>
        /// <param name="varName">variable name</param>
        public static ZalveLia_RESULT VariableIsComplex(ZalveLia.ObviFen.Control.Iec61131.IIsa5Resource resource, string varName, out bool isComplex)
        {
            // isComplex starts false; a non-array variable that is found returns SUCCESS with
            // false.
            IAcfVariable iacfVar = null;
            isComplex = false;
            if (resource == null)
            {
                Logger.Info("Null IIsa5Resource is passed to VariableIsComplex");
                return ZalveLia_RESULT.ERROR;
            }
            try
            {
                // Any dot makes the name complex at once, without a lookup, so a dotted name
                // returns SUCCESS even when no such variable exists.
                if (varName.Contains('.'))
                {
                    isComplex = true;
                    return ZalveLia_RESULT.SUCCESS;
                }
                iacfVar = VariableUtility.GetAnyAcfVariable(resource, varName);
                if (iacfVar != null)
                {
                    if (iacfVar.DataType.StandardDataType == AcfStandardDataType.Array && ((IIsa5ArrayType)iacfVar.DataType) != null)
                    {
                        // An indexed array name is complex only when the element type is
                        // user-defined, so "Arr[2]" with a standard element type gives false,
                        // while "Arr" with one or more dimensions gives true.
                        if (varName.Contains('[') && varName.Contains(']'))
                        {
                            if (GetSubElementTypeForArray(iacfVar).Name.IsDataTypeUserDefined())
                            {
                                isComplex = true;
                            }
                        }
                        else if (VariableUtility.GetVariableArrayDimension(iacfVar) > 0)
                        {
                            isComplex = true;
                        }
                    }
                }
                else
                {
                    Logger.Info("VariableIsComplex cannot get IAcfVariable");
                    return ZalveLia_RESULT.ERROR;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
            return ZalveLia_RESULT.SUCCESS;
        }

        /// <summary>
        /// Get the variable access rights of the acf variable
        /// </summary>
        /// <param name="resource">resource context</param>
        /// <param name="varName">variable name</param>
        /// <param name="accessRights">variable access rights</param>
        public static ZalveLia_RESULT GetVariableAccessRights(ZalveLia.ObviFen.Control.Iec61131.IIsa5Resource resource, string varName, 
                                                             out ZalveLia_VariableReadWriteAccess accessRights)
        {
            IAcfVariable iacfVar = null;
            // ReadWrite is the default, so every error path reports ReadWrite.
            accessRights = ZalveLia_VariableReadWriteAccess.ReadWrite;
            if (resource == null)
            {
                Logger.Info("Null IIsa5Resource is passed to VariableAccessRights");
                return ZalveLia_RESULT.ERROR;
            }
            try
            {
                iacfVar = VariableUtility.GetAnyAcfVariable(resource, varName);
                if (iacfVar != null)
                {
                    // The value is converted by an enum cast, which keeps the numeric value and
                    // does not check that it is defined in ZalveLia_VariableReadWriteAccess.
                    accessRights = (ZalveLia_VariableReadWriteAccess)iacfVar.AccessRights;
                }
                else
                {
                    Logger.Info("VariableAccessRights cannot get IAcfVariable");
                    return ZalveLia_RESULT.ERROR;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
            return ZalveLia_RESULT.SUCCESS;
        }

        /// <summary>
        /// Determine whether a variable data type is user defined
        /// </summary>
        /// <param name="resource">resource context</param>
        /// <param name="varName">variable name</param>
        public static ZalveLia_RESULT VariableDatatypeIsUserDefined(ZalveLia.ObviFen.Control.Iec61131.IIsa5Resource resource, string varName,
                                                                   out bool isUserDefined)
        {
            // isUserDefined starts false and is only set once a variable is found.
            IAcfVariable iacfVar = null;
            isUserDefined = false;
            if (resource == null)
            {
                Logger.Info("Null IIsa5Resource is passed to VariableDatatypeIsUserDefined");
                return ZalveLia_RESULT.ERROR;
            }

            try
            {
                iacfVar = VariableUtility.GetAnyAcfVariable(resource, varName);
                if (iacfVar != null)
                {
                    // The variable's own type name is tested first, and a user-defined result
                    // returns at once.
                    isUserDefined = iacfVar.DataType.Name.IsDataTypeUserDefined();
                    if (isUserDefined)
                    {
                        return ZalveLia_RESULT.SUCCESS;
                    }
                    var parent = iacfVar.Parent as IAcfVariable;
                    // Otherwise, when the variable's parent is an array with at least one
                    // dimension, that array type's name decides the result.
                    if (parent != null && parent.DataType.StandardDataType == AcfStandardDataType.Array && VariableUtility.GetVariableArrayDimension(parent) > 0)
                    {
                        isUserDefined = parent.DataType.Name.IsDataTypeUserDefined();
                    }
                }
                else
                {
                    Logger.Info("VariableDatatypeIsUserDefined cannot get IAcfVariable");
                    return ZalveLia_RESULT.ERROR;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
            return ZalveLia_RESULT.SUCCESS;
        }

        /// <summary>
        /// Gets the name of the element datatype for the array variable.
        /// </summary>
        /// <param name="acfVariable">The acf variable.</param>
        /// <returns></returns>
        public static IAcfDataType GetSubElementTypeForArray(IAcfVariable acfVariable)
        {
            // Gives null for a non-array variable, and also when the element type is not an
            // IAcfDataType, because of the as-cast; the Array path uses a direct cast that throws
            // for a data type that is not an IIsa5ArrayType.
            IAcfDataType elementType = null;
            if (acfVariable.DataType.StandardDataType == AcfStandardDataType.Array)
            {
                IIsa5ArrayType arrayType = (IIsa5ArrayType)acfVariable.DataType;
                if (arrayType != null)
                {
                    elementType = arrayType.ElementDataType as IAcfDataType;
                }
            }
            return elementType;
        }


        /// <summary>
        /// Gets the number of array dimensions of a variable
        /// </summary>
        /// <param name="iAcfVariable">iAcfVariable</param>
        public static int GetVariableArrayDimension(IAcfVariable iAcfVariable)
        {
            // Counts declared dimensions, not elements: bounds 1..10 and 0..3 give 2. A data type
            // without a dimension collection, or with a null one, logs an error and gives 0, so
            // callers in this class check for Array before calling.
            IAcfArrayDimensionCollectonProvider arrayDimensionCollection = iAcfVariable.DataType as IAcfArrayDimensionCollectonProvider;

            if (null != arrayDimensionCollection)
            {
                var dimensions = arrayDimensionCollection.ArrayDimensions;
                if (null != dimensions)
                    return dimensions.Count;
                else
                    Logger.Error("GetVariableArrayDimension failed because variable is not an array!");
            }
            else
            {
                Logger.Error("GetVariableArrayDimension unable to get dimension collection!");
            }

            return 0;
        }

        /// <summary>
        /// Get the datatype enum for the acf variable
        /// </summary>
        /// <param name="resource">resource context</param>
        /// <param name="name">variable name</param>
        public static int GetVariableStandardDatatypeEnum(ZalveLia.ObviFen.Control.Iec61131.IIsa5Resource resource, string name)
        {
            //return 0 if failed
            int enumDataType = 0;
            // 0 is returned for a null resource and for an unknown name, so it cannot be told
            // apart from a type whose enum value is 0.
            if (resource == null)
            {
                Logger.Info(" Null IIsa5Resource is passed to GetVariableDatatypeEnum");
                return 0;
            }
            try
            {
                IAcfVariable iVar = VariableUtility.GetAnyAcfVariable(resource, name);
                if (iVar != null)
                {
                    // For arrays the element type's enum is returned rather than the Array value,
                    // matching SelectVariableFromDictionary.
                    if (iVar.DataType.StandardDataType == AcfStandardDataType.Array)
                    {
                        IIsa5ArrayType arrayType = (IIsa5ArrayType)iVar.DataType;
                        if (arrayType != null)
                        {
                            enumDataType = (int)arrayType.ElementDataType.StandardDataType;
                        }
                        else
                        {
                            Logger.Info("GetVariableDatatypeEnum cannot get IIsa5ArrayType");
                        }
                    }
                    else
                    {
                        enumDataType = (int)iVar.DataType.StandardDataType;
                    }
                }
                // The lookup's exceptions are logged and rethrown, not turned into 0.
                return enumDataType;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Checks whether the variable is IEC Variable or not.
        /// </summary>
        /// <param name="variable">The variable</param>
        /// <returns>True if the variable flags attribute value AcfLibBasVariableFlags constant ACFLIB_VARIABLE_FLAG_SYSTEM equals 1 else false.</returns>
        public static bool IsSystemVariable(IAcfVariable variable)
        {
            // Only bit 0 of the attribute flags is tested, and other bits are ignored. The
            // variable must implement IAcfAttributes, because the as-cast result is dereferenced
            // without a check.
            if (((variable as IAcfAttributes).Attributes & 1) != 0)
                return true;

            return false;
        }

        /// <summary>
        /// Unmark the specified ACF variable
        /// </summary>
        /// <param name="acfVariable">The ACF variable</param>
        public static void UnmarkVariable(IAcfVariable acfVariable)
        {
            // A null variable or a missing marking service ends the call without a result or a log
            // entry; the service is fetched again on each call.
            if (null == acfVariable)
                return;

            var rmdVarMarking = AcfUtil.GetRmdVariableMarkingService();
            if (null == rmdVarMarking)
                return;

            rmdVarMarking.UnmarkVariable(acfVariable);
        }

        /// <summary>
        /// Mirrors UnmarkVariable: a null variable or a missing marking service returns without a
        /// log entry, and otherwise the service marks the variable.
        /// </summary>
        public static void MarkVariable(IAcfVariable acfVariable)
        {
            if (null == acfVariable)
                return;

            var rmdVarMarking = AcfUtil.GetRmdVariableMarkingService();
            if (null == rmdVarMarking)
                return;

            rmdVarMarking.MarkVariable(acfVariable);
        }

        /// <summary>
        /// Unmark the collection of ACF variables.
        /// </summary>
        /// <param name="acfVarCollection">The ACF variable list</param>
        public static void UnmarkVariable(IEnumerable<IAcfVariable> acfVarCollection)
        {
            if (null == acfVarCollection)
                return;

            // A sequence that is not already an IList is copied once, so that Any() and foreach do
            // not enumerate the source twice. Each item goes through the single-variable overload,
            // which fetches the service again and skips null items.
            IList<IAcfVariable> varList = acfVarCollection as IList < IAcfVariable > == null ? acfVarCollection.ToList() : acfVarCollection as IList < IAcfVariable >;
            if (!varList.Any())
                return;

            foreach (IAcfVariable acfVariable in varList)
                UnmarkVariable(acfVariable);
        }

        public static void MarkVariable(IEnumerable<IAcfVariable> acfVarCollection)
        {
            if (null == acfVarCollection)
                return;

            // Same materializing step as in the unmark overload; each item then goes through the
            // single-variable MarkVariable.
            IList<IAcfVariable> varList = acfVarCollection as IList<IAcfVariable> == null ? acfVarCollection.ToList() : acfVarCollection as IList<IAcfVariable>;
            if (!varList.Any())
                return;

            foreach (IAcfVariable acfVariable in varList)
                MarkVariable(acfVariable);
        }

        /// <summary>
        /// Check if the ACF variable is marked or not.
        /// </summary>
        /// <param name="acfVar">The ACF variable</param>
        /// <returns>True if the variable has marking, False otherwise.</returns>
        public static bool IsMarkedVariable(IAcfVariable acfVar)
        {
            // Unlike Mark and Unmark, this throws instead of returning: ArgumentException for a
            // null variable and ApplicationException when the marking service is missing.
            if (null == acfVar)
                throw new ArgumentException("acfVar is null or failed to cast to IAcfAttributes type");

            IRmdVariableMarking rmdVarMarking = AcfUtil.GetRmdVariableMarkingService();
            if (null == rmdVarMarking)
                throw new ApplicationException("Failed to get IRmdVariableMarkingService");

            return rmdVarMarking.IsMarkedVariable(acfVar);
        }
    }
}
