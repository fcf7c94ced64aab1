using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Xml;
using System.Xml.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.DataImport;
using ZalveLia.DotNet.Util;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    /// <summary>
    /// Base for a typed wrapper over one XElement; properties read and write attributes or child
    /// elements named after the calling property, so renaming a property changes the XML name it
    /// maps to.
    /// </summary>
    public abstract class XmlBase
    {
        #region Constants

        public const string DXML_FILE_VERSION_200_0 = "200.00.000";
        public const string DXML_FILE_VERSION_200_1 = "200.00.001";
        public const string DXML_FILE_VERSION_200_2 = "200.00.002";
        public const string DXML_FILE_VERSION_CURRENT = DXML_FILE_VERSION_200_2;

        #endregion
        /// <summary>
        /// Parsed from the string constants; Version accepts "200.00.002" as major 200, minor 0,
        /// build 2, so leading zeros in the parts are not kept when compared or printed.
        /// </summary>
        public static Version FILE_VERSION_200_0 = new Version(DXML_FILE_VERSION_200_0);
        public static Version FILE_VERSION_200_1 = new Version(DXML_FILE_VERSION_200_1);
        public static Version FILE_VERSION_200_2 = new Version(DXML_FILE_VERSION_200_2);
        public static Version FILE_VERSION_CURRENT = new Version(DXML_FILE_VERSION_CURRENT);

        #region Fields

        private XElement _element;

        #endregion

        #region Public member
        /// <summary>
        /// Gets the name of the element.
        /// </summary>
        public abstract string ElementName { get; }

        /// <summary>
        /// Gets or sets the element.
        /// </summary>
        /// <value>The element.</value>
        public XElement Element
        {
            // Lazily creates an empty element named ElementName, so Element is never null for
            // callers.
            get
            {
                if (this._element == null)
                {
                    this._element = this.CreateElement();
                }

                return this._element;
            }

            set
            {
                // Rejects an element with another name so a wrapper cannot be bound to the wrong
                // node; the names must match exactly, including namespace.
                if ((value != null) && (value.Name != this.ElementName))
                {
                    throw new ArgumentOutOfRangeException(string.Format("The element is a {0} and should be a {1}.", value.Name, this.ElementName));
                }

                // Assigning null does not leave the wrapper empty; it gets a fresh detached
                // element instead.
                this._element = value;
                if (this._element == null)
                {
                    this._element = this.CreateElement();
                }
            }
        }
        /// <summary>
        /// Creates the element.
        /// </summary>
        protected virtual XElement CreateElement()
        {
            return new XElement(this.ElementName);
        }
        #endregion

        #region Public fonctions

        /// <summary>
        /// Write the value related to the element expression
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="expr">The EXPR.</param>
        /// <param name="value">The value.</param>
        public void WriteElement<T>(Expression<Func<T>> expr, T value)
        {
            // Only a plain member access such as () => Name gives a name; any other lambda body is
            // ignored and nothing is written.
            MemberExpression member = expr.Body as MemberExpression;
            if (member != null)
            {
                this.WriteElement(member.Member.Name, value);
            }
        }

        /// <summary>
        /// Write the value in the element with the specified name
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public void WriteElement(string name, object value)
        {
            // The value is converted before lookup; a null value is written as empty text.
            string newValue = this.ConvertValue(value);
            // Element(name) finds only the first direct child with that name, so duplicate
            // children after the first are left untouched.
            XElement element = this.Element.Element(name);
            if (element == null)
            {
                element = new XElement(name, newValue);
                this.Element.Add(element);
            }
            else
            {
                element.Value = newValue;
            }
        }

        /// <summary>
        /// Write the value related to the attribute expression
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="expr">The EXPR.</param>
        /// <param name="value">The value.</param>
        public void WriteAttribute<T>(Expression<Func<T>> expr, T value)
        {
            MemberExpression member = expr.Body as MemberExpression;
            if (member != null)
            {
                this.WriteAttribute(member.Member.Name, value);
            }
        }

        /// <summary>
        /// Write the value in the attribute with the specified name
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public void WriteAttribute(string name, object value)
        {
            // A new attribute is built from the raw value and then rewritten through
            // SetAttributeValue, so the stored text always uses the same invariant formatting as
            // an update.
            XAttribute attribute = this.Element.Attribute(name);
            if (attribute == null)
            {
                attribute = new XAttribute(name, value ?? string.Empty);
                this.Element.Add(attribute);
            }

            this.SetAttributeValue(attribute, value);
        }

        /// <summary>
        /// Sets the value of the attribute
        /// </summary>
        /// <param name="att">The att.</param>
        /// <param name="value">The value.</param>
        private void SetAttributeValue(XAttribute att, object value)
        {
            string newValue = this.ConvertValue(value);
            // Skips the write when the text is unchanged, so no change event is raised on the XML
            // tree for a no-op assignment.
            if (!string.Equals(att.Value, newValue))
            {
                att.SetValue(newValue);
            }
        }

        /// <summary>
        /// Converts the value of the value in the specified type
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The string representation of the value</returns>
        private string ConvertValue(object value)
        {
            string strValue = string.Empty;
            if (value is bool)
            {
                strValue = XmlConvert.ToString((bool)value);
            }
            else if (value is byte)
            {
                strValue = XmlConvert.ToString((byte)value);
            }
            else if (value is char)
            {
                strValue = XmlConvert.ToString((char)value);
            }
            else if (value is DateTime)
            {
                // Unspecified mode writes the date without a time zone offset; ReadElement parses
                // it back with the same mode so the pair round-trips.
                strValue = XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.Unspecified);
            }
            else if (value is DateTimeOffset)
            {
                strValue = XmlConvert.ToString((DateTimeOffset)value);
            }
            else if (value is decimal)
            {
                strValue = XmlConvert.ToString((decimal)value);
            }
            else if (value is double)
            {
                strValue = XmlConvert.ToString((double)value);
            }
            else if (value is Guid)
            {
                strValue = XmlConvert.ToString((Guid)value);
            }
            else if (value is short)
            {
                strValue = XmlConvert.ToString((short)value);
            }
            else if (value is int)
            {
                strValue = XmlConvert.ToString((int)value);
            }
            else if (value is long)
            {
                strValue = XmlConvert.ToString((long)value);
            }
            else if (value is sbyte)
            {
                strValue = XmlConvert.ToString((sbyte)value);
            }
            else if (value is float)
            {
                strValue = XmlConvert.ToString((float)value);
            }
            else if (value is string)
            {
                strValue = (string)value;
            }
            else if (value is TimeSpan)
            {
                strValue = XmlConvert.ToString((TimeSpan)value);
            }
            else if (value is ushort)
            {
                strValue = XmlConvert.ToString((ushort)value);
            }
            else if (value is uint)
            {
                strValue = XmlConvert.ToString((uint)value);
            }
            else if (value is ulong)
            {
                strValue = XmlConvert.ToString((ulong)value);
            }
            else if (value is Enum)
            {
                strValue = value.ToString();
            }
            else if (value != null)
            {
                // Fallback for any other type; it uses the type's TypeConverter with invariant
                // culture.
                TypeConverter converter = TypeDescriptor.GetConverter(value.GetType());
                strValue = converter.ConvertToInvariantString(value);
            }

            return strValue;
        }
        /// <summary>
        /// Converts the string value to the specified type. If an error occured or the type is unknown, the default value will be returned.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value">The value.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>The value</returns>
        public T ConvertValue<T>(string value, T defaultValue)
        {
            // Holds the default until a conversion succeeds, so a caught exception returns the
            // default.
            object convertedValue = defaultValue;
            try
            {
                Type type = typeof(T);

                // Boolean        = Boolean XML data type.
                if (type == typeof(bool))
                {
                    convertedValue = XmlConvert.ToBoolean(value);
                }

                // Integers:
                // Byte           = Unsigned 8-bit integer XML data type.
                else if (type == typeof(byte))
                {
                    convertedValue = XmlConvert.ToByte(value);
                }

                // Int16          = Signed 16-bit integer XML data type.
                else if (type == typeof(short))
                {
                    convertedValue = XmlConvert.ToInt16(value);
                }

                // Int32          = Signed 32-bit integer XML data type.
                else if (type == typeof(int))
                {
                    convertedValue = XmlConvert.ToInt32(value);
                }

                // Int64          = Signed 64-bit integer XML data type.
                else if (type == typeof(long))
                {
                    convertedValue = XmlConvert.ToInt64(value);
                }

                // SByte          = Signed 8-bit integer XML data type.
                else if (type == typeof(sbyte))
                {
                    convertedValue = XmlConvert.ToSByte(value);
                }

                // UInt16         = Unsigned 16-bit integer XML data type.
                else if (type == typeof(ushort))
                {
                    convertedValue = XmlConvert.ToUInt16(value);
                }

                // UInt32         = Unsigned 32-bit integer XML data type.
                else if (type == typeof(uint))
                {
                    convertedValue = XmlConvert.ToUInt32(value);
                }

                // UInt64         = Unsigned 64-bit integer XML data type.
                else if (type == typeof(ulong))
                {
                    convertedValue = XmlConvert.ToUInt64(value);
                }

                // Floating point numbers:
                // Single         = Single XML data type.
                else if (type == typeof(float))
                {
                    convertedValue = XmlConvert.ToSingle(value);
                }

                // Double         = Double XML data type.
                else if (type == typeof(double))
                {
                    convertedValue = XmlConvert.ToDouble(value);
                }

                // Decimal        = Decimal XML data type.
                else if (type == typeof(decimal))
                {
                    convertedValue = XmlConvert.ToDecimal(value);
                }

                // Other:
                // Char           = Unsigned 16-bit integer XML data type
                else if (type == typeof(char))
                {
                    convertedValue = XmlConvert.ToChar(value);
                }

                // String         = W3C XML 1.0 recommendation String data type.
                else if (type == typeof(string))
                {
                    convertedValue = value;
                }

                // Guid           = no equivalent.
                else if (type == typeof(Guid))
                {
                    convertedValue = XmlConvert.ToGuid(value);
                }

                // DateTime       = Date XML data type.
                // DateTimeOffset = no equivalent.
                else if (type == typeof(DateTime))
                {
                    convertedValue = XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Unspecified);
                }
                else if (type == typeof(DateTimeOffset))
                {
                    convertedValue = XmlConvert.ToDateTimeOffset(value);
                }
                else if (type == typeof(TimeSpan))
                {
                    convertedValue = XmlConvert.ToTimeSpan(value);
                }
                else
                {
                    // The enum test uses the runtime type of defaultValue, not T, so T must be the
                    // enum type itself for the Parse below to match.
                    if (defaultValue is Enum)
                    {
                        // An empty enum text keeps the default without calling Enum.Parse.
                        if(string.IsNullOrEmpty(value))
                        {
                            return defaultValue;
                        }
                        // Enum.Parse here is case-sensitive and also accepts a numeric string or a
                        // comma-separated list of flag names.
                        convertedValue = Enum.Parse(typeof(T), value);
                    }
                    else
                    {
                        TypeConverter converter = TypeDescriptor.GetConverter(type);
                        if (converter != null)
                        {
                            convertedValue = converter.ConvertFromInvariantString(value);
                        }
                    }
                }
            }
            catch (ArgumentNullException)
            {
                return (T)convertedValue;
            }
            catch (FormatException)
            {
                return (T)convertedValue;
            }
            catch (OverflowException)
            {
                return (T)convertedValue;
            }
            catch (ArgumentException)
            {
                return (T)convertedValue;
            }

            return (T)convertedValue;
        }
        /// <summary>
        /// Reads the element value with type embeded in the expression
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="expr">The EXPR.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>The value of the element converted to the specified type</returns>
        public T ReadElement<T>(Expression<Func<T>> expr, T defaultValue)
        {
            MemberExpression member = expr.Body as MemberExpression;
            if (member != null)
            {
                return this.ReadElement(member.Member.Name, defaultValue);
            }

            return defaultValue;
        }

        /// <summary>
        /// Reads the value of the element in the specified type
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name">The name.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>The value of the element converted to the specified type</returns>
        public T ReadElement<T>(string name, T defaultValue)
        {
            object value = defaultValue;
            XElement element = this.Element.Element(name);
            // Blank or whitespace-only content counts as missing and returns the default;
            // non-blank text is converted untrimmed.
            if (element != null && !string.IsNullOrEmpty(element.Value.Trim()))
            {
                string strValue = element.Value;
                return ConvertValue(strValue, defaultValue);
            }

            return (T)value;
        }

        /// <summary>
        /// Reads the attribute value with type embeded in the expression
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="expr">The EXPR.</param>
        /// <returns>The value of the attribute converted to the specified type</returns>
        public T ReadAttribute<T>(Expression<Func<T>> expr)
        {
            // A missing or blank attribute yields default(T), for example false for bool and null
            // for string.
            return this.ReadAttribute(expr, default(T));
        }

        /// <summary>
        /// Reads the attribute value with type embeded in the expression
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="expr">The EXPR.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>The value of the attribute converted to the specified type</returns>
        public T ReadAttribute<T>(Expression<Func<T>> expr, T defaultValue)
        {
            MemberExpression member = expr.Body as MemberExpression;
            if (member != null)
            {
                return this.ReadAttribute(member.Member.Name, defaultValue);
            }

            return defaultValue;
        }

        /// <summary>
        /// Reads the value of the attribute in the specified type
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name">The name.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>The value of the attribute converted to the specified type</returns>
        public T ReadAttribute<T>(string name, T defaultValue)
        {
            object value = defaultValue;
            XAttribute attribute = this.Element.Attribute(name);
            // Same blank rule as ReadElement: whitespace-only text gives the default.
            if (attribute != null && !string.IsNullOrEmpty(attribute.Value.Trim()))
            {
                string strValue = attribute.Value;
                return ConvertValue(strValue, defaultValue);
            }

            return (T)value;
        }

        /// <summary>
        /// Initialises the element.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="xValue">The x value.</param>
        /// <returns>The initialized element</returns>
        public XmlBase InitElement<T>(ref XmlBase xValue)
            where T : XmlBase, new()
        {
            // Runs only once per field: a non-null xValue is returned unchanged, so the child is
            // bound or added just the first time.
            if (xValue == null)
            {
                xValue = new T();
                // Reuses an existing child with the same name so loading a file does not add a
                // duplicate, and adds a new empty child only when none exists.
                XElement element = this.Element.Element(xValue.ElementName);
                if (element != null)
                {
                    xValue.Element = element;
                }
                else
                {
                    this.Element.Add(xValue.Element);
                }
            }

            return xValue;
        }

        /// <summary>
        /// Initialises the element.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="xValue">The x value.</param>
        /// <returns>The initialized element</returns>
        public T InitElement<T>(ref T xValue)
            where T : XmlBase, new()
        {
            if (xValue == null)
            {
                xValue = new T();
                XElement element = this.Element.Element(xValue.ElementName);
                if (element != null)
                {
                    xValue.Element = element;
                }
                else
                {
                    this.Element.Add(xValue.Element);
                }
            }

            return xValue;
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="func">The func.</param>
        /// <param name="isDbNull">if set to <c>true</c> [is DB null].</param>
        /// <returns>the value with the definition if it is not null</returns>
        public T GetValue<T>(Func<T> func, bool isDbNull)
        {
            // A database null gives an empty string for string and default(T) for every other
            // type; func is then not called.
            if (isDbNull)
            {
                if (typeof(T) == typeof(string))
                {
                    return (T)(object)string.Empty;
                }

                return default(T);
            }

            return func();
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="func">The func.</param>
        /// <param name="isDbNull">if set to <c>true</c> [is DB null].</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>the value with the definition if it is not null</returns>
        public T GetValue<T>(Func<T> func, bool isDbNull, T defaultValue)
        {
            if (isDbNull)
            {
                return defaultValue;
            }

            return func();
        }
        #endregion

        #region Internal methods

        /// <summary>
        /// Exports the annexed data.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="outputDir">The output dir.</param>
        /// <param name="exportedDefaultName">The exported default name.</param>
        /// <param name="options">The e.</param>
        public void ExportAnnexedData(IAcfElement element, string outputDir, string exportedDefaultName, ExportOptions options)
        {
            IAcfEnvelope oEnvelopeToExploit = null;
            IAcfServiceProviderElement isp = element as IAcfServiceProviderElement;
            if (isp != null)
            {
                Isa5Library library = isp.GetService(typeof(IAcfLibrary)) as Isa5Library;
                if (library != null && library.InnerEnvelope != null)
                {
                    oEnvelopeToExploit = library.InnerEnvelope;
                }
            }
            AcfSimpleEnvelope envExport;
            if (oEnvelopeToExploit != null)
            {
                envExport = new AcfSimpleEnvelope(element);
                foreach (IAcfAnnexedData data in oEnvelopeToExploit.GetAnnexedData(element))
                {
                    envExport.AddAnnexedData(element, data);
                }
            }
            else
            {
                AcfSimpleExportSession session = new AcfSimpleExportSession(element);
                session.Export(element);
                envExport = (AcfSimpleEnvelope)session.Envelope;
            }
            IEnumerable<IAcfAnnexedData> annexedDatas = envExport.GetAnnexedData(element);
            IEnumerable<XElement> envElements = envExport.GetElementData();
            // No annex file is written when both collections are empty, so importers must treat a
            // missing annex as normal.
            if (annexedDatas.Any() || envElements.Any())
            {
                XElement annexe = envExport.GetAnnexe();
                //write the annexe file
                string annexedOutputFileName = Path.Combine(outputDir, exportedDefaultName + ".annex");
                annexe.Save(annexedOutputFileName);
                options.DependentFiles.Add(annexedOutputFileName);
            }
        }
        /// <summary>
        /// Imports the annexed data.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="outputXml">The output XML.</param>
        /// <param name="exportedDefaultName">The exported default name.</param>
        public void ImportAnnexedData(IAcfElement element, string outputXml, string exportedDefaultName)
        {
            // The annex file is looked up beside outputXml using the same name rule as the export;
            // its absence is not an error.
            string xmlDir = Path.GetDirectoryName(outputXml);
            string annexFile = Path.Combine(xmlDir, exportedDefaultName + ".annex");
            if (File.Exists(annexFile))
            {
                XDocument annexe = XDocument.Load(annexFile);
                AcfSimpleImportSession session = new AcfSimpleImportSession(element);
                AcfSimpleEnvelope envelope = (AcfSimpleEnvelope)session.Envelope;
                envelope.SetAnnexe(annexe.Root);
                session.ImportParameterized();
            }
        }

        /// <summary>
        /// Casts the library to IIsa5DatabaseWrapper to reach its database.
        /// </summary>
        internal ProjectStructure GetProjectStructure(Isa5Library library)
        {
            IIsa5DatabaseWrapper isa5DatabaseWrapper = library;
            return isa5DatabaseWrapper.GetDatabase();
        }
        #endregion

        #region Internal static method
        /// <summary>
        /// Suspends the dependant parts password.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="suspend">if set to <c>true</c> [suspend].</param>
        protected static void SuspendDependantPartsPassword(IAcfElement element, bool suspend)
        {
            // The cast to IAcfPart throws if element is not a part; the same flag is set both on
            // the dependent parts and on the thread elements.
            foreach (IIsa5SuspendablePasswordProvider isa5SuspendablePasswordProvider in EditUtils.GetQueryEditDependentParts((IAcfPart)element))
            {
                isa5SuspendablePasswordProvider.IsPasswordSuspended = suspend;
            }
            // ToList takes a snapshot of the elements before their flags are changed.
            var elements = element.GetThreadElements<IIsa5SuspendablePasswordProvider>().ToList();
            foreach (IIsa5SuspendablePasswordProvider isa5SuspendablePasswordProvider in elements)
            {
                isa5SuspendablePasswordProvider.IsPasswordSuspended = suspend;
            }
        }
        #endregion
    }
}
