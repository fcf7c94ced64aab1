/*
 * Factory contracts, each itself an IAcfPart. The non-generic one only answers whether a given
 * type may be created; the generic ones build a TResult, itself an IAcfPart, from zero to ten
 * typed arguments. The generic interfaces do not inherit IAcfFactory, so holding one gives no
 * IsAllowCreatePart check unless the class also implements IAcfFactory.
 */
using System;

namespace ZalveLia.Acf
{
    public interface IAcfFactory : IAcfPart
    {
        bool IsAllowCreatePart(Type objectType);
    }

    public interface IAcfFactory<TResult> : IAcfPart where TResult : IAcfPart
    {
        TResult CreatePart();
    }
    /// <summary>
    /// The type parameters have no in or out modifiers, so these interfaces are invariant: a
    /// factory with a derived result type cannot be assigned to one declared with the base result
    /// type.
    /// </summary>
    public interface IAcfFactory<T, TResult> : IAcfPart where TResult : IAcfPart
    {
        TResult CreatePart(T param);
    }
    public interface IAcfFactory<T1, T2, TResult> : IAcfPart where TResult : IAcfPart
    {
        TResult CreatePart(T1 param1, T2 param2);
    }
    public interface IAcfFactory<T1, T2, T3, TResult> : IAcfPart where TResult : IAcfPart
    {
        TResult CreatePart(T1 param1, T2 param2, T3 param3);
    }
    public interface IAcfFactory<T1, T2, T3, T4, TResult> : IAcfPart where TResult : IAcfPart
    {
        TResult CreatePart(T1 param1, T2 param2, T3 param3, T4 param4);
    }
    public interface IAcfFactory<T1, T2, T3, T4, T5, TResult> : IAcfPart where TResult : IAcfPart
    {
        TResult CreatePart(T1 param1, T2 param2, T3 param3, T4 param4, T5 param5);
    }
    public interface IAcfFactory<T1, T2, T3, T4, T5, T6, TResult> : IAcfPart where TResult : IAcfPart
    {
        TResult CreatePart(T1 param1, T2 param2, T3 param3, T4 param4, T5 param5, T6 param6);
    }
    public interface IAcfFactory<T1, T2, T3, T4, T5, T6, T7, TResult> : IAcfPart where TResult : IAcfPart
    {
        TResult CreatePart(T1 param1, T2 param2, T3 param3, T4 param4, T5 param5, T6 param6, T7 param7);
    }
    public interface IAcfFactory<T1, T2, T3, T4, T5, T6, T7, T8, TResult> : IAcfPart where TResult : IAcfPart
    {
        TResult CreatePart(T1 param1, T2 param2, T3 param3, T4 param4, T5 param5, T6 param6, T7 param7, T8 param8);
    }
    public interface IAcfFactory<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult> : IAcfPart where TResult : IAcfPart
    {
        TResult CreatePart(T1 param1, T2 param2, T3 param3, T4 param4, T5 param5, T6 param6, T7 param7, T8 param8, T9 param9);
    }
    /// <summary>
    /// Ten arguments is the widest form; a creation that needs more must group its arguments into
    /// one type.
    /// </summary>
    public interface IAcfFactory<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, TResult> : IAcfPart where TResult : IAcfPart
    {
        TResult CreatePart(T1 param1, T2 param2, T3 param3, T4 param4, T5 param5, T6 param6, T7 param7, T8 param8, T9 param9, T10 param10);
    }
}
