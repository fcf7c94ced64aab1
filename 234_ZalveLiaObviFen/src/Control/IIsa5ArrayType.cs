/*
 * Describes an array data type that also carries a CRC and exposes fields, narrowing the element
 * library to the typed library and letting callers size and resize its dimensions.
 */
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.Control
{
  public interface IIsa5ArrayType : IAcfArrayType,
                                    IIsa5CRC,
                                    IIsa5DataType,
                                    ZalveLia.Acf.Control.IAcfFieldCollectionProvider
  {
    new IIsa5Library ElementLibrary { get; set; }

    long GetDimensionTotalSize(IAcfArrayDimension dimension);

    void UpdateDimensions(IAcfRange[] ranges);
  }
}
