using System;
using SELDALOR.Framework.Types;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Interface defines methods and properties for performing motion 
    /// utility operations via the ZalveLia API.
    /// </summary>
    public interface IMotionZalveLiaUtil
    {
        /// <summary>
        /// Name of the global variable that holds the motion engine diagnostics, as created by
        /// CreateMotionEngineDiagVariable.
        /// </summary>
        string Motion_Engine_Diag_Variable_Name
        {
            get;
        }

        /// <summary>
        /// Data type used to declare the motion engine diagnostic variable.
        /// </summary>
        string Motion_Engine_Diag_DataType_Name
        {
            get;
        }

        /// <summary>
        /// Data type used to declare every axis variable that CreateAxisVariable makes.
        /// </summary>
        string Axis_DataType_Name
        {
            get;
        }

        /// <summary>
        /// The create and delete methods report their outcome through ZalveLia_RESULT rather than by
        /// throwing.
        /// </summary>
        ZalveLia_RESULT CreateMotionEngineDiagVariable();

        /// <summary>
        /// logicalId ties the axis variable to an axis number; GetAxisName finds the name again
        /// from that same ID.
        /// </summary>
        ZalveLia_RESULT CreateAxisVariable(string name, UInt16 logicalId);

        /// <summary>
        /// Feedback axes are kept apart from regular axes, so there are separate rename, get-name
        /// and delete members for them.
        /// </summary>
        ZalveLia_RESULT CreateFeedbackAxisVariable(string name, UInt16 logicalAxisId);

        ZalveLia_RESULT ChangeAxisVariableName(string oldName, string newName);

        ZalveLia_RESULT ChangeFBAxisVariableName(string oldName, string newName);

        /// <summary>
        /// Looks up the variable name of the regular axis with the given logical ID.
        /// </summary>
        string GetAxisName(int axisLogicalID);

        string GetFBAxisName(int axisLogicalID);

        ZalveLia_RESULT DeleteAxisVariable(string name);

        ZalveLia_RESULT DeleteFeedbackAxisVariable(string name);

        ZalveLia_RESULT DeleteMotionEngineDiagVariable();
    }
}
