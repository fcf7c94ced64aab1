namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Globalization;
	using System.Linq;
	using System.Reflection;
	using System.Xml.Linq;


	using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
	using SELDALOR.Logger;
	using TorvaZa.ConnectedComponentsWorkbench.Utilities;

	/// <summary>
	///  A controller TDB entry corresponds to a single controller
	/// description in the device tree.  Each description has a unique key and
	/// and catalog ID.
	/// </summary>
	internal class ControllerTDBEntry
	{
		/// <summary>
		/// Created lazily on first use; the static field is shared by all entries.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected internal static CCWLogger Logger
		{
			get
			{
				if (logger == null)
				{
					logger = CCWLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
				}
				return logger;
			}
		}

		/// <summary>
		/// Throws ArgumentException when the element is not a controller or lacks RawTDB,
		/// UniqueKey, TargetName or CatalogID; missing TemplateFile, CustomFields or
		/// MaxEmbeddedFileSize surface as NullReferenceException instead.
		/// </summary>
		internal ControllerTDBEntry(XElement elem)
		{
			
			// get data from controller element
			Utility.VerifyParamNotNull(elem, "elem");
			if (elem.Name.LocalName != MetaDataXMLConstants.Controller)
			{
				throw new ArgumentException(
					String.Format("XElement '{0}' is not a controller element.", elem.Name.LocalName));
			}

			// get data from RawTDB element
			XElement rawTDB = elem.Element(MetaDataXMLConstants.RawTDB);
			if (rawTDB == null)
			{
				throw new ArgumentException("Controller XElement does not contain the expected RawTDB child element.");
			}

			// get information from controller element
			XAttribute attr = elem.Attribute(MetaDataXMLConstants.UniqueKey);
			if (attr == null)
			{
				throw new ArgumentException("Controller XElement does not contain a UniqueKey element");
			}
			UniqueKey = attr.Value;

			attr = elem.Attribute(MetaDataXMLConstants.TargetName);
			if (attr == null)
			{
				throw new ArgumentException("Controller XElement does not contain a TargetName element");
			}
			TargetName = attr.Value;

			// load raw TDB attributes
			Attributes = rawTDB.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value);
			// TemplateFile is merged into the RawTDB attribute map, so Add throws if RawTDB
			// already defines an attribute of that name.
			Attributes.Add(MetaDataXMLConstants.TemplateFile, elem.Attribute(MetaDataXMLConstants.TemplateFile).Value);

			// load TDB one-offs
			XElement customFields = elem.Element(MetaDataXMLConstants.CustomFields);
			CustomFields = customFields.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value);
			if (CustomFields.ContainsKey(MetaDataXMLConstants.CatalogID))
			{
				this.CatalogID = this.CustomFields[MetaDataXMLConstants.CatalogID];
			}
			else
			{
				throw new ArgumentException("Controller XElement does not contain a CatalogID element");
			}

			// A missing or malformed product code becomes 0 rather than failing construction.
			ushort prodCode = this.GetAttrValue(MetaDataXMLConstants.ProdCode, (ushort)0);
			// FWOSVersion must be present in RawTDB; the indexer throws KeyNotFoundException
			// otherwise.
			MajorMinorRevision fwosVersion = new MajorMinorRevision(this.Attributes[MetaDataXMLConstants.FWOSVersion]);
			ProductID = CIPProductID.ABPLCProductID(this.CatalogID, prodCode, fwosVersion);
			// CIP Data Centralization configuration defined at device level in Micro800 TDB's folder - DevicesRawTDB
			// "MaxEmbeddedFileSize" to be added in the 'Attributes' iff the device is a Controller. Keeps preexisting devices unaffected.
			Attributes.Add(MetaDataXMLConstants.MaxEmbeddedFileSize, customFields.Attribute(MetaDataXMLConstants.MaxEmbeddedFileSize).Value);
		}
		
		/// <summary>
		/// Gets the Catalog ID.
		/// </summary>
		public string CatalogID { get; private set; }

		/// <summary>
		///Gets the unique key.  Key is used in hyperlinks so that tree items can be referred
		/// to from metadata.
		/// </summary>
		public string UniqueKey { get; set; }

		/// <summary>
		/// Gets the Target Name.  Display name in device tree.
		/// </summary>
		public string TargetName { get; private set; }

		/// <summary>
		/// Gets the CIPProductID instance.
		/// </summary>
		public CIPProductID ProductID { get; private set; }

		/// <summary>
		/// Gets the attributes defined for the RawTDB element.
		/// </summary>
		public IDictionary<string, string> Attributes { get; private set; }

		/// <summary>
		/// Gets the key-value pairs defined in the ControllerCustomFields element.
		/// </summary>
		public IDictionary<string, string> CustomFields { get; private set; }

		/// <summary>
		/// Determines whether there is an attribute with the given name.
		/// </summary>
		/// <param name="attrName">Attribute name to test.</param>
		/// <returns>True if the controller has the named attribute, false otherwise.</returns>
		public bool ContainsAttr(string attrName)
		{
			// Null names return false instead of letting the dictionary throw.
			return attrName != null && this.Attributes.ContainsKey(attrName);
		}

		/// <summary>
		/// Gets the value of an Attribute.  A default value can be supplied in cases
		/// where the attr does not exist or does not contain a well-formed value.
		/// T must be a simple value type.
		/// </summary>
		public T GetAttrValue<T>(string attrName, T defaultValue) where T : IConvertible
		{
			// Strings pass through unchanged; "0x" values are parsed as hex Int32 and then
			// converted, so "0x1F" read as ushort gives 31; other values convert with invariant
			// culture.
			string stringVal = this.ContainsAttr(attrName) ? this.Attributes[attrName] : null;
			T result;

			if (!string.IsNullOrEmpty(stringVal))
			{
				if (typeof(T) == typeof(string))
				{
					result = (T)(object)stringVal;
				}
				else if (stringVal.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
				{
					int temp = Utility.ParseAsInt32(stringVal, defaultValue.ToInt32(invNumberFmt), false);
					// A hex value that fits Int32 but not T still throws here, for example
					// "0x10000" read as ushort, because this branch has no catch.
					result = (T)((IConvertible)temp).ToType(typeof(T), invNumberFmt);
				}
				else
				{
					try
					{
						result = (T)((IConvertible)stringVal).ToType(typeof(T), invNumberFmt);
					}
					catch (Exception ex)
					{
						// A conversion failure is logged at debug level only and yields the
						// default.
						result = defaultValue;
						Logger.DebugFormat("{0} while converting attribute '{1}' to type {2}.", ex.GetType().Name, attrName, typeof(T).Name);
					}
				}
			}
			else
			{
				result = defaultValue;
			}
			return result;
		}

		/// <summary>
		/// Determines whether this instance and a specified object, which must also
		/// be a ControllerTDBEntry object, have the same product ID.
		/// </summary>
		public override bool Equals(object obj)
		{
			// Equality and hashing follow ProductID alone, so two entries with different keys but
			// the same product ID compare equal.
			bool result = false;
			ControllerTDBEntry ctdb = obj as ControllerTDBEntry;
			if (ctdb != null)
			{
				result = this.ProductID.Equals(ctdb.ProductID);
			}
			return result;
		}

		/// <summary>
		/// Returns the hash code for this instance, based on the hash code
		/// for the product ID.
		/// </summary>
		public override int GetHashCode()
		{
			return this.ProductID.GetHashCode();
		}

		/// <summary>
		/// Returns the string representation of this instance.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0} ({1})", this.GetType().Name, this.CatalogID);
		}

        /// <summary>
		/// CCW logger instance
		/// </summary>
		private static CCWLogger logger;

		/// <summary>
		/// InvariantCulture formatter
		/// </summary>
		private readonly IFormatProvider invNumberFmt = CultureInfo.InvariantCulture.NumberFormat;
	}
}
