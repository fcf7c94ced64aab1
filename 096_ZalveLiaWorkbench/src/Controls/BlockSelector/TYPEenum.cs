namespace ZalveLia.Workbench.Controls.BlockSelector
{
    public enum TYPEenum
    {
        /// <summary>
        /// Block type codes that are used as they stand.
        /// </summary>
        IFU,
        IFB,
        SFU,
        SFB,
        OPE,
        QBF,
        QCF,
        CFU,
        CFB, QCB, DAT, AFB,
        // Not yet computed: WbBlockInfo's cached item type before its first read (next free value).
        Unknown
    }
}
