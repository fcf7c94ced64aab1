namespace LORLEVEX.Model.DPI.DeviceLogix
{
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;

/// <summary>
/// Represents all of the Software Dlx files generated for each DeviceLogix file transfer.
/// </summary>
[DataContract]
public class SoftwareDlxJson : IEquatable<SoftwareDlxJson>
{
    /// <summary>
    /// Gets the items in this file.
    /// </summary>
    [DataMember(Name = "list")]
    List<SoftwareDlxJsonItem> m_items = new List<SoftwareDlxJsonItem>();

    /// <summary>
    /// Gets the items in this file.
    /// </summary>
    public IReadOnlyList<SoftwareDlxJsonItem> Items => m_items;

    /// <summary>
    /// Deserialization constructor. See MSDN <see cref="ObjectDeserializationMethod">ObjectDeserialization</see> for more details.
    /// </summary>
    /// <remarks>Fields listed in the deserialization constructor are required when items are set.</remarks>
    SoftwareDlxJson()
    {}

    /// <summary>
    /// Initializes a new instance of the SoftwareDlxJson class.
    /// </summary>
    /// <param name="items">Items to be populated in the Software Dlx Json file.</param>
    public SoftwareDlxJson(IEnumerable<SoftwareDlxJsonItem> items)
    {
        // Items are stored in ascending path order so that two instances built from the same paths
        // in any order compare equal and serialize to the same JSON; a null path in the input
        // makes the sort throw.
        m_items.AddRange(items);
        // The sort keys are port, parameter, start bit and bit count only, so paths differing only
        // in product code keep an unspecified relative order.
        m_items.Sort((a, b) => a.Path.CompareTo(b.Path));
    }

    #region Serialization, Deserialization and Equality Methods

    /// <summary>
    /// Converts the object to a Json string.
    /// </summary>
    /// <returns>The Json string representing the object.</returns>
    public string ToJson()
    {
        var serializer = new DataContractJsonSerializer(typeof(SoftwareDlxJson));
        using (var stream = new MemoryStream())
        {
            serializer.WriteObject(stream, this);
            // Rewinding does not matter to ToByteArray, which returns the whole buffer regardless
            // of position.
            stream.Position = 0;
            // The output is UTF-8 text with the members named by the DataMember attributes, such
            // as "list" and "dpiPath".
            return Encoding.UTF8.GetString(stream.ToByteArray());
        }
    }

    /// <summary>
    /// Converts a Json string to the object.
    /// </summary>
    /// <param name="json">The json string to translate.</param>
    /// <returns>The object represented by the Json string.</returns>
    public static SoftwareDlxJson ParseJson(string json)
    {
        var serializer = new DataContractJsonSerializer(typeof(SoftwareDlxJson));
        using (var stream = new MemoryStream())
        {
            stream.Write(Encoding.UTF8.GetBytes(json));
            // The stream must be rewound after writing, otherwise ReadObject starts at the end and
            // finds no content.
            stream.Position = 0;
            // Because the private constructor and field initializers do not run during data
            // contract deserialization, a JSON without "list" leaves the item list null.
            return (SoftwareDlxJson)serializer.ReadObject(stream);
        }
    }

    /// <summary>
    /// Equality operator overload.
    /// </summary>
    /// <param name="first">First Item.</param>
    /// <param name="second">Second Item.</param>
    /// <returns>True if first and second are equal.</returns>
    public static bool operator ==(SoftwareDlxJson first, SoftwareDlxJson second)
    {
        // object.Equals treats two nulls as equal and calls the typed Equals only when both are
        // non-null.
        return object.Equals(first, second);
    }

    /// <summary>
    /// Inequality operator overload.
    /// </summary>
    /// <param name="first">First Item.</param>
    /// <param name="second">Second Item.</param>
    /// <returns>True if first and second are unequal.</returns>
    public static bool operator !=(SoftwareDlxJson first, SoftwareDlxJson second)
    {
        return !object.Equals(first, second);
    }

    /// <see cref="ObjectEquals"/>
    public override bool Equals(object obj)
    {
        return Equals(obj as SoftwareDlxJson);
    }

    /// <see cref="ObjectGetHashCode"/>
    public override int GetHashCode()
    {
        // The hash follows the item sequence, matching the ordered comparison used by Equals.
        return IntHashAlgorithm.GetSequenceHash(Items);
    }

    /// <see cref="IEquatableEquals"/>
    public virtual bool Equals(SoftwareDlxJson other)
    {
        // An exact type check keeps equality symmetric between a base instance and a derived one.
        if (other.IsNull() || GetType() != other.GetType())
        {
            return false;
        }

        // Items are compared element by element in stored order, which the sort in the constructor
        // makes independent of input order.
        return Items.SequenceEqual2(other.Items);
    }
    #endregion
}

/// <summary>
/// Represents a DPI Path.
/// </summary>
[DataContract]
public class SoftwareDlxJsonDpiPath : IEquatable<SoftwareDlxJsonDpiPath>, IComparable<SoftwareDlxJsonDpiPath>, IComparable
{
    /// <summary>
    /// Gets the ProductCode value.
    /// </summary>
    [DataMember(Name = "productCode", Order = 0)]
    ushort m_productCode;

    /// <summary>
    /// Gets the PortNumber value.
    /// </summary>
    [DataMember(Name = "portId", Order = 1)]
    byte m_portNumber;

    /// <summary>
    /// Gets the ParameterNumber value.
    /// </summary>
    [DataMember(Name = "parameterNum", Order = 2)]
    ushort m_parameterNumber;

    /// <summary>
    /// Gets the StartBit value.
    /// </summary>
    [DataMember(Name = "startBit", Order = 3)]
    byte m_startBit;

    /// <summary>
    /// Gets the BitCount value.
    /// </summary>
    [DataMember(Name = "bitCount", Order = 4)]
    byte m_bitCount;

    /// <summary>
    /// Gets the ProductCode value.
    /// </summary>
    public ushort ProductCode => m_productCode;

    /// <summary>
    /// Gets the PortNumber value.
    /// </summary>
    public byte PortNumber => m_portNumber;

    /// <summary>
    /// Gets the ParameterNumber value.
    /// </summary>
    public ushort ParameterNumber => m_parameterNumber;

    /// <summary>
    /// Gets the StartBit value.
    /// </summary>
    public byte StartBit => m_startBit;

    /// <summary>
    /// Gets the BitCount value.
    /// </summary>
    public byte BitCount => m_bitCount;

    /// <summary>
    /// Deserialization constructor. See MSDN <see cref="ObjectDeserializationMethod">ObjectDeserialization</see> for more details.
    /// </summary>
    /// <remarks>Fields listed in the deserialization constructor are required when items are set.</remarks>
    SoftwareDlxJsonDpiPath()
    {}

    /// <summary>
    /// Initializes a new instance of the SoftwareDlxJsonDpiPath class.
    /// </summary>
    /// <param name="productCode">Represents the specific product code part number upon which configuration settings are based.</param>
    /// <param name="portNumber">The port or slot number of the module in the drive with the device to configure.</param>
    /// <param name="parameterNumber">The parameter number in the module.</param>
    /// <param name="startBit">The starting bit of a parameter.</param>
    /// <param name="bitCount">The number of bits in the parameter.</param>
    public SoftwareDlxJsonDpiPath(ushort productCode, byte portNumber, ushort parameterNumber, byte startBit, byte bitCount)
    {
        m_productCode = productCode;
        m_portNumber = portNumber;
        m_parameterNumber = parameterNumber;
        m_startBit = startBit;
        m_bitCount = bitCount;
    }

    /// <summary>
    /// Gets a DpiIndirect based on this path.
    /// </summary>
    /// <param name="node">The node to put in the DpiIndirect.</param>
    /// <returns>The DpiIndirect.</returns>
    public DpiIndirect GetIndirect(IDpiNode node)
    {
        // A bit count of zero means the whole parameter is referenced, so no bit is passed; any
        // nonzero count passes the start bit alone, and the count itself is not carried into the
        // indirect.
        return new DpiIndirect(node, PortNumber, ParameterNumber, BitCount == 0 ? new byte?() : StartBit, string.Empty);
    }

    /// <summary>
    /// Gets a DpiIndirect based on this path.
    /// </summary>
    /// <param name="indirect">The indirect to convert from.</param>
    /// <param name="node">The DeviceLogix node</param>
    /// <returns>The DpiIndirect.</returns>
    public static SoftwareDlxJsonDpiPath FromIndirect(DpiIndirect indirect, IDpiNode node)
    {
        var portNumber = indirect.Slot;

        IDpiPort port;
        if (!node.Ports.TryGetValue(portNumber, out port))
        {
            // The product code comes from the port's device, so an indirect that names an absent
            // slot cannot be converted.
            throw new Exception("Port referenced by indirect doesn't exist");
        }

        // The node must also be an IStdDriveNode, otherwise this cast throws InvalidCastException.
        var productCode = StdDriveHelper.GetProductCode((DraroVioId)port.BasicId, ((IStdDriveNode)node).Utility);
        var paramNumber = indirect.Parameter;
        var startBit = indirect.Bit;
        // An indirect that uses a bit value maps to a one-bit path, for example bit 3 gives start
        // bit 3 and bit count 1; otherwise the count is 0 and the whole parameter is meant.
        var bitLength = (byte)(indirect.BitValueIsUsed ? 1 : 0);

        return new SoftwareDlxJsonDpiPath(productCode, portNumber, paramNumber, startBit, bitLength);
    }

    /// <summary>
    /// Equality operator overload.
    /// </summary>
    /// <param name="first">First Item.</param>
    /// <param name="second">Second Item.</param>
    /// <returns>True if first and second are equal.</returns>
    public static bool operator ==(SoftwareDlxJsonDpiPath first, SoftwareDlxJsonDpiPath second)
    {
        return object.Equals(first, second);
    }

    /// <summary>
    /// Inequality operator overload.
    /// </summary>
    /// <param name="first">First Item.</param>
    /// <param name="second">Second Item.</param>
    /// <returns>True if first and second are unequal.</returns>
    public static bool operator !=(SoftwareDlxJsonDpiPath first, SoftwareDlxJsonDpiPath second)
    {
        return !object.Equals(first, second);
    }

    /// <see cref="ObjectEquals"/>
    public override bool Equals(object obj)
    {
        return Equals(obj as SoftwareDlxJsonDpiPath);
    }

    /// <see cref="ObjectGetHashCode"/>
    public override int GetHashCode()
    {
        // Every field compared in Equals is included here so that equal paths hash alike.
        return IntHashAlgorithm.GetHashCode(BitCount, ParameterNumber, PortNumber, ProductCode, StartBit);
    }

    /// <see cref="IEquatableEquals"/>
    public virtual bool Equals(SoftwareDlxJsonDpiPath other)
    {
        if (other.IsNull() || GetType() != other.GetType())
        {
            return false;
        }

        return BitCount == other.BitCount &&
                ParameterNumber == other.ParameterNumber &&
                PortNumber == other.PortNumber &&
                ProductCode == other.ProductCode &&
                StartBit == other.StartBit;
    }

    /// <see cref="IComparableCompareTo"/>
    public int CompareTo(SoftwareDlxJsonDpiPath other)
    {
        // A null argument sorts after every non-null path.
        if (other.IsNull())
        {
            return -1;
        }

        // Ordering is by port, then parameter, then start bit, then bit count; for example port 2
        // parameter 10 sorts before port 2 parameter 11, and both sort before any port 3 path.
        if (PortNumber != other.PortNumber)
        {
            return PortNumber.CompareTo(other.PortNumber);
        }

        if (ParameterNumber != other.ParameterNumber)
        {
            return ParameterNumber.CompareTo(other.ParameterNumber);
        }

        if (StartBit != other.StartBit)
        {
            return StartBit.CompareTo(other.StartBit);
        }

        if (BitCount != other.BitCount)
        {
            return BitCount.CompareTo(other.BitCount);
        }

        // Product code is not part of the ordering, so paths that differ only in product code
        // compare as 0 here yet are unequal under Equals.
        return 0;
    }

    /// <see cref="IComparableCompareTo"/>
    public int CompareTo(object obj)
    {
        return CompareTo(obj as SoftwareDlxJsonDpiPath);
    }
}

/// <summary>
/// Represents a Software Dlx item.
/// </summary>
[DataContract]
public class SoftwareDlxJsonItem : IEquatable<SoftwareDlxJsonItem>
{
    /// <summary>
    /// Gets the Path value.
    /// </summary>
    [DataMember(Name = "dpiPath")]
    SoftwareDlxJsonDpiPath m_path;

    /// <summary>
    /// Gets the Path value.
    /// </summary>
    public SoftwareDlxJsonDpiPath Path => m_path;

    /// <summary>
    /// Deserialization constructor. See MSDN <see cref="ObjectDeserializationMethod">ObjectDeserialization</see> for more details.
    /// </summary>
    /// <remarks>Fields listed in the deserialization constructor are required when items are set.</remarks>
    SoftwareDlxJsonItem()
    {}

    /// <summary>
    /// Initializes a new instance of the SoftwareDlxJsonItem class.
    /// </summary>
    /// <param name="path">The DPI path for the Software Dlx item.</param>
    public SoftwareDlxJsonItem(SoftwareDlxJsonDpiPath path)
    {
        m_path = path;
    }

    /// <summary>
    /// Equality operator overload.
    /// </summary>
    /// <param name="first">First Item.</param>
    /// <param name="second">Second Item.</param>
    /// <returns>True if first and second are equal.</returns>
    public static bool operator ==(SoftwareDlxJsonItem first, SoftwareDlxJsonItem second)
    {
        return object.Equals(first, second);
    }

    /// <summary>
    /// Inequality operator overload.
    /// </summary>
    /// <param name="first">First Item.</param>
    /// <param name="second">Second Item.</param>
    /// <returns>True if first and second are unequal.</returns>
    public static bool operator !=(SoftwareDlxJsonItem first, SoftwareDlxJsonItem second)
    {
        return !object.Equals(first, second);
    }

    /// <see cref="ObjectEquals"/>
    public override bool Equals(object obj)
    {
        return Equals(obj as SoftwareDlxJsonItem);
    }

    /// <see cref="ObjectGetHashCode"/>
    public override int GetHashCode()
    {
        // This throws when the path is null, which can happen after deserializing JSON that has no
        // "dpiPath".
        return Path.GetHashCode();
    }

    /// <see cref="IEquatableEquals"/>
    public virtual bool Equals(SoftwareDlxJsonItem other)
    {
        if (other.IsNull() || GetType() != other.GetType())
        {
            return false;
        }

        // Path equality covers all five fields, including product code.
        return Path.Equals(other.Path);
    }
}
}
