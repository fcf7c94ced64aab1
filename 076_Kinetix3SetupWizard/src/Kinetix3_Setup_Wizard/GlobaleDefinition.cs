/*
 * Declares constant integer codes: three for unit systems and two for position mode, rotary or
 * linear.
 */
namespace Kinetix3_Setup_Wizard
{
    /// <summary>
    /// Being abstract, it can't be instantiated; its constants are read through the class name.
    /// </summary>
    abstract class GlobaleDefinition
    {
        #region Unit System Define
        public const int m_metric = 0X3000;
        public const int m_english = 0X3100;
        public const int m_userUnits = 0X3200;
        #endregion
        #region Position Mode Setup Define
        public const int m_rotaryType = 0X00;
        public const int m_linearType = 0X01;
        #endregion
    }
}
