using System;
using System.Windows.Forms;
using TorvaZa.FactoryTalk.FTACore;
using TorvaZa.FactoryTalk.FTAManager.Presenter;
using TorvaZa.FactoryTalk.FTAManager.View;

namespace TorvaZa.FactoryTalk.FTAManager
{
    /// <summary>
    /// FTAManager.exe [-start:PAGE] [-snpk:SERIAL,KEY ...]: opens the Activation Manager on the
    /// named page (GetNewActivations unless told otherwise), with a row for each serial number and
    /// product key given.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            PageID startPage = PageID.GetNewActivations;
            var requests = new ActRequestList();
            foreach (string arg in args)
            {
                PageID named;
                if (arg.StartsWith("-start:", StringComparison.OrdinalIgnoreCase) && Enum.TryParse(arg.Substring(7), true, out named))
                {
                    startPage = named;
                }
                else if (arg.StartsWith("-snpk:", StringComparison.OrdinalIgnoreCase))
                {
                    string[] snpk = arg.Substring(6).Split(',');
                    requests.Add(new ActRequest(snpk[0], snpk.Length > 1 ? snpk[1] : string.Empty, (BindingInfo)null));
                }
            }

            var model = new Model();
            var presenter = new Presenter.Presenter();
            presenter.SetModel(model);
            presenter.SetInitialActivationItems(requests);
            using (var form = new FTAManagerForm(presenter, startPage))
            {
                presenter.SetView(form);
                presenter.dongleChangeThread.IsBackground = true;
                presenter.dongleChangeThread.Start();
                Application.Run(form);
            }
            model.Shutdown();
        }
    }
}
