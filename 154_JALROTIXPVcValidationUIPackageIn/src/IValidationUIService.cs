/*
 * Declares the validation UI contract: running validation; opening, filling, clearing and closing
 * a results view from ValidationMsg lists; and subscribing handlers by
 * PVcValidationUIPackageEventType.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using JALROTIX.CommonLibrary.Runtime;

namespace JALROTIX.PVcValidationUIPackage.Interfaces
{
    /// <summary>
    /// The fixed Guid gives the interface a stable identity for COM interop.
    /// </summary>
    [Guid("23C42F0F-2489-494a-BBCA-F63094C1B274")]
    public interface IValidationUIService
    {
        bool Validate();
        void OpenValidationResults();
        void CloseValidationResults();
        bool SetValidationResults(List<ValidationMsg> valResultList);
        void ClearValidationResults();

        void SubscribePVcValidationEvent<T>(PVcValidationUIPackageEventType eventType,
            EventHandler<T> handler) where T : EventArgs;
        void UnsubscribePVcValidationEvent<T>(PVcValidationUIPackageEventType eventType,
            EventHandler<T> handler) where T : EventArgs;
    }
}
