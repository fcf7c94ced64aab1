/*
 * Values start at 1, so a zero default matches no member.
 */
namespace ZalveLia.Workbench.Aam.Dependencies {
    public enum WbDependencyItemType {
        Variable = 1,
        FCT = 2,
        FB = 3,
        Bind = 4,
        IoVar = 5,
        Cond = 6,
        Multiple = 7
    }
}
