namespace NORSAREX.Base
{
    // Point the style of the board config info table.
    public enum BordersStyle
    {
        /// <summary>
        /// This style is for LC200N, LC280N, LC320N
        /// LOC1, LOC2:32, VISI IN1, IN2:15, and OUT1:22
        /// </summary>
        LeftRightWithoutBorder,
        /// <summary>
        ///  This style is for LC48, LC96
        ///  LOC1 (Signature1):32, LOC2(Signature2):32, LOC3(Signature3):32, LOC4(Signature4):32, and OUT1:8
        /// </summary>
        Signature
    };
}
