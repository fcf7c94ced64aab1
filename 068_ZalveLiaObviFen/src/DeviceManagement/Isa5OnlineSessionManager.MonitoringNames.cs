/*
 * Builds lowercase monitoring path strings for model variables by walking up from a variable to
 * its enclosing instance, POU and resource, and joining their names in the form
 * resource.pou/instance.variable. GetMonitoringVariableName is the entry point. It picks one of
 * the other builders from the variable's parent kind and name prefix, then appends a structure
 * field path or array lower bounds. Every builder reads the multipleProjectMode flag, which
 * decides whether the first dotted segment of a full name is kept or dropped. Each method catches
 * a fixed set of argument, cast and operation exceptions, logs them through Log, and returns
 * whatever string it had built so far, which is often empty.
 */
namespace ZalveLia.ObviFen.DeviceManagement
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Linq;

    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Imperative;
    using ZalveLia.Acf.Control.Imperative.Sfc;
    using ZalveLia.Acf.DeviceManagement;
    using ZalveLia.Acf.Fieldbus.Aam.Monitor;
    using ZalveLia.Acf.Fieldbus.Debug;
    using ZalveLia.Acf.Fieldbus.Monitor;
    using ZalveLia.ObviFen.Control;
    using ZalveLia.ObviFen.Viewpoints.Dictionary;

    /*========================================================================*\
        Responsibility: Provides monitoring session.
    \*========================================================================*/
    /// <summary>
    ///     <p>Class manages <see cref="IAcfOnlineSession" />  object</p>
    /// </summary>
    public partial class Isa5OnlineSessionManager : AcfOnlineSessionManager, IIsa5OnlineSessionManager
    {
        #region Methods

     
        /// <summary>
        ///     returns the monitoring variable name of a local instance for a CEI file in the download session 
        /// </summary>
        /// <param name="variable">the element <see cref="IAcfVariable "/></param>
        /// <returns>string</returns>
        internal string GetMonitoringLocalInstanceVariableName(IAcfVariable variable)
        {
            // Stays empty unless instance, POU and resource are all found. If one of the
            // exceptions caught below is thrown, the method returns whatever was assigned before
            // it.
            string result = string.Empty;
            try
            {
                // The instance is the first IAcfVariable among the thread elements of the
                // variable's parent, so the variable is expected to be a member of a variable
                // instance such as a function block or a step.
                IAcfVariable instance = variable.Parent.GetThreadElements<IAcfVariable>().FirstOrDefault();

                if (instance != null)
                {
                    // The POU comes from the variable's own thread elements, and the resource from
                    // the POU's thread elements.
                    IAcfPou pou = variable.GetThreadElements<IAcfPou>().FirstOrDefault();
                    if (pou != null)
                    {
                        IAcfResource resource = pou.GetThreadElements<IAcfResource>().FirstOrDefault();
                        if (resource != null)
                        {
                            // Strips the POU full name and the dot after it from the instance full
                            // name. For instance "Proj.Res1.Main.Inst1" inside POU
                            // "Proj.Res1.Main" this gives "inst1". If the instance full name is
                            // not longer than that prefix, Substring throws
                            // ArgumentOutOfRangeException, which is logged, and the empty result
                            // is returned.
                            string instanceName = instance.FullName.Substring(pou.FullName.Length + 1).ToLower();

                            // Step instances get the "__" segment form below. Array instances get
                            // the variable name appended without a dot. All other instance types
                            // use the plain dotted form.
                            if (instance.DataType is IAcfStep)
                            {
                                result = result.ToLower();
                                // With multiple projects the whole resource full name is kept.
                                // Otherwise everything up to and including the first dot is
                                // dropped, so "Proj.Res1" becomes "res1". When there is no dot,
                                // IndexOf returns -1 and the whole name is kept.
                                if (multipleProjectMode)
                                {
                                    result = resource.FullName.ToLower();
                                }
                                else
                                {
                                    result = resource.FullName.Substring(resource.FullName.IndexOf(".") + 1).ToLower();
                                }
                                // A step path with no dot is used as is, giving
                                // "res1.main/step1.x". A nested path like "fb1.step1" loses its
                                // last segment and gains ".__" plus the instance name, giving
                                // "res1.main/fb1.__Step1.x". The instance name spliced in here is
                                // not lowercased.
                                if (instanceName.LastIndexOf('.') == -1)
                                {
                                    result = result + "." + pou.Name.ToLower() + "/" + instanceName + "." + variable.Name.ToLower();
                                }
                                else
                                {
                                    result = result + "." + pou.Name.ToLower() + "/" + instanceName.Remove(instanceName.LastIndexOf('.')) + ".__" + instance.Name + "." + variable.Name.ToLower();
                                }
                            }
                            else
                            if (instance.DataType.StandardDataType == AcfStandardDataType.Array)
                            {
                                result = result.ToLower();
                                if (multipleProjectMode)
                                {                                   
                                    result = resource.FullName.ToLower();
                                }
                                else
                                {
                                    result = resource.FullName.Substring(resource.FullName.IndexOf(".") + 1).ToLower();          
                                }

                                // No dot is placed between the instance name and the variable
                                // name, so the variable name carries its own delimiter. A variable
                                // named "[2]" of instance "arr" gives "res1.main/arr[2]".
                                result = result + "." + pou.Name.ToLower() + "/" + instanceName + variable.Name.ToLower();
                            }
                            else
                            {
                                result = result.ToLower();
                                if (multipleProjectMode)
                                {
                                    result = resource.FullName.ToLower();
                                }
                                else
                                {
                                    result = resource.FullName.Substring(resource.FullName.IndexOf(".") + 1).ToLower();
                                }

                                // Resource "Proj.Res1", POU "Main", instance "inst1" and variable
                                // "X" yield "res1.main/inst1.x" in single-project mode.
                                result = result + "." + pou.Name.ToLower() + "/" + instanceName + "." + variable.Name.ToLower();
                            }
                        }
                    }
                }
            }         
            catch (ArgumentNullException e)
            {
                Log(e);
            }
            catch (InvalidOperationException e)
            {
                Log(e);
            }
            catch (ArgumentOutOfRangeException e)
            {
                Log(e);
            }
            catch (ArgumentException e)
            {
                Log(e);
            }
            catch (NotSupportedException e)
            {
                Log(e);
            }
            catch (InvalidCastException e)
            {
                Log(e);
            }

            return result;
        }

        /// <summary>
        ///     returns the monitoring variable name of an automatic instance for a CEI file in the download session 
        /// </summary>
        /// <param name="variable">the element <see cref="IAcfVariable "/></param>
        /// <returns>string</returns>
        internal string GetMonitoringAutomaticInstanceVariableName(IAcfVariable variable)
        {
            string result = string.Empty;
            try
            {
                // Same lookup as GetMonitoringLocalInstanceVariableName. GetMonitoringVariableName
                // reaches this version when the parent instance name starts with "__".
                IAcfVariable instance = variable.Parent.GetThreadElements<IAcfVariable>().FirstOrDefault();

                if (instance != null)
                {
                    IAcfPou pou = variable.GetThreadElements<IAcfPou>().FirstOrDefault();
                    if (pou != null)
                    {
                        IAcfResource resource = pou.GetThreadElements<IAcfResource>().FirstOrDefault();
                        if (resource != null)
                        {
                            // Instance path relative to the POU, computed as in the local-instance
                            // method, with the same ArgumentOutOfRangeException when the instance
                            // name is not longer than the POU prefix.
                            string instanceName = instance.FullName.Substring(pou.FullName.Length + 1).ToLower();

                            // Unlike the local-instance method there is no array branch here. Any
                            // non-step instance, arrays included, uses the dotted form at the end.
                            if (instance.DataType is IAcfStep)
                            {
                                result = result.ToLower();
                                if (multipleProjectMode)
                                {
                                    result = resource.FullName.ToLower();
                                }
                                else
                                {
                                    result = resource.FullName.Substring(resource.FullName.IndexOf(".") + 1).ToLower();
                                }
                                // Nested step paths are rewritten the same way: "fb1.step1"
                                // becomes "fb1.__Step1" ahead of the variable name, with the
                                // instance name kept in its original case.
                                if (instanceName.LastIndexOf('.') == -1)
                                {
                                    result = result + "." + pou.Name.ToLower() + "/" + instanceName + "." + variable.Name.ToLower();
                                }
                                else
                                {
                                    result = result + "." + pou.Name.ToLower() + "/" + instanceName.Remove(instanceName.LastIndexOf('.')) + ".__" + instance.Name + "." + variable.Name.ToLower();
                                }
                            }
                            else
                            {
                                result = result.ToLower();
                                if (multipleProjectMode)
                                {
                                    result = resource.FullName.ToLower();
                                }
                                else
                                {
                                    result = resource.FullName.Substring(resource.FullName.IndexOf(".") + 1).ToLower();
                                }

                                result = result + "." + pou.Name.ToLower() + "/" + instanceName + "." + variable.Name.ToLower();
                            }
                        }
                    }
                }
            }
            catch (ArgumentNullException e)
            {
                Log(e);
            }
            catch (InvalidOperationException e)
            {
                Log(e);
            }
            catch (ArgumentOutOfRangeException e)
            {
                Log(e);
            }
            catch (ArgumentException e)
            {
                Log(e);
            }
            catch (NotSupportedException e)
            {
                Log(e);
            }
            catch (InvalidCastException e)
            {
                Log(e);
            }

            return result;
        }

        
        /// <summary>
        ///     returns the monitoring Manual variable name of local instance for a CEI file in the download session 
        /// </summary>
        /// <param name="variable">the element <see cref="IAcfVariable "/></param>
        /// <returns>string</returns>
        internal string GetMonitoringManualInstanceVariableName(IAcfVariable variable)
        {
          string result = string.Empty;

            try
            {
                // Unlike the other instance builders, this one needs a direct parent chain:
                // variable, then parent variable, then POU, then resource. Each link is found by a
                // plain cast rather than a thread-element search, and any mismatch leaves the
                // result empty.
                IAcfVariable instance = variable.Parent as IAcfVariable;
                if (instance != null)
                {
                    IAcfPou pou = variable.Parent.Parent as IAcfPou;
                    if (pou != null)
                    {
                        IAcfResource resource = pou.Parent as IAcfResource;
                        if (resource != null)
                        {
                            result = result.ToLower();

                            if (multipleProjectMode)
                            {
                                result = resource.FullName.ToLower();
                            }
                            else
                            {
                                result = resource.FullName.Substring(resource.FullName.IndexOf(".") + 1).ToLower();
                            }

                            // The instance name is not part of the result. Variable "X" in POU
                            // "Main" of resource "Proj.Res1" gives "res1.main/x" in single-project
                            // mode.
                            result = result + "." + pou.Name.ToLower() + "/" + variable.Name.ToLower();
                        }
                    }
                }
            }
            catch (ArgumentNullException e)
            {
                Log(e);
            }
            catch (InvalidOperationException e)
            {
                Log(e);
            }
            catch (ArgumentOutOfRangeException e)
            {
                Log(e);
            }
            catch (ArgumentException e)
            {
                Log(e);
            }
            catch (NotSupportedException e)
            {
                Log(e);
            }
            catch (InvalidCastException e)
            {
                Log(e);
            }

            return result;
        }

        /// <summary>
        ///     returns the monitoring values in operator
        /// </summary>
        /// <param name="variable">the element <see cref="IAcfVariable "/></param>
        /// <returns>string</returns>
        internal string GetMonitoringOperatorVariableName(IAcfVariable variable)
        {
            string result = string.Empty;

            try
            {
                IAcfPou pou = null;
                IAcfResource resource = null;

                // The POU is located by AcfUtility.SearchInParent, starting from the variable's
                // Aam viewpoint element rather than from the variable itself.
                pou = AcfUtility.SearchInParent<IAcfPou>(variable.GetViewpoint(AcfViewpoint.Aam) as IAcfElement);
                if (pou != null)
                {
                    // The resource must be the POU's direct parent; otherwise the result stays
                    // empty.
                    resource = pou.Parent as IAcfResource;
                    if (resource != null)
                    {
                        if (multipleProjectMode)
                        {
                            result = resource.FullName.ToLower();
                        }
                        else
                        {
                            result = resource.FullName.Substring(resource.FullName.IndexOf(".") + 1).ToLower();
                        }
                        // Gives resource.pou/variable with no instance segment, for example
                        // "res1.main/__x" for a variable named "__X".
                        result = result + "." + pou.Name.ToLower() + "/" + variable.Name.ToLower();
                    }
                }
            }
            catch (ArgumentNullException e)
            {
                Log(e);
            }
            catch (InvalidOperationException e)
            {
                Log(e);
            }
            catch (ArgumentOutOfRangeException e)
            {
                Log(e);
            }
            catch (ArgumentException e)
            {
                Log(e);
            }
            catch (NotSupportedException e)
            {
                Log(e);
            }
            catch (InvalidCastException e)
            {
                Log(e);
            }

            return result;
        }

        /// <summary>
        /// returns the monitoring variable name
        /// </summary>
        /// <param name="monitoringSubscription">the Monitoring Subscription</param>
        /// <returns>string</returns>
        internal string GetMonitoringVariableName(Isa5MonitoringSubscription monitoringSubscription)
        {
            // A null Variable returns this empty value without any exception. Every other path
            // assigns a base name and may then extend it.
            string result = string.Empty;

            try
            {
                if (monitoringSubscription.Variable != null)
                {
                    // First case: the variable sits directly under another variable and has a POU
                    // among its thread elements. That makes it an instance member, and the
                    // instance name prefix picks the builder.
                    if (monitoringSubscription.Variable.Parent != null && monitoringSubscription.Variable.Parent is IAcfVariable && monitoringSubscription.Variable.GetThreadElements<IAcfPou>().Any())
                    {
                        IAcfVariable instance = monitoringSubscription.Variable.Parent as IAcfVariable;
                        //Automatic variable name contains __
                        if (instance != null && instance.Name.StartsWith("__"))
                        {
                            result = this.GetMonitoringAutomaticInstanceVariableName(monitoringSubscription.Variable);
                        }
                        else
                        {
                            result = this.GetMonitoringLocalInstanceVariableName(monitoringSubscription.Variable);
                        }
                    }
                    else if (monitoringSubscription.Variable.GetThreadElements<IAcfPou>().Count() == 0)
                    {
                        if (multipleProjectMode)
                        {
                            result = monitoringSubscription.Variable.FullName.ToLower();                            
                        }
                        else
                        {
                            result = monitoringSubscription.Variable.FullName.Substring(monitoringSubscription.Variable.FullName.IndexOf(".") + 1).ToLower();
                        }

                        // Looks for an owning instance and its resource. When either is missing,
                        // or the instance is not a step, the full-name value from above stays.
                        IAcfVariable instance = monitoringSubscription.Variable.Parent.GetThreadElements<IAcfVariable>().FirstOrDefault();
                        if (instance != null)
                        {
                            IAcfResource resource = instance.GetThreadElements<IAcfResource>().FirstOrDefault();
                            if (resource != null)
                            {
                                if (instance.DataType is IAcfStep)
                                {
                                    result = result.ToLower();
                                    if (multipleProjectMode)
                                    {
                                        result = resource.FullName.ToLower();
                                    }
                                    else
                                    {
                                        result = resource.FullName.Substring(resource.FullName.IndexOf(".") + 1).ToLower();
                                    }

                                    // Takes the instance full name after the first occurrence of
                                    // the resource name plus one more character. For instance
                                    // "Proj.Res1.Seq.Step1" in resource "Res1" this gives
                                    // "seq.step1".
                                    string resourceName = instance.FullName.Substring(instance.FullName.IndexOf(resource.Name) + resource.Name.Length + 1).ToLower();
                                    // "seq.step1" becomes "seq.__Step1", so the result is
                                    // "res1.seq.__Step1.x". A path without a dot, such as "step1",
                                    // gives "res1.step1.x".
                                    if (resourceName.LastIndexOf('.') == -1)
                                    {
                                        result = result + "." + resourceName + "." + monitoringSubscription.Variable.Name.ToLower();
                                    }
                                    else
                                    {
                                        result = result + "." + resourceName.Remove(resourceName.LastIndexOf('.')) + ".__" + instance.Name + "." + monitoringSubscription.Variable.Name.ToLower();
                                    }
                                }
                            }
                        }                        
                    }
                    else
                    {
                        // Third case: a POU is present, but the direct parent is not a variable.
                        // Names starting with "__" use the operator form; all others go to
                        // GetMonitoringLocalVariableName.
                        result = monitoringSubscription.Variable.Name.StartsWith("__") ? this.GetMonitoringOperatorVariableName(monitoringSubscription.Variable) : this.GetMonitoringLocalVariableName(monitoringSubscription.Variable);              
                    }

                    // Once the base name is built, structure and array data types may add a field
                    // or element suffix. Other types leave the name unchanged.
                    switch (monitoringSubscription.Variable.DataType.StandardDataType)
                    {
                        case AcfStandardDataType.Structure:
                            var structure = monitoringSubscription.Variable.DataType as Isa5DefinitionType;
                            if (structure != null)
                            {
                                // FieldToDisplay is used as a 1-based index into the flattened
                                // leaf paths from GetFields, and zero or less falls back to the
                                // first leaf. The subscription data type is then set from the
                                // top-level field at that index. An index past the flattened list
                                // throws ArgumentOutOfRangeException, which is logged and leaves
                                // the name without a field suffix.
                                if (structure.FieldToDisplay > 0)
                                {
                                    result = result + "." + ((ArrayList)GetFields(structure.Fields, null))[structure.FieldToDisplay - 1].ToString().ToLower();
                                    monitoringSubscription.SetDataTypeCore(structure.Fields[structure.FieldToDisplay - 1].DataType);
                                }
                                else if (structure.Fields.Count > 0)
                                {
                                    result = result + "." + ((ArrayList)GetFields(structure.Fields, null))[0].ToString().ToLower();
                                    monitoringSubscription.SetDataTypeCore(structure.Fields[0].DataType);
                                }
                            }
                            break;
                        
                        case AcfStandardDataType.Array:
                            var arrayType = monitoringSubscription.Variable.DataType as IAcfArrayType;
                            if (arrayType != null)
                            {
                                // Appends each dimension's lower bound, so an array with
                                // dimensions 1..10 and 0..3 gets "[1][0]", which addresses its
                                // first element.
                                result = arrayType.ArrayDimensions.Aggregate(result, (current, arrayDimension) => current + "[" + arrayDimension.Lower + "]");

                                // When the array type also exposes fields, the first field's type
                                // is checked for a definition type, and its leaf path is appended
                                // as for structures. The subscription data type is not changed in
                                // this branch.
                                var fieldItf = arrayType as IAcfFieldCollectionProvider;
                                if (fieldItf != null && fieldItf.Fields.Count > 0)
                                {
                         
                                    var field = fieldItf.Fields[0].DataType as Isa5DefinitionType;
                                    if (field != null)
                                    {
                                        if (field.FieldToDisplay > 0)
                                        {
                                            result = result + "." + ((ArrayList)GetFields(field.Fields, null))[field.FieldToDisplay - 1].ToString().ToLower();
                                        }
                                        else if (field.Fields.Count > 0)
                                        {
                                            string dummy = ((ArrayList)GetFields(field.Fields, null))[0].ToString().ToLower();
                                            // The dot is left out when the leaf path already
                                            // contains "[", so a leaf named "[1]" joins directly
                                            // as "...[0][1]". In the FieldToDisplay branch above,
                                            // the dot is always added.
                                            result = result + (dummy.IndexOf("[") == -1 ? "." : "") + dummy;
                                        }
                                    }
                                }
                            }
                            break;
                    }

                    // Every "._" in the name is replaced, so "res1._x" becomes "res1.directly
                    // represented variables._x".
                    if (monitoringSubscription.Variable.Kind == AcfVariableKind.VarDirectlyRepresented)
                    {
                        result = result.Replace("._", ".directly represented variables._");
                    }
                }
            }
            catch (ArgumentNullException e)
            {
                Log(e);
            }
            catch (InvalidOperationException e)
            {
                Log(e);
            }
            catch (ArgumentOutOfRangeException e)
            {
                Log(e);
            }
            catch (ArgumentException e)
            {
                Log(e);
            }
            catch (NotSupportedException e)
            {
                Log(e);
            }
            catch (InvalidCastException e)
            {
                Log(e);
            }


            return result;
        }

        /// <summary>
        /// Flattens a field collection into the dotted paths of its leaf fields, in declaration
        /// order. It recurses into any field whose type is an Isa5DefinitionType with at least one
        /// field. For fields A and B, where B has fields C and "[1]", the result is "A", "B.C",
        /// "B[1]". A definition type with no fields is listed as a leaf. Only ArgumentNullException
        /// and NotSupportedException are caught, and the paths collected so far are returned.
        /// </summary>
        private ArrayList GetFields(IAcfCollection<IAcfField> fields, string prefix)
        {
            ArrayList result = new ArrayList();
            try
            {
                for (int i = 0; i < fields.Count; i++)
                {
                    IAcfField item = fields[i];
                    if (item.DataType is Isa5DefinitionType && ((Isa5DefinitionType)item.DataType).Fields.Count > 0)
                    {
                        if (string.IsNullOrEmpty(prefix))
                        {
                            result.AddRange(GetFields(((Isa5DefinitionType)item.DataType).Fields, item.Name));
                        }
                        else
                        {
                            // At the top level the prefix is just the field name. Deeper prefixes
                            // are joined with a dot, unless the child name contains "[", in which
                            // case the child name is appended directly.
                            result.AddRange(GetFields(((Isa5DefinitionType)item.DataType).Fields, prefix + (item.Name.IndexOf("[") == -1 ? "." : "") + item.Name));
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(prefix))
                        {
                            result.Add(item.Name);
                        }
                        else
                        {
                            result.Add(prefix + (item.Name.IndexOf("[") == -1 ? "." : "") + item.Name);
                        }
                    }
                }
            }
            catch (ArgumentNullException e)
            {
                Log(e);
            }
            catch (NotSupportedException e)
            {
                Log(e);
            }

            return result;
        }


        /// <summary>
        /// Builds a monitoring name for a variable whose name holds a dotted instance path, such as
        /// "inst1.x", choosing the form from the supplied data type. Structure and Undefined types
        /// give resource.pou/instance.variable, and arrays give a POU-based path through
        /// GetArrayFullName. Every other type, or any case that produced nothing, uses the
        /// full-name fallback below.
        /// </summary>
        private string GetMonitoringLocalVariableFieldName(IAcfVariable variable, IAcfDataType dataType)
        {
            string monitoringName = string.Empty;
            try
            {
                // The POU is searched from the variable itself. When none is found, only the
                // full-name fallback can produce a name.
                IAcfPou acfPou = AcfUtility.SearchInParent<IAcfPou>(variable);
                if (variable != null)
                {
                    if (acfPou != null)
                    {
                        if (dataType.StandardDataType == AcfStandardDataType.Structure || dataType.StandardDataType == AcfStandardDataType.Undefined)
                        {
                            // The name is split at its last dot, so "fb1.inst1.x" gives instance
                            // "fb1.inst1" and variable "x". A name without a dot makes Substring
                            // throw ArgumentOutOfRangeException, which is logged. The empty name
                            // is then returned, and the fallback is skipped because it sits inside
                            // the same try.
                            string pouInstanceName = variable.Name.Substring(0, variable.Name.LastIndexOf("."));
                            string variableName = variable.Name.Substring(variable.Name.LastIndexOf(".") + 1, variable.Name.Length - variable.Name.LastIndexOf(".") - 1);
                            // The resource is the parent of the POU's Aam viewpoint element, not
                            // of the POU itself. If that viewpoint is not an IAcfElement, the cast
                            // throws InvalidCastException, which is logged.
                            IAcfResource resource = ((IAcfElement)((IAcfViewpointProvider)acfPou).GetViewpoint(AcfViewpoint.Aam)).Parent as IAcfResource;
                            if (resource != null)
                            {

                                if (multipleProjectMode)
                                {
                                    monitoringName = resource.FullName;                                    
                                }
                                else
                                {
                                    monitoringName = resource.FullName.Substring(resource.FullName.IndexOf(".") + 1);    
                                }

                                // Lowercased on the next line, this gives for example
                                // "res1.main/fb1.inst1.x".
                                monitoringName = monitoringName + "." + acfPou.Name + "/" + pouInstanceName.ToLower() + "." + variableName;
                                monitoringName = monitoringName.ToLower();
                            }
                        }
                        else if (dataType.StandardDataType == AcfStandardDataType.Array)
                        {
                            if (multipleProjectMode)
                            {
                                // Array names start from the POU full name rather than the
                                // resource name. In single-project mode it is trimmed of its first
                                // segment.
                                monitoringName = acfPou.FullName;
                            }
                            else
                            {
                                monitoringName = acfPou.FullName.Substring(acfPou.FullName.IndexOf(".") + 1);                                
                            }

                            monitoringName = GetArrayFullName(dataType, monitoringName, variable.Name);
                            monitoringName = monitoringName.ToLower();
                        }
                    }

                    // Compile all local variables in txp file, 
                    // So we require search in TXP file with variable name without instance folder in adding monitoring
                    if (string.Compare(monitoringName, string.Empty, true, CultureInfo.InvariantCulture) == 0)
                    {
                        // The compare is true only for an empty name, which means neither typed
                        // branch produced a value.
                        if (multipleProjectMode)
                        {
                            monitoringName = variable.FullName;
                        }
                        else
                        {
                            monitoringName = variable.FullName.Substring(variable.FullName.IndexOf(".") + 1);    
                        }

                        if (acfPou != null)
                        {
                            // With a POU, the last dotted segment of the trimmed full name is
                            // replaced by "/" plus the variable name. "Proj.Res1.Main.X" becomes
                            // "Res1.Main/X", then "res1.main/x". A trimmed name without any dot
                            // makes Substring throw; the exception is logged and that name is
                            // returned without the slash and without lowercasing.
                            string pouPath = monitoringName.Substring(0, monitoringName.LastIndexOf('.'));
                            monitoringName = pouPath + "/" + variable.Name;
                        }

                        monitoringName = monitoringName.ToLower();
                    }

                    if (variable.Kind == AcfVariableKind.VarDirectlyRepresented)
                    {
                        // Same directly represented rewrite as in GetMonitoringVariableName,
                        // applied to whichever form was produced.
                        monitoringName = monitoringName.Replace("._", ".directly represented variables._");
                    }
                }
            }
            catch (ArgumentNullException e)
            {
                Log(e);
            }
            catch (InvalidOperationException e)
            {
                Log(e);
            }
            catch (ArgumentOutOfRangeException e)
            {
                Log(e);
            }
            catch (ArgumentException e)
            {
                Log(e);
            }
            catch (NotSupportedException e)
            {
                Log(e);
            }
            catch (InvalidCastException e)
            {
                Log(e);
            }

            return monitoringName;
        }

        /// <summary>
        /// Rewrites the subscript of an array variable name. The text between the last "[" and the
        /// last "]" is passed with the array data type to GetSpacesString, and its output becomes
        /// the new subscript. For path "Res1.Main" and name "Arr[3]", the result is
        /// "Res1.Main/Arr[", then GetSpacesString's output for "3", then "]". A name lacking "[" or
        /// "]" makes Substring throw ArgumentOutOfRangeException, which is logged and leaves the
        /// result empty.
        /// </summary>
        private string GetArrayFullName(IAcfDataType dataType, string variablePath, string variableName)
        {
            string result = String.Empty;
            try
            {
                string spaceString = variableName.Substring(variableName.LastIndexOf("[") + 1, variableName.LastIndexOf("]") - variableName.LastIndexOf("[") - 1);
                result = variablePath + "/" + variableName.Substring(0, variableName.LastIndexOf("[")) + "[" +
                         GetSpacesString(dataType, spaceString) + "]";
            }
            catch (ArgumentNullException e)
            {
                Log(e);
            }
            catch (ArgumentOutOfRangeException e)
            {
                Log(e);
            }

            return result;
        }

        #endregion
    }
}
