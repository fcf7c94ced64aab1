namespace ZalveLia.Workbench.Controls.BlockLibrary {
    public enum WbAnchor {
        /// <summary>
        /// Middle and Center share the value 1, so they cannot be told apart at run time.
        /// </summary>
        Top = 0x020,  //(32)
        Bottom = 0x80,  //(128)
        Middle = 0x01,  //(1)
        Center = 0x01,  //(1)
        Left = 0x100,  //(256)
        Right = 0x40,  //(64)
        NONE = 0, // no anchor flag: a POU with no block shape
    }
}
