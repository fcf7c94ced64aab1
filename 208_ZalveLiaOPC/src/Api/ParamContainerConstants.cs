namespace ZalveLia.Opc.Api
{
    /// <summary>
    /// Container for the various used constants in the DLL
    /// </summary>
    public static class ParamContainerConstants
    {
        /// <summary>
        /// With the ZalveLia 5 software, project could be loaded on target
        /// by portions of variables. This allow to load a project by chunk and select which variables will often change 
        /// time while executing. This would help optimize memory usage in the target PC's embedded memory.
        /// <para>This constants is used to notify to the target that all the variables section are to be removed from the project
        /// before loading it</para>
        /// </summary>
        public const uint PROJECT_LOADING_SECTION_NO_VAR = 0x00000000;

        /// <summary>
        /// With the ZalveLia 5 software, project could be loaded on target
        /// by portions of variables. This allow to load a project by chunk and select which variables will often change 
        /// time while executing. This would help optimize memory usage in the target PC's embedded memory.
        /// <para>This constants is used to notify to the target that only the variables related to the system 
        /// services shall be loaded from the project before loading it.</para>
        /// </summary>
        public const uint PROJECT_LOADING_SECTION_SYS_VAR = 0x00000001;

        /// <summary>
        /// With the ZalveLia 5 software, project could be loaded on target
        /// by portions of variables. This allow to load a project by chunk and select which variables will often change 
        /// time while executing. This would help optimize memory usage in the target PC's embedded memory.
        /// <para>This constants is used to notify to the target that all but the variables related to the system 
        /// services shall be loaded from the project before loading it.</para>
        /// </summary>
        public const uint PROJECT_LOADING_SECTION_REGULAR_VAR = 0x00000002;

        /// <summary>
        /// With the ZalveLia 5 software, project could be loaded on target
        /// by portions of variables. This allow to load a project by chunk and select which variables will often change 
        /// time while executing. This would help optimize memory usage in the target PC's embedded memory.
        /// <para>This constants is used to notify to the target that all the variables sections (regular and system
        /// variables) are to be loaded from the project before loading it</para>
        /// </summary>
        public const uint PROJECT_LOADING_SECTION_ALL_VAR = 0x00000003;

        /// <summary>
        /// constant representing the web server's parameters for the loading mode
        /// </summary>
        public const string PROJECT_LOADING_MODE_PARAM = "lm=";

        /// <summary>
        /// constant representing the web server's parameters for the target type
        /// </summary>
        public const string PROJECT_LOADING_TARGET_PARAM = "tt=";

        /// <summary>constant</summary>
        public  const int ISA_TARGET_TYPE_SIM = 0;

        /// <summary>constant</summary>
        public const int ISA_TARGET_TYPE_TIC = 1;

        /// <summary>constant</summary>
        public const int ISA_TARGET_TYPE_C = 2;

        /// <summary>The default target type is TIC</summary>
        public static int DEFAULT_targetType = ISA_TARGET_TYPE_TIC;
    }
}
