/*
 * Writes a parameter definition record to a compact XML form and reads it back into the same
 * record type. SaveData writes four optional sections: IndirectLists, Parameters, NumSiDatalinks
 * and MaxPasswordValue. Each one is skipped when it is empty or zero. Each parameter item goes
 * through InstanceAdapter.Save, which picks one of three shared, stateless adapters (normal, bit
 * or indirect) by the item's exact runtime type. On load, the ParType attribute picks the same
 * adapter again, and that adapter creates the matching item class and fills it through attribute
 * and child handlers that the subclasses extend. Numbers are written with ToHexString/ToHexList
 * and read back with the matching ParseHex calls, so both sides must use the same hex form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI.BasicParameters;

namespace LORLEVEX.Model.DPI.Parameters
{
    /// <summary>
    /// Has no per-instance state, so one instance can be reused for any number of save and load
    /// calls; the only shared objects are the three static item adapters.
    /// </summary>
    internal class ParametersDefinitionIuxmlAdapter : IDefinitionIuxmlAdapter
    {
        #region constants

        /// <summary>
        /// LoadData and the item readers match on these exact names and silently skip any name they
        /// do not know. Renaming a constant therefore makes data saved under the old name load as
        /// if that section were missing, with no error.
        /// </summary>
        private const string XmlIndirectLists = "IndirectLists";
        private const string XmlIndirectX = "IndirectX";
        private const string XmlIndAttr = "Indirect";
        private const string XmlParameters = "Parameters";
        private const string XmlParamX = "ParamX";
        private const string XmlNum = "Num";
        private const string XmlParType = "ParType";
        private const string XmlNumberOfSiDatalinks = "NumSiDatalinks";
        private const string XmlMaximumPasswordValue = "MaxPasswordValue";

        #endregion

        #region properties

        /// <summary>
        /// Reports Version1 as the highest version handled. The version passed down to item loading
        /// comes from the record built in LoadData, not from this property.
        /// </summary>
        public Version MaxSupportedVersion
        {
            get
            {
                return DpiModuleData.Version1;
            }
        }

        #endregion

        #region Save methods
        
        /// <summary>
        /// Save the DPI Parameter data from the database into a smaller, more efficient storage for use while online.
        /// </summary>
        /// <param name="databaseData">Data to save</param>
        /// <param name="writer">Writer to save to (already at element XmlParameters)</param>
        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            // The cast throws InvalidCastException if the caller passes any other RecordInfo type.
            ParameterDefinitionData data = (ParameterDefinitionData)databaseData;

            // Sections are written only when they hold data. A record with no indirect lists, no
            // parameters and zero counts writes nothing under the current element, and LoadData
            // then returns an empty ParameterDefinitionData.
            if (data.IndirectLists.Count > 0)
            {
                writer.WriteStartElement(XmlIndirectLists);

                foreach (KeyValuePair<DpiIndirectTypeSpecificInstances, IList<ushort>> pair in data.IndirectLists)
                {
                    writer.WriteStartElement(XmlIndirectX);
                    // The enum key is narrowed to ushort and stored as a hex attribute, and the
                    // whole ushort list becomes the element text. ReadIndirect reverses both steps
                    // and casts the number back to the enum.
                    writer.WriteAttributeString(XmlIndAttr, ((ushort)pair.Key).ToHexString());
                    writer.WriteString(pair.Value.ToHexList());
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }

            // Each item becomes a ParamX element whose Num attribute is the dictionary key. The
            // item adapter then adds its own attributes and children inside that same element
            // before it is closed.
            if (data.Parameters.Count > 0)
            {
                writer.WriteStartElement(XmlParameters);

                foreach (KeyValuePair<ushort, ParameterDefinitionItemData> pair in data.Parameters)
                {
                    writer.WriteStartElement(XmlParamX);
                    writer.WriteAttributeString(XmlNum, pair.Key.ToHexString());
                    InstanceAdapter.Save(pair.Value, writer);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }

            // Zero is never written for these two counts. On load, the new record keeps whatever
            // value its constructor gives it when the element is absent.
            if (data.NumberOfSiDatalinks != 0)
            {
                writer.WriteElementString(XmlNumberOfSiDatalinks, data.NumberOfSiDatalinks.ToHexString());
            }

            if (data.MaximumPasswordValue != 0)
            {
                writer.WriteElementString(XmlMaximumPasswordValue, data.MaximumPasswordValue.ToHexString());
            }
        }

        /// <summary>
        /// Base adapter for plain parameter items, and a template for the bit and indirect
        /// subclasses. It holds only constants, so the three static instances can be shared.
        /// </summary>
        private class InstanceAdapter
        {
            #region attributes and elements

            protected const string XmlDescriptor = "Desc";
            protected const string XmlExtendedDescriptor = "ExtDesc";
            protected const string XmlMinMaxDflt = "MinMaxDflt";
            protected const string XmlMmdInstance = "MmdInst";
            protected const string XmlScaleInstance = "SclInst";
            protected const string XmlFormulaNumber = "FormulaNumber";
            protected const string XmlHelpInstance = "HelpInst";
            protected const string XmlScale = "Scale";
            protected const string XmlDefaultLink = "DfltLink";
            #endregion

            #region save methods

            /// <summary>
            /// Load calls this through the chosen adapter, so each subclass returns its own item
            /// class; the casts in the subclass read handlers rely on that.
            /// </summary>
            protected virtual ParameterDefinitionItemData CreateEmptyData()
            {
                return new ParameterDefinitionItemData();
            }

            /// <summary>
            /// Dispatch compares exact types with ==, not an is-check. A class derived from any of
            /// the three item types falls into the else branch and is saved as a plain item.
            /// </summary>
            public static void Save(ParameterDefinitionItemData itemData, XmlWriter writer)
            {
                InstanceAdapter adapter;

                Type type = itemData.GetType();

                if (type == typeof(ParameterDefinitionItemData))
                {
                    adapter = s_normalAdapter;
                }
                else if (type == typeof(ParameterDefinitionItemBitData))
                {
                    adapter = s_bitAdapter;
                }
                else if (type == typeof(ParameterDefinitionItemIndirectData))
                {
                    adapter = s_indAdapter;
                }
                else
                {
                    // The item is still written, but without a ParType attribute. It therefore
                    // loads back as a plain ParameterDefinitionItemData, and any extra fields of
                    // its real type are not saved.
                    Logger.Instance.Error("Saving parameter item definition data.  " +
                        "Data is an unknown type, but saving as default type.  " +
                        type.ToString());

                    adapter = s_normalAdapter;
                }

                // XmlWriter accepts attributes only before the element has content, so the type
                // attribute and the other attributes must be written before SaveChildData adds
                // child elements.
                adapter.SaveItemTypeAttr(writer);

                adapter.SaveAttributeData(itemData, writer);

                adapter.SaveChildData(itemData, writer);
            }

            /// <summary>
            /// Plain items write no ParType; Load treats a missing attribute as "Normal", so the
            /// round trip still chooses the plain adapter.
            /// </summary>
            protected virtual void SaveItemTypeAttr(XmlWriter writer)
            {}

            protected virtual void SaveAttributeData(ParameterDefinitionItemData itemData, XmlWriter writer)
            {
                // Descriptor is always written, even when zero. The extended descriptor is written
                // only when non-zero.
                writer.WriteAttributeString(XmlDescriptor, ((uint)itemData.Descriptor).ToHexString());

                uint extendedDesc = (uint)itemData.ExtendedDescriptor;

                if (extendedDesc != 0)
                {
                    writer.WriteAttributeString(XmlExtendedDescriptor, extendedDesc.ToHexString());
                }

                // The three offline limits always travel together in the fixed order minimum,
                // maximum, default. ReadMinMaxDflt requires exactly this count of three.
                writer.WriteAttributeString(XmlMinMaxDflt,
                        new uint[]
                        {
                            itemData.OfflineMinimum,
                            itemData.OfflineMaximum,
                            itemData.OfflineDefault,
                        }.ToHexList()
                    );
            }

            /// <summary>
            /// Each group of child values is written only when it differs from a neutral setting,
            /// which keeps the stored form small. On load, a missing group leaves the new item's
            /// constructed values in place.
            /// </summary>
            protected virtual void SaveChildData(ParameterDefinitionItemData itemData, XmlWriter writer)
            {
                // MMD Instance
                if (itemData.MinimumInstance != 0 ||
                    itemData.MaximumInstance != 0 ||
                    itemData.DefaultInstance != 0)
                {
                    // Written when any one of the three instance numbers is non-zero, always as
                    // three values in min, max, default order. For example, 0, 0, 5 is still
                    // written in full.
                    writer.WriteElementString(XmlMmdInstance, new ushort[]
                    {
                        itemData.MinimumInstance,
                        itemData.MaximumInstance,
                        itemData.DefaultInstance
                    }.ToHexList()
                    );
                }

                // Scale Factor
                if (itemData.Base != 1 ||
                    itemData.Multiplier != 1 ||
                    itemData.Divisor != 1 ||
                    itemData.Offset != 0)
                {
                    // The check skips the identity scale, where base, multiplier and divisor are
                    // all 1 and offset is 0. Any other combination writes all four values in that
                    // order as signed ints, which is the order ReadScale unpacks.
                    writer.WriteElementString(XmlScale, new int[]
                    {
                        itemData.Base,
                        itemData.Multiplier,
                        itemData.Divisor,
                        itemData.Offset,
                    }.ToHexList()
                    );
                }

                // Scale Factor Instance Numbers
                if (itemData.BaseInstance != 0 ||
                    itemData.MultiplierInstance != 0 ||
                    itemData.DivisorInstance != 0 ||
                    itemData.OffsetInstance != 0)
                {
                    // Written as four values whenever any of the scale instance numbers is
                    // non-zero. ReadScaleInstance needs exactly four values.
                    writer.WriteElementString(XmlScaleInstance, new ushort[]
                    {
                        itemData.BaseInstance,
                        itemData.MultiplierInstance,
                        itemData.DivisorInstance,
                        itemData.OffsetInstance
                    }.ToHexList()
                    );
                }

                // Formula Number
                if (itemData.FormulaNumber != 0)
                {
                    // Written only when non-zero. On load it is parsed back as a byte.
                    writer.WriteElementString(XmlFormulaNumber, itemData.FormulaNumber.ToHexString());
                }


                // HelpInstance
                if (itemData.HelpInstance != 0)
                {
                    writer.WriteElementString(XmlHelpInstance, itemData.HelpInstance.ToHexString());
                }

                // DefaultLink
                if (itemData.DefaultLink != 0)
                {
                    writer.WriteElementString(XmlDefaultLink, itemData.DefaultLink.ToHexString());
                }
            }

            #endregion

            #region load methods

            /// <summary>
            /// Reads ParType before calling ReadSubtree, because ReadSubtree must start on the
            /// element node. MoveToElement brings the reader back from the attribute whether or not
            /// the attribute was found.
            /// </summary>
            public static ParameterDefinitionItemData Load(XmlReader reader, Version version)
            {
                InstanceAdapter adapter;

                const string normalType = "Normal";
                string paramType = normalType;

                if (reader.MoveToAttribute(XmlParType))
                {
                    paramType = reader.Value;
                }

                reader.MoveToElement();

                // The subtree reader covers only this ParamX element and its descendants, so the
                // item handlers cannot read past the end of the current parameter.
                XmlReaderEx readerEx = new XmlReaderEx(reader.ReadSubtree());

                // The case labels are the same strings that the subclasses write in
                // SaveItemTypeAttr, so save and load choose the same adapter.
                switch (paramType)
                {
                    case normalType:
                        adapter = s_normalAdapter;
                        break;
                    case InstanceBitAdapter.XmlBitType:
                        adapter = s_bitAdapter;
                        break;
                    case InstanceIndirectAdapter.XmlIndirectType:
                        adapter = s_indAdapter;
                        break;
                    default:
                        // An unknown ParType is logged and loaded as a plain item. Children
                        // specific to other item types are then ignored, because the base handlers
                        // do not recognise them.
                        Logger.Instance.Error("Found Param of unknown type, treating as normal value.  " + paramType);
                        adapter = s_normalAdapter;
                        break;
                }

                // The adapter both creates the item and fills it, so the item's class always
                // matches the handlers that cast it.
                ParameterDefinitionItemData data = adapter.CreateEmptyData();

                adapter.LoadData(data, readerEx, version);

                return data;
            }

            /// <summary>
            /// Attributes are read first, then child elements. The reader sits on each node in
            /// turn, so the handlers use reader.Name and reader.Value. The handled flag is
            /// discarded here, which means unrecognised names are simply skipped.
            /// </summary>
            protected virtual void LoadData(ParameterDefinitionItemData itemData, XmlReaderEx reader, Version version)
            {
                bool handled;

                foreach (string name in reader.Attributes)
                {
                    HandleAttrRead(itemData, reader, reader.Name, out handled);
                }

                foreach (string name in reader.ChildNodes)
                {
                    HandleChildRead(itemData, reader, reader.Name, out handled);
                }
            }

            /// <summary>
            /// handled is set to false for unknown names, so an override can call this base version
            /// first and then try its own names.
            /// </summary>
            protected virtual void HandleAttrRead(ParameterDefinitionItemData itemData, XmlReaderEx reader, string name, out bool handled)
            {
                handled = true;

                switch (name)
                {
                    case XmlDescriptor:
                        // The hex text is parsed as uint and cast directly to the descriptor enum;
                        // no check is made that the value is a defined member.
                        itemData.Descriptor = (DpiParameterDescriptor)reader.Value.ParseHexUInt();
                        break;
                    case XmlExtendedDescriptor:
                        itemData.ExtendedDescriptor = (DpiParameterExtendedDescriptor)reader.Value.ParseHexUInt();
                        break;
                    case XmlMinMaxDflt:
                        ReadMinMaxDflt(itemData, reader);
                        break;
                    default:
                        handled = false;
                        break;
                }
            }
            /// <summary>
            /// Each recognised child is consumed with ReadElementContentAsString. Bit and indirect
            /// adapters add their own element names after this base switch.
            /// </summary>
            protected virtual void HandleChildRead(ParameterDefinitionItemData itemData, XmlReaderEx reader, string name, out bool handled)
            {
                handled = true;

                switch (name)
                {
                    case XmlMmdInstance:
                        ReadMmdInstance(itemData, reader);
                        break;
                    case XmlScale:
                        ReadScale(itemData, reader);
                        break;
                    case XmlScaleInstance:
                        ReadScaleInstance(itemData, reader);
                        break;
                    case XmlFormulaNumber:
                        itemData.FormulaNumber = reader.ReadElementContentAsString().ParseHexByte();
                        break;
                    case XmlHelpInstance:
                        itemData.HelpInstance = reader.ReadElementContentAsString().ParseHexUShort();
                        break;
                    case XmlDefaultLink:
                        itemData.DefaultLink = reader.ReadElementContentAsString().ParseHexUShort();
                        break;
                    default:
                        handled = false;
                        break;
                }
            }

            /// <summary>
            /// The source is the attribute value, not element content. A stored list with two
            /// values or with four values throws, and the exception message includes the count
            /// found.
            /// </summary>
            private void ReadMinMaxDflt(ParameterDefinitionItemData itemData, XmlReaderEx reader)
            {
                List<uint> minMaxDflt = reader.Value.ParseHexListUInt();

                if (minMaxDflt.Count != 3)
                {
                    throw new Exception (
                        "Incorrect # of Parameter Min/Max/Default in DB: " +
                        minMaxDflt.Count);
                }

                itemData.OfflineMinimum = minMaxDflt[0];
                itemData.OfflineMaximum = minMaxDflt[1];
                itemData.OfflineDefault = minMaxDflt[2];
            }

            private void ReadMmdInstance(ParameterDefinitionItemData itemData, XmlReaderEx reader)
            {
                // Requires exactly three values (min, max, default instance). Any other count
                // throws instead of filling the fields partly.
                List<ushort> mmdInst = reader.ReadElementContentAsString().ParseHexListUShort();

                if (mmdInst.Count != 3)
                {
                    throw new Exception(
                        "Incorrect # of Min/Max/Default Instances in DB: " + mmdInst.Count);
                }

                itemData.MinimumInstance = mmdInst[0];
                itemData.MaximumInstance = mmdInst[1];
                itemData.DefaultInstance = mmdInst[2];
            }

            private void ReadScale(ParameterDefinitionItemData itemData, XmlReaderEx reader)
            {
                // Values are parsed as int and then narrowed. Base, multiplier and divisor become
                // ushort and offset becomes short; offset is the only signed field.
                List<int> scale = reader.ReadElementContentAsString().ParseHexListInt();

                if (scale.Count != 4)
                {
                    throw new Exception(
                        "Incorrect # of scale numbers in DB: " + scale.Count);
                }

                itemData.Base = (ushort)scale[0];
                itemData.Multiplier = (ushort)scale[1];
                itemData.Divisor = (ushort)scale[2];
                itemData.Offset = (short)scale[3];
            }

            private void ReadScaleInstance(ParameterDefinitionItemData itemData, XmlReaderEx reader)
            {
                // Requires exactly four instance numbers, in the same order that SaveChildData
                // writes them.
                List<ushort> scaleInst = reader.ReadElementContentAsString().ParseHexListUShort();

                if (scaleInst.Count != 4)
                {
                    throw new Exception(
                        "Incorrect # of scale instance numbers in DB: " + scaleInst.Count);
                }

                itemData.BaseInstance = scaleInst[0];
                itemData.MultiplierInstance = scaleInst[1];
                itemData.DivisorInstance = scaleInst[2];
                itemData.OffsetInstance = scaleInst[3];
            }

            #endregion
        }

        /// <summary>
        /// Adds two things to the plain format: a ParType of "Bit" and an optional BitEnumMask
        /// child element.
        /// </summary>
        private class InstanceBitAdapter : InstanceAdapter
        {
            public const string XmlBitType = "Bit";

            private const string XmlBitEnumMask = "BitEnumMask";

            protected override ParameterDefinitionItemData CreateEmptyData()
            {
                return new ParameterDefinitionItemBitData();
            }

            protected override void SaveItemTypeAttr(XmlWriter writer)
            {
                writer.WriteAttributeString(XmlParType, XmlBitType);
            }

            protected override void SaveChildData(ParameterDefinitionItemData itemData, XmlWriter writer)
            {
                base.SaveChildData(itemData, writer);

                // This cast holds because Save selects this adapter only when the item's exact
                // type is ParameterDefinitionItemBitData.
                ParameterDefinitionItemBitData bit = (ParameterDefinitionItemBitData)itemData;

                if (bit.BitEnumMask != 0)
                {
                    writer.WriteElementString(XmlBitEnumMask, bit.BitEnumMask.ToHexString());
                }
            }

            /// <summary>
            /// The base names are tried first. BitEnumMask is checked only when the base switch did
            /// not recognise the element.
            /// </summary>
            protected override void HandleChildRead(ParameterDefinitionItemData itemData, XmlReaderEx reader, string name, out bool handled)
            {
                base.HandleChildRead(itemData, reader, name, out handled);

                if (handled)
                {
                    return;
                }

                if (name == XmlBitEnumMask)
                {
                    ((ParameterDefinitionItemBitData)itemData).BitEnumMask = reader.ReadElementContentAsString().ParseHexUInt();

                    handled = true;
                }
            }
        }

        /// <summary>
        /// Adds two things to the plain format: a ParType of "Indirect" and an optional
        /// SelectorList child holding a list of ushort values.
        /// </summary>
        private class InstanceIndirectAdapter : InstanceAdapter
        {
            public const string XmlIndirectType = "Indirect";

            private const string XmlSelectorList = "SelectorList";

            protected override ParameterDefinitionItemData CreateEmptyData()
            {
                return new ParameterDefinitionItemIndirectData();
            }

            protected override void SaveItemTypeAttr(XmlWriter writer)
            {
                writer.WriteAttributeString(XmlParType, XmlIndirectType);
            }

            protected override void SaveChildData(ParameterDefinitionItemData itemData, XmlWriter writer)
            {
                base.SaveChildData(itemData, writer);

                ParameterDefinitionItemIndirectData indirect = (ParameterDefinitionItemIndirectData)itemData;

                // An empty selector list is not written. On load the list then stays as the new
                // item created it.
                if (indirect.SelectorList.Count != 0)
                {
                    writer.WriteElementString(XmlSelectorList, indirect.SelectorList.ToHexList());
                }
            }

            protected override void HandleChildRead(ParameterDefinitionItemData itemData, XmlReaderEx reader, string name, out bool handled)
            {
                base.HandleChildRead(itemData, reader, name, out handled);

                if (handled)
                {
                    return;
                }

                if (name == XmlSelectorList)
                {
                    ParameterDefinitionItemIndirectData indirect = (ParameterDefinitionItemIndirectData)itemData;
                    // Clearing first means that if a second SelectorList element appears, it
                    // replaces the list instead of adding to it.
                    indirect.SelectorList.Clear();
                    indirect.SelectorList.AddRange(reader.ReadElementContentAsString().ParseHexListUShort());

                    handled = true;
                }
            }
        }

        /// <summary>
        /// Single shared adapter for each type for efficiency.
        /// </summary>
        private static readonly InstanceAdapter s_normalAdapter = new InstanceAdapter();

        /// <summary>
        /// Bit adapter for bit parameter instances.
        /// </summary>
        private static readonly InstanceBitAdapter s_bitAdapter = new InstanceBitAdapter();

        /// <summary>
        /// Indirect adapter for indirect parameter instances.
        /// </summary>
        private static readonly InstanceIndirectAdapter s_indAdapter = new InstanceIndirectAdapter();

        #endregion

        #region load methods

        /// <summary>
        /// Load Parameter definitions from compact save file.
        /// </summary>
        /// <param name="reader">Reader from which to load (already at Parameters element)</param>
        /// <returns>Parameter definition loaded</returns>
        public RecordInfo LoadData(XmlReaderEx reader)
        {
            // Walks the children of the current element and dispatches on reader.Name. The switch
            // has no default, so unknown elements are ignored.
            ParameterDefinitionData data = new ParameterDefinitionData();

            foreach (string name in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    case XmlIndirectLists:
                        ReadIndirects(data, reader);
                        break;
                    case XmlParameters:
                        ReadParameters(data, reader);
                        break;
                    case XmlNumberOfSiDatalinks:
                        data.NumberOfSiDatalinks = reader.ReadElementContentAsString().ParseHexUShort();
                        break;
                    case XmlMaximumPasswordValue:
                        data.MaximumPasswordValue = reader.ReadElementContentAsString().ParseHexUShort();
                        break;
                }
            }

            return data;
        }

        /// <summary>
        /// Only IndirectX children are read; any other child under IndirectLists is skipped.
        /// </summary>
        private void ReadIndirects(ParameterDefinitionData data, XmlReaderEx reader)
        {
            foreach (string name in reader.ChildNodes)
            {
                if (reader.Name == XmlIndirectX)
                {
                    ReadIndirect(data, reader);
                }
            }
        }



        /// <summary>
        /// The Indirect attribute is required and its absence throws. The reader must then return
        /// to the element, because ReadElementContentAsString does not work while positioned on an
        /// attribute.
        /// </summary>
        private void ReadIndirect(ParameterDefinitionData data, XmlReaderEx reader)
        {
            if (!reader.MoveToAttribute(XmlIndAttr))
            {
                throw new Exception ("Indirect list identifier missing in DB file");
            }

            ushort indirectIndex = reader.Value.ParseHexUShort();

            if (!reader.MoveToElement())
            {
                throw new Exception("Unable to move back to indirect Xml Element");
            }

            List<ushort> indirects = reader.ReadElementContentAsString().ParseHexListUShort();

            // Indexer assignment means two IndirectX elements with the same Indirect number do not
            // throw; the one read later replaces the earlier one.
            data.IndirectLists[(DpiIndirectTypeSpecificInstances)indirectIndex] = indirects;
        }

        private void ReadParameters(ParameterDefinitionData data, XmlReaderEx reader)
        {
            foreach (string name in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    case XmlParamX:
                        ReadParameter(data, reader);
                        break;
                }
            }

        }

        /// <summary>
        /// Num is required and read before InstanceAdapter.Load, which itself moves the reader back
        /// to the element to read ParType and the subtree.
        /// </summary>
        private void ReadParameter(ParameterDefinitionData data, XmlReaderEx reader)
        {
            if (!reader.MoveToAttribute(XmlNum))
            {
                throw new Exception("No Number defined for parameter in DB file");
            }

            ushort parameterNumber = reader.Value.ParseHexUShort();

            ParameterDefinitionItemData item = InstanceAdapter.Load(reader, data.Version);

            // Each item is given the version of the record built in LoadData, so all items in one
            // record carry the same version.
            item.Version = data.Version;

            // A repeated Num overwrites the earlier item with that number instead of throwing.
            data.Parameters[parameterNumber] = item;
        }

        /// <summary>
        /// Create an empty Parameter definition.
        /// </summary>
        /// <returns></returns>
        public RecordInfo CreateEmptyData()
        {
            // Returns a new record of the same type that LoadData builds, so callers get a
            // consistent RecordInfo type.
            return new ParameterDefinitionData();
        }

        /// <summary>
        /// Set a device parameter definition data.
        /// </summary>
        /// <param name="databaseData">Data to set</param>
        /// <param name="target">Target object</param>
        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDpiParametersClass)target).DefinitionData = (ParameterDefinitionData)databaseData;
        }
        #endregion
    }
}
