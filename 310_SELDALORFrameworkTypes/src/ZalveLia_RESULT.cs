namespace SELDALOR.Framework.Types
{
    public enum ZalveLia_RESULT
    {
        /// <summary>
        /// SUCCESS is explicitly zero; NOOP, FAIL and ERROR follow as 1, 2 and 3.
        /// </summary>
        SUCCESS = 0,
        NOOP,
        FAIL,
        ERROR,
    }
}
