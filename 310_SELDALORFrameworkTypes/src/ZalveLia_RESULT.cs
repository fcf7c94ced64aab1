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
        /// <summary>
        /// The results the CCW utilities (020) give for an unknown object and for a request that
        /// did nothing; no file gives their values, so the next free ones are taken.
        /// </summary>
        ISG_ERR_UNKNOW_OBJECT = ERROR + 1,
        ISG_ERR_IN_PROCESSING,
        /// <summary>
        /// The results the shell utilities (126) give for a missing argument, an object that
        /// cannot be made, an object that already exists and a variable not found; no file gives
        /// their values, so the next free ones are taken.
        /// </summary>
        INVALID_ARGUMENT,
        INVALID_OBJECT_ERROR,
        DUPLICATE_OBJECT,
        VAR_NOT_FOUND,
    }
}
