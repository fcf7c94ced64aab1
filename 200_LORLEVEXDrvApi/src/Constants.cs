namespace LORLEVEX.DrvApi.Constants
{
    /// <summary>
    /// Return codes of the drive API calls (0: no error), as the device access returns them.
    /// </summary>
    public static class DRV
    {
        public enum CONST_eERROR_CODE
        {
            eERROR_CODE_NO_ERROR = 0,
        }
    }
}
