/*
 * Models an embedded I/O terminal and turns its configured type into an IOParams pair of a type
 * byte and a test-source byte. ConfiguredParams checks the type against bit masks. For safety
 * input types it takes the test source from the function block wired to this terminal, which is
 * either a muting block or an SMF block. For test output types it takes it from the one safety-mat
 * block that uses this terminal as its test source. The default type given at construction
 * replaces NotConfigured in the result, and it becomes the configured type again whenever the
 * assigned count falls to zero.
 */
using System;
using System.Linq;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    public class EmbeddedTerminalItemVM : TerminalItemVM
    {
        /// <summary>
        /// Backing field for ConfiguredType; the setter below only stores a differing value and
        /// raises no change notification.
        /// </summary>
        private EmbededTerminalType configuredType_;

        /// <summary>
        /// The default type is stored twice: as the current ConfiguredType, and as the fallback
        /// used by ConfiguredParams and AssignedCount.
        /// </summary>
        public EmbeddedTerminalItemVM(EmbededTerminalType defaultType, VMBase parent) : base(parent)
        {
            Source = IOSource.Embedded;
            ConfiguredType = defaultType;
            DefaultConfiguredType = defaultType;
        }

        public EmbededTerminalType ConfiguredType
        {
            get { return configuredType_; }
            set
            {
                if (configuredType_ != value)
                {
                    configuredType_ = value;
                }
            }
        }

        public IOParams ConfiguredParams
        {
            get
            {
                // Stays 0 when no branch finds a source, for example for a type that is neither a
                // safety input nor a test output, or when nothing is connected.
                byte testSource = 0;

                if (IsSafetyInputType(ConfiguredType))
                {
                    // Picks the first terminal VM whose selected item is this terminal and whose
                    // connected block is not a lock-control type; Find returns null when none
                    // matches.
                    var connectedFunc = EditorVM.TerminalVMList.Find(t => t.SelectedItem != null && t.SelectedItem.VMID == VMID && t.ConnectedFBVM != null
                                            && !ConstDefines.IsLockControl(t.ConnectedFBVM.Type));
                    if (connectedFunc != null)
                    {
                        //get test source from mute function block
                        var muteFunc = connectedFunc.ConnectedFBVM as MuteFunctionBlockVM;
                        if (muteFunc != null)
                        {
                            testSource = muteFunc.MutingConfigVm.GetInputFilter(connectedFunc);
                        }
                        else  //467086 get test source from SMF directly connected input terminal, the value seems to be not used
                        {
                            // A connected block that is not a muting block must carry an SMF
                            // config, otherwise the error is logged and thrown, so reading
                            // ConfiguredParams can throw.
                            var smfConfigVm = connectedFunc.ConnectedFBVM.ParamsConfigVM as SMFParamsConfigVM;
                            if (smfConfigVm == null)
                            {
                                const string error = "The input terminal can be only connected to SMF function block.";
                                Logger.Error(error);
                                throw new Exception(error);
                            }

                            testSource = smfConfigVm.InputFilter;
                        }
                    }
                }

                // This is not an else-if: for a type matching both mask groups, a safety-mat
                // source found here overwrites the input-side value.
                if (IsTestOutputType(ConfiguredType))
                {
                    var connectedSmfList = EditorVM.GetFBVMListUsingSameTestSource(this);

                    //467086 there always only one SMF connected with Input Terminal now
                    if (connectedSmfList.Count != 0 && connectedSmfList[0].Type == ConstDefines.SafetyMatsTypeId)
                    {

                        // Only the first entry's type is checked for safety mat; a second entry of
                        // any type makes this throw.
                        if (connectedSmfList.Count > 1)
                        {
                            //SMF can only be one
                            string error = string.Format("The terminal:{0} is used for test source of multiple Safety Mats.", Number);
                            Logger.Error(error);
                            throw new Exception(error);
                        }

                        var smfConfigVm = connectedSmfList[0].ParamsConfigVM as SMFParamsConfigVM;
                        if (smfConfigVm == null)
                        {
                            const string error = "The input terminal can be only connected to SMF function block.";
                            Logger.Error(error);
                            throw new Exception(error);
                        }

                        testSource = smfConfigVm.InputFilter;
                    }
                }

                var configType = ConfiguredType;

                // Only the returned byte uses the default; ConfiguredType itself stays
                // NotConfigured.
                if (ConfiguredType == EmbededTerminalType.NotConfigured)
                {
                    configType = DefaultConfiguredType; //Default will change the param to default value
                }

                return new IOParams((byte)configType, (byte)testSource);
            }
        }

        /// <summary>
        /// True when any bit of either input mask is set in the type.
        /// </summary>
        public static bool IsSafetyInputType(EmbededTerminalType type)
        {

            return (byte)(type & EmbededTerminalType.InputMask) != 0 ||
                   (byte)(type & EmbededTerminalType.PulsedInputMask) != 0 ? true : false;
        }

        /// <summary>
        /// Stricter than the input check: one of the three output masks must match with all of its
        /// bits set, not just any bit.
        /// </summary>
        public static bool IsTestOutputType(EmbededTerminalType type)
        {
            return (byte)(type & EmbededTerminalType.Output1Mask) == (byte)EmbededTerminalType.Output1Mask ||
                   (byte)(type & EmbededTerminalType.Output2Mask) == (byte)EmbededTerminalType.Output2Mask ||
                   (byte)(type & EmbededTerminalType.OututMask) == (byte)EmbededTerminalType.OututMask ? true : false;
        }

        /// <summary>
        /// Private, and set only in the constructor here, so it keeps the type the terminal was
        /// created with.
        /// </summary>
        EmbededTerminalType DefaultConfiguredType { get; set; }

        public override int AssignedCount
        {
            get { return assignedCount_; }
            protected set
            {
                base.AssignedCount = value;
                // The count is read back after the base setter runs; when it is zero, the terminal
                // falls back to its default type.
                if (assignedCount_ == 0)
                {
                    ConfiguredType = DefaultConfiguredType;
                }
            }
        }
    }
}
