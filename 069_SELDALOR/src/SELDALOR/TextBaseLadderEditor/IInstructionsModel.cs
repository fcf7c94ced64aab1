/*
 * Declares what a text-based ladder editor asks about instructions: grammar strings, input-count
 * bounds, whether a function name is a contact, coil, return or jump, POU lookup and
 * instantiability, parameter lists and pin counts, and instance naming. Besides these queries it
 * exposes settable state, namely a password-dialog flag and a cached list of instance names. It
 * also has two operations that act on the model itself, Reset and ReloadInstructionMapping.
 */
using System.Collections.Generic;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Acf.Control;


namespace SELDALOR.TextBaseLadderEditor
{
    public interface IInstructionsModel
    {
        #region Grammar elements
        string InuptsCount { get; }
        string EnenoTrue { get; }
        string EnenoFalse { get; }
        string EmptyBlock { get; } 

        #endregion

        /// <summary>
        /// Minimum input count
        /// </summary>
        uint MinInputCount { get; }

        /// <summary>
        /// Maximum input count
        /// </summary>
        uint MaxInputCount { get; }

        /// <summary>
        /// 工作台在等待输入密码时，需要屏蔽变量
        /// </summary>
        bool IsWattingPasswordDialog { get; set; }

        /// <summary>
        /// Reset the completion selections
        /// </summary>
        
        void Reset();

        List<string> CachedInstanceNames { get; set; }

        /// <summary>
        /// Contacts and coils are each queried in two steps: an Is test on the function name, then
        /// a getter that returns the modifier for that name.
        /// </summary>
        bool IsContact(string funName);
        AcfContactModifier GetContactModifier(string funName);

        bool IsCoil(string funName);
        AcfCoilModifier GetCoilModifier(string funName);
        bool IsRetFunction(string funName);
        bool IsJmpFunction(string funName);

        string GetMapingName(string funName);

        string GetPouName(IAcfExpression rungExp);

        string GetInstructionDescription(string nodeName);

        IAcfPou FindPou(string pouName);
        bool IsFunctionName(string functionName);
        bool IsPouInstanciable(IAcfPou pou);
        /// <summary>
        /// Instantiability can be asked for either a POU object or just its name.
        /// </summary>
        bool IsPouInstanciable(string pouName);

        /// <summary>
        /// 获取非RET类型的函数的参数，这些数目固定,包括用户自定义的
        /// 函数本身
        /// </summary>
        /// <param name="functionName"></param>
        /// <param name="part"></param>
        /// <returns></returns>
        List<string> GetParameters(string functionName, IAcfExpression part);

        //获取函数最后需要take用户选择的参数，传入已经存在的参数列表
        List<string> GetParameters(string functionName, List<string> existedParameters);
        /// <summary>
        /// Both pin counts take the same eneno flag next to the POU.
        /// </summary>
        int NumberofOutputParameter(IAcfPou pou, bool eneno);
        int NumberofInputParameter(IAcfPou pou, bool eneno);
        bool HasEnEnoProvidedReadonly(IAcfPou pou);
        bool IsInputPouName(string pouName);

        bool IsVaildArgument(IAcfPouCall pouCall, int argIndex);

        /// <summary>
        /// Returns a list of parameter lists for one function name, and IsParametersEquial can
        /// compare any two of them.
        /// </summary>
        List<List<string>> GetParametersList(string functionName);

   /// <summary>
        /// 两个参数列表是否相同
        /// </summary>
        /// <param name="parameters1"></param>
        /// <param name="parameters2"></param>
        /// <returns></returns>
        bool IsParametersEquial(List<string> parameters1, List<string> parameters2);
        
        string GetNewInstanceName(string funName);

        void ReloadInstructionMapping();

        string GetCorrectFunctionName(string functionName);
    }
}
