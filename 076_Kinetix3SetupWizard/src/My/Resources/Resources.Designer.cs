#pragma warning disable 1591

namespace Kinetix3_Setup_Wizard.My.Resources {
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Kinetix3_Setup_Wizard.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string AutoMotorIdenDisable {
            get {
                return ResourceManager.GetString("AutoMotorIdenDisable", resourceCulture);
            }
        }

        internal static string AutoMotorIdenText {
            get {
                return ResourceManager.GetString("AutoMotorIdenText", resourceCulture);
            }
        }

        internal static string AutoTuningClearFault {
            get {
                return ResourceManager.GetString("AutoTuningClearFault", resourceCulture);
            }
        }

        internal static string AutotuningFailed {
            get {
                return ResourceManager.GetString("AutotuningFailed", resourceCulture);
            }
        }

        internal static string AutotuningNow {
            get {
                return ResourceManager.GetString("AutotuningNow", resourceCulture);
            }
        }

        internal static string AutotuningSuccessfully {
            get {
                return ResourceManager.GetString("AutotuningSuccessfully", resourceCulture);
            }
        }

        internal static string AutoTuningTitle {
            get {
                return ResourceManager.GetString("AutoTuningTitle", resourceCulture);
            }
        }

        internal static string AutotuningWarn {
            get {
                return ResourceManager.GetString("AutotuningWarn", resourceCulture);
            }
        }

        internal static string CompleteTitle {
            get {
                return ResourceManager.GetString("CompleteTitle", resourceCulture);
            }
        }

        internal static string ConfigureDriveParameters {
            get {
                return ResourceManager.GetString("ConfigureDriveParameters", resourceCulture);
            }
        }

        internal static string Counts {
            get {
                return ResourceManager.GetString("Counts", resourceCulture);
            }
        }

        internal static string DecFormatError {
            get {
                return ResourceManager.GetString("DecFormatError", resourceCulture);
            }
        }

        internal static string DriveOffline {
            get {
                return ResourceManager.GetString("DriveOffline", resourceCulture);
            }
        }

        internal static string IdentMotorText1 {
            get {
                return ResourceManager.GetString("IdentMotorText1", resourceCulture);
            }
        }

        internal static string IdentMotorText2 {
            get {
                return ResourceManager.GetString("IdentMotorText2", resourceCulture);
            }
        }

        internal static string InchesText {
            get {
                return ResourceManager.GetString("InchesText", resourceCulture);
            }
        }

        internal static string InPerSec2 {
            get {
                return ResourceManager.GetString("InPerSec2", resourceCulture);
            }
        }

        internal static string InputText {
            get {
                return ResourceManager.GetString("InputText", resourceCulture);
            }
        }

        internal static string IntFormatError {
            get {
                return ResourceManager.GetString("IntFormatError", resourceCulture);
            }
        }

        internal static string MessageBoxTitle {
            get {
                return ResourceManager.GetString("MessageBoxTitle", resourceCulture);
            }
        }

        internal static string MetersText {
            get {
                return ResourceManager.GetString("MetersText", resourceCulture);
            }
        }

        internal static string MotorIdentTitle {
            get {
                return ResourceManager.GetString("MotorIdentTitle", resourceCulture);
            }
        }

        internal static string MPerSec2 {
            get {
                return ResourceManager.GetString("MPerSec2", resourceCulture);
            }
        }

        internal static string NoSupportLinear {
            get {
                return ResourceManager.GetString("NoSupportLinear", resourceCulture);
            }
        }

        internal static string OperatParaAnCurText {
            get {
                return ResourceManager.GetString("OperatParaAnCurText", resourceCulture);
            }
        }

        internal static string OperatParaAnVelText {
            get {
                return ResourceManager.GetString("OperatParaAnVelText", resourceCulture);
            }
        }

        internal static string OperatParaPresetVelText {
            get {
                return ResourceManager.GetString("OperatParaPresetVelText", resourceCulture);
            }
        }

        internal static string OperatParaRatioText {
            get {
                return ResourceManager.GetString("OperatParaRatioText", resourceCulture);
            }
        }

        internal static string OpModeTitle {
            get {
                return ResourceManager.GetString("OpModeTitle", resourceCulture);
            }
        }

        internal static string OpParamTitle {
            get {
                return ResourceManager.GetString("OpParamTitle", resourceCulture);
            }
        }

