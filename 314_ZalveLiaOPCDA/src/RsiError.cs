namespace ZalveLia.OPC.DA
{
    public enum RsiError : byte
    {
        /// <summary>
        /// This is the zero value, so an unset error field reads as no error.
        /// </summary>
        Rsi_Err_OK,             // No error at all 
        Rsi_Err_TimeOut,        // RDA communication timeout 
        Rsi_Err_RxBadAnswerSize,// Received answer size is not correct 
        Rsi_Err_RxBadVarCount,  // Received answer does not have the asked number of variables 
        /// <summary>
        /// The code range tells the source: codes 1 to 255 can come from either the target or the
        /// IO server, and codes from 256 up come from the target.
        /// </summary>
        Rsi_Err_RxBadAnswerCode,// Received answer revealed a non zero error code. It could be a debug Target error or an IO Server (Iosrv) error if code is between 1 and 255. Otherwise it is a debug Target error if code is upper than 256. 
        Rsi_Err_RxBadIxlAnswerCode, // Received answer revealed a non zero IXL error code. 
        /// <summary>
        /// A mismatch means this side and the controller disagree about the table layout, so it is
        /// not a passing line fault.
        /// </summary>
        Rsi_Err_RxBadRetCheck,  // Received answer revealed a non matching check code. Values sent does not match values received. This means that DSA is not in sync with two_tab.h file... 
        Rsi_Err_RxGenericError, // Communication good, but the return code is not Ok 
        Rsi_Err_SystemException,// System Error 
        Rsi_Err_BadParameter,   // One the parameter is not correct 
        /// <summary>
        /// The header is checked before the body, so a bad header checksum means the body was never
        /// examined.
        /// </summary>
        Rsi_Err_BadHeaderChecksum,  // The header checksum is not correct 
        Rsi_Err_BadBodyChecksum // The body checksum is not correct 
    };
}
