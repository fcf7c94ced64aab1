/*
 * Holds one IAcfElement with two kinds of attached data: XML element data, and annexed data
 * objects grouped by service id. GetAnnexe turns both into one XML tree, with each annexed object
 * binary-serialized and stored as Base64 in a CDATA node. SetAnnexe reads that same shape back.
 * Deserialization goes through a shared formatter whose binder rejects any type outside a fixed
 * set.
 */
namespace ZalveLia.Acf.DataImport
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Xml.Linq;
    using Core.DistributedComponents;

#pragma warning disable 1591

    public class AcfSimpleEnvelope : IAcfEnvelope
    {
        private const string ElementDatas = "ElementDatas";
        private const string AnnexedDatas = "AnnexedDatas";
        private const string AnnexedData = "AnnexedData";
        private const string SimpleEnvelopeGuid = "8ee0d43c-9958-4c3a-8940-33d2292e72a6";

        /// <summary>
        /// Static and created once, so every instance serializes and deserializes with the same
        /// restricting binder.
        /// </summary>
        private static readonly BinaryFormatter _formatter;

        private readonly IAcfElement _element;
        private readonly Dictionary<Guid, List<IAcfAnnexedData>> _annexedDatas = new Dictionary<Guid, List<IAcfAnnexedData>>();
        /// <summary>
        /// Container whose child elements are the stored element data; GetAnnexe and SetAnnexe
        /// exchange it as a whole.
        /// </summary>
        private XElement _elementData = new XElement(ElementDatas);

        static AcfSimpleEnvelope()
        {
            _formatter = new BinaryFormatter();
            _formatter.Binder = new WeakToStrongNameUpgradeBinder();
        }

        #region Serialization Binder

        /// <summary>
        /// Binds by the simple assembly name, and only the types that the annexed data holds: the annexed
        /// data itself, its service id and the values that AcfAnnexedData accepts (or arrays of them).
        /// Any other type name in the stream makes deserialization throw instead of creating an object of that type.
        /// </summary>
        private class WeakToStrongNameUpgradeBinder : SerializationBinder
        {
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Any failure here, such as a malformed assembly name, a missing assembly or an
                // unknown type, falls through to the same SerializationException as a type that is
                // not allowed.
                try
                {
                    var assName = new AssemblyName(assemblyName);
                    var instance = System.Reflection.Assembly.Load(assName.Name);
                    var type = instance.GetType(typeName);
                    // Arrays are checked by their element type, so an array binds exactly when its
                    // element type would.
                    var valueType = type != null && type.IsArray ? type.GetElementType() : type;
                    if (valueType != null && (typeof(IAcfAnnexedData).IsAssignableFrom(valueType) || valueType == typeof(Guid) ||
                                              AcfAnnexedData.Types.Contains(valueType)))
                    {
                        return type;
                    }
                }
                catch (Exception)
                {
                }
                throw new SerializationException("Unexpected type in annexed data: " + typeName);
            }
        }

        #endregion

        public AcfSimpleEnvelope(IAcfElement element)
        {
            this._element = element;
        }

        public IAcfElement Element
        {
            get { return _element; }
        }

        public IEnumerable<IAcfElement> GetRootElements()
        {
            return new[] { Element };
        }

        /// <summary>
        /// The symbol table is ignored, and the result is the same single element as the overload
        /// without it.
        /// </summary>
        public IEnumerable<IAcfElement> GetRootElements(IAcfSymbolicElementTable symbolTable)
        {
            return new[] { Element };
        }

        public IAcfAnnexedData CreateAnnexedData(Guid serviceId)
        {
            return new AcfAnnexedData(serviceId);
        }

        public void AddAnnexedData(IAcfElement element, IAcfAnnexedData data)
        {
            // Only the envelope's own element may take annexed data; any other element is rejected
            // with this exception.
            if (element != Element)
            {
                throw new ArgumentNullException("element");
            }
            // Entries are grouped by ServiceID and duplicates are kept, so adding the same data
            // twice stores it twice.
            if (!_annexedDatas.ContainsKey(data.ServiceID))
            {
                _annexedDatas[data.ServiceID] = new List<IAcfAnnexedData>();
            }
            _annexedDatas[data.ServiceID].Add(data);
        }

        public IEnumerable<IAcfAnnexedData> GetAnnexedData(IAcfElement element)
        {
            // As an iterator, this check runs only when enumeration starts, not when the method is
            // called. Past it, the argument plays no part, and all annexed data is yielded group
            // by group in dictionary order.
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            foreach (var a in _annexedDatas.Values)
            {
                foreach (var d in a)
                {
                    yield return d;
                }
            }
        }

        public void AddElementData(XElement data)
        {
            // Round-tripping through a string stores an independent copy, so later changes to the
            // caller's element do not reach the envelope.
            var element = XElement.Parse(data.ToString());
            _elementData.Add(element);
        }

        public IEnumerable<XElement> GetElementData()
        {
            // ToArray returns a snapshot, so element data added later does not appear in a result
            // already handed out.
            return _elementData.Elements().ToArray();
        }

        public Guid Schema
        {
            get { return new Guid(SimpleEnvelopeGuid); }
        }

        public XElement GetAnnexe()
        {
            var root = new XElement("Root");
            root.Add(XElement.Parse(_elementData.ToString()));
            var annexedDatasElem = new XElement(AnnexedDatas);
            foreach (var a in _annexedDatas.Values)
            {
                // Empty groups add no AnnexedData nodes.
                if (a == null || !a.Any())
                {
                    continue;
                }
                foreach (var d in a)
                {
                    byte[] bytes;
                    using (var s = new MemoryStream())
                    {
                        _formatter.Serialize(s, d);
                        s.Flush();
                        bytes = s.ToArray();
                    }
                    // Base64 in CDATA lets arbitrary bytes sit inside the XML unchanged.
                    var annexedDataElem = new XElement(AnnexedData, new XCData(Convert.ToBase64String(bytes)));
                    annexedDatasElem.Add(annexedDataElem);
                }
            }
            root.Add(annexedDatasElem);
            return root;
        }

        public void SetAnnexe(XElement data)
        {
            var elementDatas = data.Element(ElementDatas);
            if (elementDatas != null)
            {
                // Element data is replaced outright, while annexed data below is appended to
                // whatever the envelope already holds.
                _elementData = XElement.Parse(elementDatas.ToString());
            }
            var annexedDatasElem = data.Element(AnnexedDatas);
            if (annexedDatasElem != null)
            {
                foreach (var annexedDataElem in annexedDatasElem.Elements(AnnexedData))
                {
                    // Nodes whose first child is not CDATA are skipped. Invalid Base64 text would
                    // make FromBase64String throw.
                    var cdata = annexedDataElem.FirstNode as XCData;
                    if (cdata == null)
                    {
                        continue;
                    }
                    var bytes = Convert.FromBase64String(cdata.Value);
                    using (var s = new MemoryStream(bytes))
                    {
                        // Objects that bind but do not implement IAcfAnnexedData are silently
                        // dropped.
                        var result = _formatter.Deserialize(s) as IAcfAnnexedData;
                        if (result != null)
                        {
                            if (!_annexedDatas.ContainsKey(result.ServiceID))
                            {
                                _annexedDatas[result.ServiceID] = new List<IAcfAnnexedData>();
                            }
                            _annexedDatas[result.ServiceID].Add(result);
                        }
                    }
                }
            }
        }
    }
}
