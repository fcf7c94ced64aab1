/*
 * Gives the tooltip text for the same online flag and SystemStatus pair that the image converter
 * uses. After the same design-mode and unset-value checks, GetTooltip picks a localized resource
 * string. Unlike the icon, each listed status gets its own text, so the initial and normal running
 * states, with or without error, are told apart.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using NORSAREX.Device.Configurations;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Enums;
using NORSAREX.Globalization;
using NORSAREX.Logger;

namespace NORSAREX.DeviceGraphicViewCtrl.Converters
{
    public class SystemStatusToTooltipConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                return null;

            // An unresolved binding returns null; other types that do not match throw on the
            // direct casts below.
            if (values[0] == DependencyProperty.UnsetValue || values[1] == DependencyProperty.UnsetValue)
                return null;

            var isOnline = (bool)values[0];
            var systemStatus = (SystemStatus)values[1];

            return GetTooltip(isOnline, systemStatus);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

        private static string GetTooltip(bool isOnline, SystemStatus systemStatus)
        {
            string hint=null;
            // When offline, the disconnected text is used whatever the status is.
            if (!isOnline)
                hint = DeviceGraphicViewRes.DisconnectedModeTooltip;
            else
            {
                switch (systemStatus)
                {
                    // Example: online with NormalRunningWithErr_TxErr gives the after-sync error
                    // text, while InitialStateErr gives the before-sync error text.
                    case SystemStatus.NormalRunning:
                        hint = DeviceGraphicViewRes.RunModeAfterSyncTooltip;
                        break;
                    case SystemStatus.NormalRunningWithErr_TxErr:
                        hint = DeviceGraphicViewRes.RunModeAfterSyncErrTooltip;
                        break;
                    case SystemStatus.InitialState:
                        hint = DeviceGraphicViewRes.RunModeBeforeSyncTooltip;
                        break;
                    case SystemStatus.InitialStateErr:
                        hint = DeviceGraphicViewRes.RunModeBeforeSyncErrTooltip;
                        break;
                    case SystemStatus.LockedOut:
                        hint = DeviceGraphicViewRes.LockoutModeTooltip;
                        break;
                    case SystemStatus.ManualWaitingInputAfterLockout:
                        hint = DeviceGraphicViewRes.UnlockModeTooltip;
                        break;
                    // Any other status, such as None, leaves the hint null, so no tooltip text is
                    // shown.
                    default:
                        break;
                }
            }

            return hint;
        }
    }
}
