/*
 * Pairs a name with an initial value, both stored as strings.
 */
namespace ZalveLia.MLConverter.Mapping
{
    public class InterruptInfo
    {
        public string Name { get; set; }
        public string InitialValue { get; set; }
    }
}
