namespace NORSAREX.DeviceGraphicViewCtrl {
    /// <summary>
    /// Const stand for the Connection Count
    /// </summary>
    public static class ConstDef {
        /// <summary>
        /// default interpt area height
        /// </summary>
        private const double InterptAreaHeight = 98;

        /// <summary>
        /// Default graph area height
        /// </summary>
        private const double GraphicHeight = 182;

        /// <summary>
        /// Default conjunction width
        /// </summary>
        private const double ConjunctionWidth = 25;

        /// <summary>
        /// Expected connection count
        /// </summary>
        public const double ConnectionNumber = 2;

        /// <summary>
        /// Height rate of interpt area when there is no displayd connection
        /// </summary>
        public const double InterptAreaHeightRate = InterptAreaHeight/GraphicHeight;

        /// <summary>
        /// Width rate of conjunction area according to overall height when there is no displayd connection
        /// </summary>
        public const double ConjunctionWidthRateWithHeight = ConjunctionWidth/GraphicHeight;
    }
}
