namespace EvvoLor.Loader
{
    // Target type
    // IMPORTANT : Put in the same order as
    //  common/define/proj_tab.h
    //  kernel/port/cortexm3/construct_tcp_ip.c
    //  C:/Program Files/ZalveLia/Zalvelia20/np_debugarch_92/modef32.ind
    //
    // To simplify INI file conversion, these values are also found in
    //  common/define/proj_tab.h
    //  Kernel/port/cortexm3/construct_tcp_ip.c
    public enum TargetType
    {
        /// <summary>
        /// The order sets the numbers 0, 1 and 2, which must match the controller-side tables
        /// listed above.
        /// </summary>
        Simulator,
        VmTic,
        CCode
    };
}
