/*
 * Base window for the authentication dialogs. Once loaded, it connects the assigned view model's
 * device on a background worker, and it disconnects the device when the window closes. The
 * ViewModel setter also makes the view model the window's data context, so derived dialogs bind to
 * it and cast it to their own view model type.
 */
using System;
using System.Security;
using System.Windows;
using System.ComponentModel;

namespace JALROTIX.CommonLibrary.Authentication
{
	public class AuthenticationWindowBase : Window
	{
		private AuthenticationViewModel _viewmodel;
        private BackgroundWorker _worker;

        public AuthenticationWindowBase()
        {
            Loaded += OnLoaded;
        }

        /// <summary>
        /// Runs on each Loaded event; the worker is created only once and then reused.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if(_worker == null)
            {
                _worker = new BackgroundWorker();
            }

            _worker.WorkerReportsProgress = true;
            _worker.DoWork += _worker_DoWork;
            _worker.ProgressChanged += _worker_ProgressChanged;
            _worker.RunWorkerCompleted += _worker_RunWorkerCompleted;

            _worker.RunWorkerAsync(ViewModel);
        }

        public AuthenticationViewModel ViewModel
		{
			get
			{
				return _viewmodel;
			}
            set
            {
                _viewmodel = value;
                DataContext = _viewmodel;
            }
        }

        void _worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            
        }

        void _worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            
        }

        /// <summary>
        /// Runs on the worker thread, so ConnectDevice and the view model's Connect execute off the
        /// UI thread.
        /// </summary>
        void _worker_DoWork(object sender, DoWorkEventArgs e)
        {
            _worker.ReportProgress(1);

            ConnectDevice();

            _worker.ReportProgress(100);
        }

		/// <summary>
		/// ViewModel must be assigned before the window closes, because DisConnect is called on it
		/// without a check.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			ViewModel.DisConnect();
			base.OnClosed(e);
		}

		public void CloseAction()
		{
			this.Close();
		}

        /// <summary>
        /// Returns 1 without connecting when the communication path is null or empty; otherwise it
        /// returns the result of the view model's Connect.
        /// </summary>
        protected virtual int ConnectDevice()
        {
            int retCode = 1;
           
            //Only if a communication path is set
            if (!String.IsNullOrEmpty(ViewModel.CommunicationPath))
            {
                retCode = ViewModel.Connect(null);
            }

            return retCode;
        }
	}
}
