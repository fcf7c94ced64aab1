namespace ZenmeTro
{
    /// <summary>
    /// Encapsulates information about conditional widgets in diagram
    /// </summary>
    public class ConditionalCheck
    {

        /// <summary>
        /// The condition holds when bit m_BitNumber of this parameter's value equals m_BitValue.
        /// The bit number is stored without range checking.
        /// </summary>
        private ParameterID m_ConditionalParameter;
        private int m_BitNumber;
        private bool m_BitValue;

        /// <summary>
        /// The conditions parameter ID.
        /// </summary>
        public ParameterID Parameter { get { return m_ConditionalParameter; } }
        /// <summary>
        /// The bit to monitor.
        /// </summary>
        public int Bit { get { return m_BitNumber; } }
        /// <summary>
        /// The value of the bit to cause the condition.
        /// </summary>
        public bool BitValue { get { return m_BitValue; } }

        /// <summary>
        /// Gets an instance of the <see cref="ConditionalCheck"/> object.
        /// </summary>
        public ConditionalCheck(ParameterID parameter, int bit, bool value)
        {
            // Values are stored as given; the bit number is not range-checked.
            m_ConditionalParameter = parameter;
            m_BitNumber = bit;
            m_BitValue = value;
        }
    }
}