        internal static string OutOfRangeHigher {
            get {
                return ResourceManager.GetString("OutOfRangeHigher", resourceCulture);
            }
        }

        internal static string OutOfRangeLower {
            get {
                return ResourceManager.GetString("OutOfRangeLower", resourceCulture);
            }
        }

        internal static string PresetErrorText {
            get {
                return ResourceManager.GetString("PresetErrorText", resourceCulture);
            }
        }

        internal static string RatioFormatError {
            get {
                return ResourceManager.GetString("RatioFormatError", resourceCulture);
            }
        }

        internal static string RatioRangeText {
            get {
                return ResourceManager.GetString("RatioRangeText", resourceCulture);
            }
        }

        internal static string ReadParamValFail {
            get {
                return ResourceManager.GetString("ReadParamValFail", resourceCulture);
            }
        }

        internal static string ResetDriveEffect {
            get {
                return ResourceManager.GetString("ResetDriveEffect", resourceCulture);
            }
        }

        internal static string ResetDriveFailed {
            get {
                return ResourceManager.GetString("ResetDriveFailed", resourceCulture);
            }
        }

        internal static string ResetFactoryFail {
            get {
                return ResourceManager.GetString("ResetFactoryFail", resourceCulture);
            }
        }

        internal static string ResetFactoryTitle {
            get {
                return ResourceManager.GetString("ResetFactoryTitle", resourceCulture);
            }
        }

        internal static string ResetQuestion {
            get {
                return ResourceManager.GetString("ResetQuestion", resourceCulture);
            }
        }

        internal static string RevsPerSec2 {
            get {
                return ResourceManager.GetString("RevsPerSec2", resourceCulture);
            }
        }

        internal static string RPMText {
            get {
                return ResourceManager.GetString("RPMText", resourceCulture);
            }
        }

        internal static string SelectMotorText {
            get {
                return ResourceManager.GetString("SelectMotorText", resourceCulture);
            }
        }

        internal static string SelectMotorTitile {
            get {
                return ResourceManager.GetString("SelectMotorTitile", resourceCulture);
            }
        }

        internal static string UnitAnCurText {
            get {
                return ResourceManager.GetString("UnitAnCurText", resourceCulture);
            }
        }

        internal static string UnitAnVelText {
            get {
                return ResourceManager.GetString("UnitAnVelText", resourceCulture);
            }
        }

        internal static string UnitStepDirctText {
            get {
                return ResourceManager.GetString("UnitStepDirctText", resourceCulture);
            }
        }

        internal static string WizardDescription {
            get {
                return ResourceManager.GetString("WizardDescription", resourceCulture);
            }
        }

        internal static string WizardToolTips {
            get {
                return ResourceManager.GetString("WizardToolTips", resourceCulture);
            }
        }
            internal static string AnalogVelocityInput {
            get {
                return ResourceManager.GetString("AnalogVelocityInput", resourceCulture);
            }
        }

        internal static string AnalogCurrentInput {
            get {
                return ResourceManager.GetString("AnalogCurrentInput", resourceCulture);
            }
        }

        internal static string PresetVelocityOperation {
            get {
                return ResourceManager.GetString("PresetVelocityOperation", resourceCulture);
            }
        }

        internal static string StepDirectionPos {
            get {
                return ResourceManager.GetString("StepDirectionPos", resourceCulture);
            }
        }

        internal static string StepDirectionNeg {
            get {
                return ResourceManager.GetString("StepDirectionNeg", resourceCulture);
            }
        }

        internal static string StepUpDownPos {
            get {
                return ResourceManager.GetString("StepUpDownPos", resourceCulture);
            }
        }

        internal static string StepUpDownNeg {
            get {
                return ResourceManager.GetString("StepUpDownNeg", resourceCulture);
            }
        }

        internal static string AuxiliaryEncoderInput {
            get {
                return ResourceManager.GetString("AuxiliaryEncoderInput", resourceCulture);
            }
        }

        internal static string AccelerationText {
            get {
                return ResourceManager.GetString("AccelerationText", resourceCulture);
            }
        }

        internal static string DecelerationText {
            get {
                return ResourceManager.GetString("DecelerationText", resourceCulture);
            }
        }

        internal static string SCurveTimeText {
            get {
                return ResourceManager.GetString("SCurveTimeText", resourceCulture);
            }
        }

        internal static string MillisecondText {
            get {
                return ResourceManager.GetString("MillisecondText", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
