/*
 * Declares an empty view model with only a parameterless constructor and no state.
 */
using NORSAREX.ViewModelCommon;
using NORSAREX.Logger;
using NORSAREX.Enums;
using NORSAREX.Device.Services;
using NORSAREX.Device.Interfaces;
using NORSAREX.Base;
using NORSAREX.Globalization;

namespace NORSAREX.DeviceConfigPages.ViewModel.StartUp
{
    class BlankingVM
    {
        public BlankingVM()
        {

        }
    }
}
