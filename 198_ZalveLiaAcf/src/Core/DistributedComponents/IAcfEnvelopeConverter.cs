namespace ZalveLia.Acf.Core.DistributedComponents
{
    /// <summary>Provides a conversion procedure for IAcfEnvelope instances.</summary>
    public interface IAcfEnvelopeConverter
    {
        /// <summary>Converts an envelope.</summary>
        /// <param name="source">
        /// Envelope to convert. Instance of an envelope that should be retrieved e.g. by deserializing from a file.
        /// </param>
        /// <returns>Converted instance of the envelope.</returns>
        IAcfEnvelope Convert(IAcfEnvelope source);
    }
}
