namespace ZalveLia.Acf.Aam.Util
{
    using System;
    using ZalveLia.Acf.Control;

    /// <summary>
    /// Questions about program units asked by the block selector (096) and the ladder editor (069).
    /// </summary>
    public static class PouUtils
    {
        /// <summary>
        /// Whether an instance of the block can be declared in the context unit: the block is a
        /// function block that does not hold the context (no cycle). The second item is the type
        /// the instance is declared with: the block's instance type service, else the block
        /// itself when it is one.
        /// </summary>
        public static Tuple<bool, IAcfPouInstanceType> IsInstanciable(IAcfPou context, IAcfPou pou)
        {
            if (pou == null)
            {
                return Tuple.Create(false, (IAcfPouInstanceType)null);
            }
            var instanceType = pou.GetService(typeof(IAcfPouInstanceType)) as IAcfPouInstanceType ?? pou as IAcfPouInstanceType;
            bool isBlock = pou.Kind == AcfPouKind.FunctionBlock || pou.Kind == AcfPouKind.BasicFunctionBlock
                || pou.Kind == AcfPouKind.CompositeFunctionBlock || pou.Kind == AcfPouKind.Composite;
            bool instanciable = isBlock && !pou.HasDescendantOfType(context);
            return Tuple.Create(instanciable, instanceType);
        }
    }
}
