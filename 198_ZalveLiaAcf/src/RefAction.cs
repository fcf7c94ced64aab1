/*
 * Action-like delegates that take one to four arguments by ref, so a callback can reassign the
 * caller's variables.
 */
namespace ZalveLia.Acf
{
    public delegate void RefAction<T1>(ref T1 arg1);
    public delegate void RefAction<T1, T2>(ref T1 arg1, ref T2 arg2);
    public delegate void RefAction<T1, T2, T3>(ref T1 arg1, ref T2 arg2, ref T3 arg3);
    public delegate void RefAction<T1, T2, T3, T4>(ref T1 arg1, ref T2 arg2, ref T3 arg3, ref T4 arg4);
}
