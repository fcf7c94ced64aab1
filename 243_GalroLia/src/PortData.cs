/*
 * Holds one port's family, custom and configuration codes, its revision and its port number. Each
 * value is set once in the constructor and exposed only through get-only properties.
 */
namespace GalroLia
{
    public class PortData
    {
        public PortData(int familyCode, int customCode, double revision, int configCode, int portNumber)
        {
            FamilyCode = familyCode;
            CustomCode = customCode;
            Revision = revision;
            ConfigCode = configCode;
            PortNumber = portNumber;
        }
        public int FamilyCode { get; }
        public int CustomCode { get; }
        public double Revision { get; }
        public int ConfigCode { get; }
        public int PortNumber { get; }
    }
}
