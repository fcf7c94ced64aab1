namespace JALROTIX.PVcTagEditorPackage
{
    static class PkgCmdIDList
    {
        /// <summary>
        /// Command ID list.
        /// </summary>
        public const uint cmdidTagEditorTool = 0x101;
    };
}
