/*
 * Contract for objects restoring their state from a CArchive and BinaryReader.
 */
using System.IO;
using ZenmeTro;

namespace ValnoZa
{
    public interface IMfcSerializable
    {
        void Deserialize(CArchive archive, BinaryReader reader);
    }
}
