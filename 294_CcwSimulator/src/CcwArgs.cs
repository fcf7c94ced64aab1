namespace Ccw.Simulator
{
    using System;
    using System.Collections.Generic;
    using Ccw.Simulator.Enum;
    using Exceptions;
    using Interface;

    /// <summary>
    /// Parses the command-line arguments passed by the parent IDE: process id, edition, revision,
    /// catalog, and at index 5 the timer limitation code.
    /// </summary>
    public class CcwArgs : ICcwArgs
    {
        /// <summary>
        /// Logger for ccw args.
        /// </summary>
        private static readonly SimulatorLogger Logger =
            SimulatorLogger.GetLogger(typeof(CcwArgs));

        /// <summary>
        /// Indicates the target ccw revision.
        /// </summary>
        public const string TargetCcwVersion = "12";

        private const string FakeTimerCode = "FakeTimer";

        private const string LongTimerCode = "LongTimer";

        private const string ShortTimerCode = "ShortTimer";

        /// <summary>
        /// target ccw edition : Standard
        /// </summary>
        private static string targetCcwStandardEdition = "Standard";

        /// <summary>
        /// target ccw edition : Development.
        /// </summary>
        private static string targetCcwDevelopmentEdition = "Developer";

        /// <summary>
        /// Indicates the ccw edition, current revision.
        /// </summary>
        private string ccwRevision;

        /// <summary>
        /// Indicates the ccw edition,.
        /// </summary>
        private string ccwEdition;

        /// <summary>
        /// indicates the controller model selected from CCW.
        /// </summary>
        private string ccwControllerCatalog;

        /// <summary>
        /// indicates the ccw process id.
        /// </summary>
        private int ccwProcessID;

        /// <summary>
        /// CCW standard limit.
        /// </summary>
        private static CcwStandardLimitation ccwStandardTimer;

        /// <summary>
        /// Maps the timer code from the arguments to a limitation; note FakeTimer maps to Short and
        /// ShortTimer to Mid.
        /// </summary>
        private readonly Dictionary<string, CcwStandardLimitation> standardLimitations = new Dictionary<string, CcwStandardLimitation>
        {
            { FakeTimerCode, CcwStandardLimitation.Short },
            { LongTimerCode, CcwStandardLimitation.Long },
            { ShortTimerCode, CcwStandardLimitation.Mid }
        };

        /// <summary>
        /// Constructor of the CcwArgs.
        /// </summary>
        /// <param name="e">Argument should be an array containing the processId, ccwEdition, ccwRevision, catalog, ccw executable full name. </param>
        public CcwArgs(string[] e)
        {
            InitializeParentCcw(e);
        }

        /// <summary>
        /// Initialize the parent CCW data.
        /// </summary>
        /// <param name="e">Argument should be an array containing the processId, ccwEdition, ccwRevision, catalog, ccw executable full name. </param>
        private void InitializeParentCcw(string[] e)
        {
            try
            {
                // A non-numeric id or fewer than six arguments throws here and is rethrown as
                // SimulatorUiException, so construction fails.
                this.ccwProcessID = int.Parse(e[0]);
                
                this.ccwEdition = e[1];
                this.ccwRevision = e[2];
                this.ccwControllerCatalog = e[3];

                // Unknown codes default to Short. The field is static, so the last constructed
                // CcwArgs sets the limit for all instances.
                ccwStandardTimer = standardLimitations.ContainsKey(e[5]) ? standardLimitations[e[5]] : CcwStandardLimitation.Short;

            }
            catch (Exception exp)
            {
                Logger.Error("Fail to get ccw information: " + exp);

                throw new SimulatorUiException("Fail to get ccw information: " + exp);
            }
        }

        /// <summary>
        /// Get the ccw ide edition.
        /// </summary>
        public CcwEdition Edition
        {
            get
            {
                if (ccwEdition == targetCcwStandardEdition)
                {
                    return CcwEdition.Standard;
                }
                else if (ccwEdition == targetCcwDevelopmentEdition)
                {
                    return CcwEdition.Developer;
                }
                else
                {
                    return CcwEdition.Unknown;
                }
            }
        }

        /// <summary>
        /// Get a value indicating the spcified target version match with the current ccw version.
        /// </summary>
        public bool IsCcwVersionMatch
        {
            get
            {
                // Exact string comparison: a revision such as "12.0" does not match.
                return this.ccwRevision == TargetCcwVersion;
            }
        }

        /// <summary>
        /// Gets the controller model selected from CCW.
        /// </summary>
        public string CcwControllerCatalog
        {
            get { return this.ccwControllerCatalog; }
        }

        /// <summary>
        /// Gets the ccw process id.
        /// </summary>
        public int CcwProcessId
        {
            get
            {
                return this.ccwProcessID;
            }
        }

        public CcwStandardLimitation CcwStandardTimerLimit
        {
            get { return ccwStandardTimer; }
        }
    }
}
