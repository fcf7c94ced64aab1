/*
 * Creates config pages and their view models from type names through
 * ReflectionHelper.CreateInstance. A view model always gets the window id, and it also gets the
 * hardware setup view model when one is supplied.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using NORSAREX.ConfigViewInterface;
using NORSAREX.Utilities;
using NORSAREX.ViewModelCommon;
using NORSAREX.Device.Interfaces;

namespace NORSAREX.DeviceConfigPages
{
    public static class DeviceConfigPageFactory
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ILcConfigPage CreateConfigPage(string configPageType)
        {
            var configPage = ReflectionHelper.CreateInstance<ILcConfigPage>(configPageType);

            return configPage;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ConfigViewModelBase CreateConfigPageVM(string configPageVmType, int windowId,IHwSetupVM hwSetupVM)
        {
            // A null hwSetupVM selects the call with only the window id, so the named view model
            // type must accept whichever argument set this choice passes.
            var configPageVM = hwSetupVM == null ? ReflectionHelper.CreateInstance<ConfigViewModelBase>(configPageVmType, windowId) : ReflectionHelper.CreateInstance<ConfigViewModelBase>(configPageVmType, windowId, hwSetupVM);

            return configPageVM;
        }
    }
}
