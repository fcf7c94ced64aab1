/*
 * Turns a comma-separated complex initial value into one sub-value per field, and turns those
 * sub-values back into a compact string. Setting the text strips a leading SFC comma, stores it,
 * parses it into sub-values and then replaces it with their re-encoded form, so the stored text is
 * always the normalized version. A field whose type is complex gets a nested Isa5ComplexBodyValue
 * built the same way; other fields get an Isa5SimpleBodyValue. The notation uses "n(x)" to repeat
 * x n times and "(x)" to wrap a nested value. Quotes protect commas and parentheses from
 * splitting. Static helpers also build default initial strings from data types by recursion.
 */
namespace ZalveLia.ObviFen.Control
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Security.Permissions;
    using System.Text;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.DataImport;
    using ZalveLia.Acf.VsxBase.Utility;
    using ZalveLia.ObviFen.ComponentModel;
    using ZalveLia.ObviFen.Utilities;
    using ZalveLia.ObviFen.Viewpoints.Dictionary;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    [TypeDescriptionProvider(typeof(TypeDescriptionProviderProxy))]
    public class Isa5ComplexBodyValue : Isa5SimpleBodyValue, IAcfComplexValue, IAcfValueCollectionProvider, IIsa5StringValueSynchronizer
    {
        /// <summary>
        /// One validator instance is shared by every complex value and is returned by
        /// CreateValidatorCore.
        /// </summary>
        private static readonly Isa5ComplexBodyValueValidator ComplexBodyValueValidator = new Isa5ComplexBodyValueValidator();

        /// <summary>
        /// The fields fix how many sub-values exist and in what order; text with more tokens is cut
        /// down and text with fewer is padded.
        /// </summary>
        private readonly IAcfCollection<IAcfField> _fields;

        /// <summary>
        /// Cached sub-values; null means the Values getter rebuilds them from the current text.
        /// </summary>
        private IAcfCollection<IAcfValue> _values;

        /// <summary>
        /// Pairs the fields with Values by position. A field past the end of Values gets a fresh
        /// empty simple value that is not stored in the cache.
        /// </summary>
        public IDictionary<IAcfField, IAcfValue> FieldsAndValues
        {
            get
            {
                var result = new Dictionary<IAcfField, IAcfValue>();
                int index = 0;
                foreach (var @field in this._fields)
                {
                    result.Add(@field, index < this.Values.Count ? this.Values[index] : new Isa5SimpleBodyValue(null, @field)
                    {
                        ValidateDataType = this._validateDataType,
                        DataTypeToUseForValidation = this._dataTypeToUseForValidation,
                        ApplyStringFormat = this.ApplyStringFormat
                    });
                    index += 1;
                }
                return result;
            }
        }

        /// <summary>
        /// For SFC, the leading comma is removed before the text reaches the base constructor;
        /// IsSfc makes later sets and ToString do the same handling.
        /// </summary>
        public Isa5ComplexBodyValue(string textValue, IAcfCollection<IAcfField> fields, bool isForComplexWiring = false, IAcfDataType dataType = null, Isa5Language language = Isa5Language.None)
            : base(language == Isa5Language.SFC ? PreProcessSfcStringValue(textValue) : textValue)
        {
            this._fields = fields;
            this.IsForComplexWiring = isForComplexWiring;
            this.DataType = dataType;
            this.IsSfc = language == Isa5Language.SFC;
        }

        /// <summary>
        /// Removes only one leading comma, so ",,a" becomes ",a"; an empty string is returned
        /// unchanged.
        /// </summary>
        private static string PreProcessSfcStringValue(string valueFromMdb)
        {
            var result = valueFromMdb;
            if (valueFromMdb.Length > 0 && valueFromMdb[0] == ',')
            {
                result = valueFromMdb.Remove(0, 1);
            }
            return result;
        }

        protected bool IsSfc { get; set; }

        /// <summary>
        /// Order matters: strip the comma, drop the cached sub-values, store the raw text, parse
        /// it, then overwrite it with the normalized encoding.
        /// </summary>
        protected override void SetStringValueCore(string stringValue)
        {
            if (this.IsSfc)
            {
                stringValue = PreProcessSfcStringValue(stringValue);
            }
            this._values = null;
            base.SetStringValueCore(stringValue);
            this.InitializeSubValues();
            // Replaces the raw text with the encoding of the parsed values. For example, three
            // simple sub-values whose text is 1 turn "1,1,1" into "3(1)".
            this.SynchronizeStringValue();
            // This reads the base class's flag rather than this class's override, which always
            // returns false.
            if (base.ValidateDataType)
            {
                base.Validator.Validate(this);
            }
        }

        /// <summary>
        /// Rebuilds the cache from StringValue and returns it, so the Values getter can fill the
        /// cache lazily in one expression.
        /// </summary>
        private IAcfCollection<IAcfValue> InitializeSubValues()
        {
            this._values = CreateSubValues(this.StringValue);
            this.PostInitializeChild(this._values);
            return this._values;
        }

        /// <summary>
        /// Example: with fields a, b and c and the text "2(5)", decoding gives 5 and 5, padding
        /// adds an empty string, and the result is three values with the texts 5, 5 and empty.
        /// </summary>
        private IAcfCollection<IAcfValue> CreateSubValues(string complexValue)
        {
            var result = new Isa5Collection<IAcfValue>();
            var values = new List<string>();

            DecodeComplexString(values, complexValue);
            while (values.Count > _fields.Count)
            {
                values.RemoveAt(values.Count - 1);
            }
            while (values.Count < _fields.Count)
            {
                values.Add(String.Empty);
            }

            var index = 0;
            foreach (var field in this._fields)
            {
                var stringValue = values[index++];
                IAcfValue value = null;
                // Complex field types yield a nested value over the type's own fields; a POU type
                // also passes its language, so nested SFC text gets the same comma handling.
                if (field.DataType.IsComplexType)
                {
                    IAcfCollection<IAcfField> children = ((IAcfFieldCollectionProvider)field.DataType).Fields;
                    Isa5Language language = Isa5Language.None;
                    if (field.DataType is IIsa5Pou)
                    {
                        language = (field.DataType as IIsa5Pou).Language;
                    }
                    value = new Isa5ComplexBodyValue(stringValue, children, this.IsForComplexWiring, this.DataType, language)
                    {
                        ValidateDataType = this._validateDataType,
                        DataTypeToUseForValidation = this._dataTypeToUseForValidation,
                        ApplyStringFormat = this.ApplyStringFormat
                    };
                }
                else
                {
                    // The value starts empty; its real text is assigned below with validation
                    // switched off.
                    var fieldValue = new Isa5SimpleBodyValue(String.Empty, field, this.IsForComplexWiring)
                    {
                        ValidateDataType = this._validateDataType,
                        DataTypeToUseForValidation = this._dataTypeToUseForValidation,
                        ApplyStringFormat = this.ApplyStringFormat
                    };
                    var oldValidateDataType = fieldValue.ValidateDataType;
                    try
                    {
                        // The value is assigned before its text is set, so the field still gets a
                        // value if setting the text throws.
                        value = fieldValue;
                        fieldValue.ValidateDataType = false;
                        fieldValue.StringValue = stringValue;
                    }
                    catch (InvalidOperationException ex)
                    {
                        var message = ex.Message + " : " + field.FullName + " = " + stringValue;
                        Isa5Logger.Logger.Warn(message);
                        VsOutput.PrintToOutputWindow(message);
                    }
                    finally
                    {
                        // Restores the validation flag whether or not setting the text succeeded.
                        fieldValue.ValidateDataType = oldValidateDataType;
                    }
                }
                result.Add(value);
            }
            return result;
        }

        /// <summary>
        /// Run-length encodes the sub-values. Consecutive values are merged into "n(x)" when their
        /// ToString text is equal, the run's value is not an Isa5ComplexBodyValue and IsSameKind
        /// holds. A null or empty input throws ArgumentNullException. Example: texts 1, 1, empty,
        /// empty give "2(1)," after the loop; the empty run at the end is dropped and the trailing
        /// comma is trimmed, so the result is "2(1)".
        /// </summary>
        private static string EncodeComplexString(IAcfCollection<IAcfValue> units)
        {
            if (units == null || units.Count == 0)
            {
                throw new ArgumentNullException();
            }
            // A single value needs no separators; it is parenthesized only when it is a non-empty
            // complex value.
            if (units.Count == 1)
            {
                if (units[0] is IAcfComplexValue && !String.IsNullOrEmpty(units[0].ToString()))
                {
                    return String.Format("({0})", units[0]);
                }
                else
                {
                    return units[0].ToString();
                }
            }

            int nb_repeats = 1;
            IEnumerator<IAcfValue> currentValue = units.GetEnumerator();
            currentValue.MoveNext();
            var currentToken = currentValue.Current;
            var result = new StringBuilder();
            IAcfValue tokenCopy;
            while (currentValue.MoveNext())
            {
                tokenCopy = currentValue.Current;
                if ((tokenCopy.ToString().Equals(currentToken.ToString())) &&
                    !(currentToken is Isa5ComplexBodyValue) &&
                    IsSameKind(currentToken, tokenCopy))
                {
                    nb_repeats += 1;
                }
                else
                {
                    // A single, non-repeated value is written bare, or in parentheses if it is a
                    // non-empty complex value; a repeated one is written as "count(value)". Each
                    // token is followed by a comma.
                    if (nb_repeats <= 1)
                    {
                        if ((currentToken is IAcfComplexValue) && !String.IsNullOrEmpty(currentToken.ToString()))
                        {
                            result.AppendFormat("({0})", currentToken);
                        }
                        else
                        {
                            result.Append(currentToken.ToString());
                        }
                        result.Append(",");
                    }
                    else
                    {
                        result.AppendFormat("{0}({1})", nb_repeats, currentToken);
                        result.Append(",");
                    }
                    currentToken = tokenCopy;
                    nb_repeats = 1;
                }
            }
            // The last run is written only if its text is non-empty, so trailing empty values add
            // nothing.
            if (!String.IsNullOrEmpty(currentToken.ToString()))
            {
                if (nb_repeats <= 1)
                {
                    if ((currentToken is IAcfComplexValue) && !String.IsNullOrEmpty(currentToken.ToString()))
                    {
                        result.AppendFormat("({0})", currentToken);
                    }
                    else
                    {
                        result.Append(currentToken.ToString());
                    }
                }
                else
                {
                    result.AppendFormat("{0}({1})", nb_repeats, currentToken);
                }
            }
            if (result.Length == 0)
            {
                return String.Empty;
            }

            var complexString = result.ToString();
            // Commas left by empty values at the end are trimmed, so the output never ends with a
            // separator.
            complexString = complexString.TrimEnd(',');
            return complexString;
        }


        /// <summary>
        /// The older string-based encoder works from the data type's fields. A type with no fields
        /// returns an empty string before units are checked. When compactNotation is false, nothing
        /// is merged, and empty tokens are never merged. A parenthesis wrapper depends on whether
        /// the field type the enumerator currently points to is complex.
        /// </summary>
        [Obsolete("Use Isa5ComplexBodyValue to manipulate complex string ")]
        public static string EncodeComplexString(IAcfDataType dataType, IList<string> units, bool compactNotation = true)
        {
            var fields = ((IAcfFieldCollectionProvider)dataType).Fields;
            var fieldEnumerator = fields.GetEnumerator();
            if (!fieldEnumerator.MoveNext())
            {
                return string.Empty;
            }
            if (units == null || units.Count == 0)
            {
                throw new ArgumentNullException();
            }
            if (units.Count == 1)
            {
                if (fieldEnumerator.Current.DataType.IsComplexType && !String.IsNullOrEmpty(units[0]))
                {
                    return String.Format("({0})", units[0]);
                }
                else
                {
                    return units[0];
                }
            }

            fieldEnumerator.Reset();
            int nb_repeats = 1;
            IEnumerator<string> currentValue = units.GetEnumerator();
            currentValue.MoveNext();
            string currentToken = currentValue.Current;
            var result = new StringBuilder();
            string tokenCopy;
            IAcfField field = fieldEnumerator.Current;
            while (fieldEnumerator.MoveNext())
            {
                // Once units run out, the remaining fields are compared against an empty string,
                // so the walk is driven by the fields rather than by the count of units.
                tokenCopy = string.Empty;
                if (currentValue.MoveNext())
                {
                    tokenCopy = currentValue.Current;
                }
                field = fieldEnumerator.Current;

                if (compactNotation && (!String.IsNullOrEmpty(currentToken)) && (tokenCopy.Equals(currentToken)))
                {
                    nb_repeats += 1;
                }
                else
                {
                    if (nb_repeats <= 1)
                    {
                        if (field.DataType.IsComplexType && !String.IsNullOrEmpty(currentToken))
                        {
                            result.AppendFormat("({0})", currentToken);
                        }
                        else
                        {
                            result.Append(currentToken);
                        }
                        result.Append(",");
                    }
                    else
                    {
                        result.AppendFormat("{0}({1})", nb_repeats, currentToken);
                        result.Append(",");
                    }
                    currentToken = tokenCopy;
                    nb_repeats = 1;
                }
            }
            if (!String.IsNullOrEmpty(currentToken))
            {
                if (nb_repeats <= 1)
                {
                    if (field.DataType.IsComplexType && !String.IsNullOrEmpty(currentToken))
                    {
                        result.AppendFormat("({0})", currentToken);
                    }
                    else
                    {
                        result.Append(currentToken);
                    }
                }
                else
                {
                    result.AppendFormat("{0}({1})", nb_repeats, currentToken);
                }
            }
            if (result.Length == 0)
            {
                return String.Empty;
            }

            var complexString = result.ToString();

            // Repeats both trims until neither changes the string. For example, "2(1),3()" loses
            // "3()" and then its trailing comma, leaving "2(1)".
            do
            {
            }
            while (RemoveInitialValueTrailerComma(ref complexString) || RemoveInitialValueTrailerEmptyCompactExpression(ref complexString));
            return complexString;
        }

        /// <summary>
        /// Builds a default initial string by recursing into element and member types; scalar types
        /// return sUnit unchanged. Example: an array with three elements whose default is 0
        /// produces three units of 0, which the encoder can merge into the "n(x)" form.
        /// </summary>
        public static string GetDefaultComplexString(IAcfDataType dataType, string sUnit)
        {
            var units = new List<string>();
            switch (dataType.StandardDataType)
            {
                case AcfStandardDataType.Array:
                    var arrayType = (IIsa5ArrayType)dataType;
                    var initialValue = GetDefaultComplexString(arrayType.ElementDataType, sUnit);
                    // With a single element there is nothing to repeat; only a complex element is
                    // wrapped in parentheses.
                    if (arrayType.Fields.Count > 1)
                    {
                        for (int i = 0; i < arrayType.Fields.Count; i++)
                        {
                            units.Add(initialValue);
                        }
                        initialValue = EncodeComplexString(dataType, units);
                    }
                    else if (arrayType.ElementDataType.IsComplexType)
                    {
                        initialValue = String.Format("({0})", initialValue);
                    }
                    return initialValue;
                case AcfStandardDataType.Structure:
                    var structureType = (IAcfStructureType)dataType;
                    // Stays true only when no member type is complex, and is passed as
                    // compactNotation, so structures with complex members are never merged.
                    bool singleValueAndNotComplex = true;
                    foreach (IIsa5StructureField field in structureType.Fields)
                    {
                        units.Add(GetDefaultComplexString(field.DataType, sUnit));
                        if (field.DataType.IsComplexType)
                        {
                            singleValueAndNotComplex = false;
                        }
                    }
                    return EncodeComplexString(dataType, units, singleValueAndNotComplex);
                case AcfStandardDataType.FunctionBlock:
                    var functionBlockType = (IAcfStructureType)dataType;
                    singleValueAndNotComplex = true;
                    foreach (IIsa5FunctionBlockField field in functionBlockType.Fields)
                    {
                        units.Add(GetDefaultComplexString(field.DataType, sUnit));
                        if (field.DataType.IsComplexType)
                        {
                            singleValueAndNotComplex = false;
                        }
                    }
                    if(units.Count == 0)
                    {
                        // Unit count == 0 may occurs when dealing with GRAFCET 
                        // variables
                        return sUnit;
                    }
                    return EncodeComplexString(dataType, units, singleValueAndNotComplex);
                default:
                    return sUnit;
            }
        }

        /// <summary>
        /// This function removes the final coma of the complex string. If such  
        /// a caracter is forgotten, the dataimport function gets, for example,
        /// array of 3 of real and set rews, real, yields, real. 
        /// Causing torvodex-functionning in the contraller. We want to avoid
        /// this problem...
        /// 
        /// NOTE : we may have this problem also in a structure.
        /// </summary>
        /// <param name="initialValue"></param>
        private static bool RemoveInitialValueTrailerComma(ref string initialValue)
        {
            // Returns true only when at least one comma was trimmed, which tells the loop in
            // EncodeComplexString to try again; a null or empty string is left alone.
            bool comaWasRemoved = false;
            if (!(String.IsNullOrEmpty(initialValue)))
            {
                // TrimEnd removes every trailing comma at once, so "a,," becomes "a".
                string copyString = initialValue.TrimEnd(',');
                comaWasRemoved = copyString != initialValue;
                initialValue = copyString;
            }
            return comaWasRemoved;
        }

        /// <summary>
        /// Drops the last three characters when the text ends in "()" and is at least three long,
        /// so "1,2()" becomes "1,", whose comma the other trim then removes.
        /// </summary>
        private static bool RemoveInitialValueTrailerEmptyCompactExpression(ref string initialValue)
        {
            bool result = false;
            if(!String.IsNullOrEmpty(initialValue))
            {
                if(initialValue.Length >= 3)
                {
                    if(initialValue.EndsWith("()"))
                    {
                        result = true;
                        initialValue = initialValue.Remove(initialValue.Length - 3, 3);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Restricts merging only when both values are simple. A function-block field never matches
        /// a field that is not a function-block field. Two function-block fields differ only when
        /// both have adaptee variables whose Kind differs. Every other pair counts as the same
        /// kind.
        /// </summary>
        private static bool IsSameKind(IAcfValue currentValue, IAcfValue nextValue)
        {
            bool result = true;
            if ((currentValue is Isa5SimpleBodyValue) && (nextValue is Isa5SimpleBodyValue))
            {
                var currentFunctionBlockField = (currentValue as Isa5SimpleBodyValue).AssociatedField as IIsa5FunctionBlockField;
                var nextFunctionBlockField = (nextValue as Isa5SimpleBodyValue).AssociatedField as IIsa5FunctionBlockField;
                if ((currentFunctionBlockField != null) && (nextFunctionBlockField == null))
                {
                    result = false;
                }
                else if ((nextFunctionBlockField != null) && (currentFunctionBlockField == null))
                {
                    result = false;
                }
                else if ((currentFunctionBlockField != null) && (nextFunctionBlockField != null))
                {
                    if ((currentFunctionBlockField.AdapteeVariable != null) && (nextFunctionBlockField.AdapteeVariable != null))
                    {
                        if (currentFunctionBlockField.AdapteeVariable.Kind != nextFunctionBlockField.AdapteeVariable.Kind)
                        {
                            result = false;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Appends tokens to units without clearing it first. Empty or null text returns before
        /// units is checked, so a null list only throws when there is text. Example: "1,2(a),(3,4)"
        /// adds 1, a, a and "3,4". Between commas, an empty token is added as an empty string, but
        /// an empty final token is not, so "a,," gives a and an empty string.
        /// </summary>
        public static void DecodeComplexString(IList<string> units, string composed)
        {
            if (string.IsNullOrEmpty(composed))
            {
                return;
            }
            if (units == null)
            {
                throw new ArgumentNullException();
            }
            int n = composed.Length;
            char ch;
            int expression_depth = 0;
            bool verbatim = false;
            var current = string.Empty;
            var numStr = string.Empty;

            for (int indChar = 0; indChar < n; indChar++)
            {
                ch = composed[indChar];
                switch (ch)
                {
                    case ',':
                        // Commas inside quotes or inside parentheses belong to the current token
                        // rather than separating tokens.
                        if (verbatim || expression_depth > 0)
                        {
                            current += ch;
                        }
                        else
                        {
                            if (numStr.Length == 0)
                            {
                                current = current.Trim();
                                units.Add(current);
                            }
                            else
                            {
                                // The text before the outer parenthesis is the repeat count; if it
                                // is not an integer, Int32.Parse throws FormatException.
                                for (int k = Int32.Parse(numStr); k > 0; --k)
                                {
                                    current = current.Trim();
                                    units.Add(current);
                                }
                            }
                            current = string.Empty;
                            numStr = string.Empty;
                            // Depth is reset at each top-level separator.
                            expression_depth = 0;
                        }
                        break;
                    case '(':
                        if (verbatim)
                        {
                            current += ch;
                        }
                        else
                        {
                            // Only the outermost parenthesis is consumed; inner ones stay in the
                            // token so that nested values can be decoded later by their own
                            // complex value.
                            if (expression_depth > 0)
                            {
                                current += ch;
                            }
                            else
                            {
                                // Text collected before an outer "(" becomes the repeat count, and
                                // the token starts again empty.
                                numStr = current.Trim();
                                current = string.Empty;
                            }
                            ++expression_depth;
                        }
                        break;
                    case ')':
                        if (verbatim)
                        {
                            current += ch;
                        }
                        else
                        {
                            // The outermost closing parenthesis is dropped; inner ones are kept.
                            expression_depth -= 1;
                            if (expression_depth > 0)
                            {
                                current += ch;
                            }
                        }
                        break;
                    case '\'':
                        if (verbatim)
                        {
                            // Inside a quote, another quote ends the quoted text unless the
                            // character before it is '$', so "$'" stays quoted; the quote itself
                            // is always kept in the token.
                            verbatim = (composed[indChar - 1] == '$');
                        }
                        else
                        {
                            verbatim = true;
                        }
                        current += ch;
                        break;
                    default:
                        current += ch;
                        break;
                }
            }

            // We must not forget the last token
            if (numStr.Length == 0)
            {
                // A final token is added only if it is non-empty or a repeat count is pending, so
                // a trailing comma adds no extra unit.
                if (current.Length != 0)
                {
                    current = current.Trim();
                    units.Add(current);
                }
            }
            else
            {
                for (int k = Int32.Parse(numStr); k > 0; --k)
                {
                    current = current.Trim();
                    units.Add(current);
                }
            }
        }

        protected override IAcfValidator CreateValidatorCore()
        {
            return ComplexBodyValueValidator;
        }

        /// <summary>
        /// Fills the cache lazily from the current text on first access, or after a set has cleared
        /// it.
        /// </summary>
        public IAcfCollection<IAcfValue> Values
        {
            get
            {
                return this._values ?? this.InitializeSubValues();
            }
        }

        /// <summary>
        /// This class's ValidateDataType is always false and Values never returns null, so in
        /// practice the encoding runs only when there is at least one sub-value. That avoids the
        /// ArgumentNullException EncodeComplexString throws for an empty list, and zero fields give
        /// an empty string.
        /// </summary>
        public void SynchronizeStringValue()
        {
            var value = string.Empty;
            if (this.ValidateDataType || this.Values == null || this.Values.Count != 0)
            {
                value = EncodeComplexString(this.Values);
            }
            // Stores the text through the base class; calling this class's SetStringValueCore
            // would parse again and call this method again without end.
            base.SetStringValueCore(value);
        }

        /// <summary>
        /// At this level the flag always reads false; the backing field _validateDataType is still
        /// passed on to the sub-values.
        /// </summary>
        internal override bool ValidateDataType
        {
            get { return false; }
        }

        public override IAcfDataType DataTypeToUseForValidation
        {
            get { return null; }
        }

        /// <summary>
        /// Flattens the tree into leaf simple values keyed by path, recursing into nested complex
        /// values. A member b inside field a is yielded as "a.b". Results are produced lazily as
        /// the caller iterates.
        /// </summary>
        public IEnumerable<KeyValuePair<string, Isa5SimpleBodyValue>> EnumerateMembers(string parentPath = null)
        {
            foreach (var fieldsAndValue in this.FieldsAndValues)
            {
                var subComplexValue = fieldsAndValue.Value as Isa5ComplexBodyValue;
                if (subComplexValue != null)
                {
                    var fullPath = FullPath(parentPath, fieldsAndValue.Key.Name);
                    foreach (var pair in subComplexValue.EnumerateMembers(fullPath))
                    {
                        yield return pair;
                    }
                }
                else
                {
                    var simpleValue = fieldsAndValue.Value as Isa5SimpleBodyValue;
                    if (simpleValue != null)
                    {
                        var fullPath = FullPath(parentPath, fieldsAndValue.Key.Name);
                        yield return new KeyValuePair<string, Isa5SimpleBodyValue>(fullPath, simpleValue);
                    }
                }
            }
        }

        /// <summary>
        /// A null parent gives the name alone, a parent starting with "[" is joined directly ("[0]"
        /// and x give "[0]x"), and any other parent is joined with a dot ("s.x").
        /// </summary>
        private static string FullPath(string parentPath, string name)
        {
            string result = name;
            if (parentPath != null)
            {
                if (parentPath.StartsWith("["))
                {
                    result = parentPath + name;
                }
                else
                {
                    result = parentPath + "." + name;
                }
            }
            return result;
        }

        /// <summary>
        /// For non-empty SFC values, puts back the leading comma that PreProcessSfcStringValue
        /// removed on input.
        /// </summary>
        public override string ToString()
        {
            var result = base.ToString();
            if (this.IsSfc && !string.IsNullOrEmpty(result))
            {
                result = result.Insert(0, ",");
            }
            return result;
        }
    }
}
