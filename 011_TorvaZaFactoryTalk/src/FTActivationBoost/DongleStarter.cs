/*
 * Triggers license re-reads after startup when a local concurrent activation is bound to a dongle.
 * Start arms a one-shot timer for 60 seconds. The timer callback scans the .lic files, and if a
 * leading SERVER line carries FLEXID=, it asks flexControl to re-read. It then re-arms the timer
 * for 90 seconds, re-reads once more and settles in "done". The state string drives this sequence,
 * and Stop moves it to "stop", after which Start does nothing.
 */
namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;

    class DongleStarter
    {
        private ITrace tracer;
        private IRegistryOp regOp;
        private IFlexControl flexControl;
        /// <summary>
        /// The state is one of init, reread2, done or stop. Only init lets Start arm the timer.
        /// </summary>
        private string state = "init";
        Timer stateTimer;

        public DongleStarter(IFlexControl flexControl, IRegistryOp regOp, ITrace tracer)
        {
            this.flexControl = flexControl;
            this.regOp = regOp;
            this.tracer = tracer;
        }

        public void Start()
        {
            lock (state)
            {
                if(state != "init")
                {
                    return;
                }

                tracer.Trace("DongleStarter.Start called");
                TimerCallback tc = new TimerCallback(ExecuteState);
                // The due time is 60000 ms and the period is infinite, so the callback runs once
                // unless ExecuteState re-arms it.
                stateTimer = new Timer(tc, null, 60 * 1000, Timeout.Infinite);
            }
        }

        public void Stop()
        {
            lock (state)
            {
                if ("stop" == state)
                {
                    return;
                }

                stateTimer.Change(Timeout.Infinite, Timeout.Infinite);
                stateTimer.Dispose();
                state = "stop";
                tracer.Trace("DongleStarter.Stop called");
            }
        }

        private void ExecuteState(object stateInfo)
        {
            lock (state)
            {
                // Any exception is traced and the state is left as it was. The timer is not
                // re-armed on that path, so no further step runs.
                try
                {
                    tracer.Trace("DongleStarter state: {0}", state);
                    switch (state)
                    {
                        case "init":
                            if (HasConcurrentDongleActivations())
                            {
                                flexControl.Reread();
                                state = "reread2";
                                // The second re-read comes 90 seconds after the first, which is
                                // 150 seconds after Start.
                                stateTimer.Change(90 * 1000, Timeout.Infinite);
                            }
                            else
                            {
                                tracer.Trace("DongleStarter found no concurrent activations tied to a dongle, won't trigger re-read");
                                state = "done";
                            }
                            break;
                        case "reread2":
                            flexControl.Reread();
                            state = "done";
                            break;
                    }
                }
                catch (Exception e)
                {
                    tracer.Trace("DongleStarter.ExecuteState exception: \"{0}\"", e.Message);
                }
            }
        }

        /// <summary>
        /// Scans every *.lic file in each existing activation directory and skips directories that
        /// don't exist. It returns true at the first file whose leading SERVER line contains
        /// FLEXID=.
        /// </summary>
        private bool HasConcurrentDongleActivations()
        {
            IEnumerable<string> activationPaths = PathUtil.GetServerLocalActivationPaths(regOp, tracer);
            foreach (string activationPath in activationPaths)
            {
                if (Directory.Exists(activationPath))
                {
                    string[] activationFiles = Directory.GetFiles(activationPath, "*.lic");
                    foreach (string activationFile in activationFiles)
                    {
                        using (StreamReader sr = File.OpenText(activationFile))
                        {
                            string line = FindServerLine(sr);
                            if (line != null)
                            {
                                if (line.Contains("FLEXID="))
                                {
                                    tracer.Trace("DongleStarter found concurrent activation tied to a dongle in \"{0}\"", activationFile);
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first line that is neither blank nor a # comment, trimmed and uppercased,
        /// but only if it begins with "SERVER "; otherwise it returns null. For the lines "# note",
        /// "" and "server host flexid=x", it returns "SERVER HOST FLEXID=X". A file whose first
        /// real line is anything else yields null.
        /// </summary>
        private string FindServerLine(StreamReader reader)
        {
            string line = null;

            while((line = reader.ReadLine()) != null)
            {
                line = line.Trim().ToUpper();
                if (line.Length < 1 || line.StartsWith("#"))
                {
                    continue;
                }
                if (line.StartsWith("SERVER "))
                {
                    break;
                }
                line = null;
                break;
            }

            return line;
        }
    }
}
