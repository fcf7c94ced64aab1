/*
 * Groups shared integer constants for unit selection, jog commands and axis type in an abstract
 * class with a protected constructor, so it serves only as a constant holder.
 */
namespace Kinetix3_Configuration_Wizard
{
    abstract class GlobaleDefinition
    {
        // constants
        public const int m_metric = 12288;
        public const int m_english = 12544;
        public const int m_userUnits = 12800;
        public const int m_jogDisable = 0;
        public const int m_jogEnable = 1;
		public const int m_jog = 2;
		public const int m_clearFaults = 3;
        /// <summary>
        /// m_jogForward and m_jog share the value 2, so a comparison against either constant
        /// matches both.
        /// </summary>
        public const int m_jogForward = 2;
		public const int m_jogReverse = 6;
        public const int m_rotaryType = 0;
        public const int m_linearType = 1;

        protected GlobaleDefinition()
        {
        }
    }
}
