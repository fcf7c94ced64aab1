using System.Collections.Generic;

namespace SELDALOR.Micro800.Security
{
    /// <summary>
    /// The hash algorithms a device may offer for its keyed access, as bits of the capability mask
    /// sent with a key exchange; the device answers with the one it picked.
    /// </summary>
    public enum Micro800CryptographicCapability : ushort
    {
        None = 0x0000,
        Sha1 = 0x0001,
        Sha256 = 0x0002,
    }

    public enum Micro800AuthenticationFactoryVersion
    {
        Version10,
    }

    public static class Micro800AuthenticationFactoryFactory
    {
        public static Micro800AuthenticationFactory GetAuthenticationFactory(Micro800AuthenticationFactoryVersion version)
        {
            return new Micro800AuthenticationFactory();
        }
    }

    /// <summary>
    /// The key generators of one version of the device protocol, by the capability each serves.
    /// </summary>
    public class Micro800AuthenticationFactory
    {
        private readonly Dictionary<Micro800CryptographicCapability, Micro800Authentication> generators_ =
            new Dictionary<Micro800CryptographicCapability, Micro800Authentication>();

        public Micro800AuthenticationFactory()
        {
            Micro800Authentication sha256 = new Micro800Authentication();
            generators_[sha256.Capability] = sha256;
        }

        public IEnumerable<Micro800CryptographicCapability> CapabilityList
        {
            get { return generators_.Keys; }
        }

        /// <summary>
        /// The generator for a capability, or null when this version has none for it.
        /// </summary>
        public Micro800Authentication GetAuthenticationObject(Micro800CryptographicCapability capability)
        {
            Micro800Authentication generator;
            return generators_.TryGetValue(capability, out generator) ? generator : null;
        }
    }
}
