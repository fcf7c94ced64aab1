/*
 * Base for view models that raise PropertyChanged and share one dispose path: Dispose and the
 * finalizer both go through DisposeInternal, which calls the overridable Cleanup once and then
 * marks the object disposed, after which raising a property change throws.
 */
using NORSAREX.Logger;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace NORSAREX.Base
{
    public interface ICleanable
    {
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        void Cleanup();
    }

    public abstract class ViewModelBase : INotifyPropertyChanged, ICleanable, IDisposable
    {
        private bool isDisposed_;

        [XmlIgnore]
        public int WindowId { get; protected set; }

        protected ViewModelBase(int windowId)
        {
            WindowId = windowId;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Design", "CA1801")]
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Any property notification after DisposeInternal has completed throws
            // ObjectDisposedException.
            if (isDisposed_)
            {
                throw new ObjectDisposedException(string.Format("The view model object '{0}' has already been disposed", this.ToString()));
            }

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region Dispose

        /// <summary>
        /// Runs Cleanup on the finalizer thread, with disposing false, when Dispose was never
        /// called.
        /// </summary>
        ~ViewModelBase()
        {
            DisposeInternal(false);
        }

        public virtual void Cleanup()
        {

        }

        public void Dispose()
        {
            this.DisposeInternal(true);
            // After an explicit Dispose the finalizer is skipped entirely.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// isDisposed_ is set only after Cleanup returns, so if Cleanup throws the object stays
        /// undisposed and a later Dispose runs Cleanup again.
        /// </summary>
        protected virtual void DisposeInternal(bool disposing)
        {
            if (isDisposed_)
            {
                return;
            }

            this.Cleanup();

            isDisposed_ = true;
        }

        #endregion
    }
}
