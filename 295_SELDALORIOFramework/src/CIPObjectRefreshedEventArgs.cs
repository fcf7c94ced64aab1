/*
 * Event data that carries the configuration data accessor of a CIP object that was refreshed,
 * exactly as given to the constructor.
 */
namespace SELDALOR.IOFramework
{
    using System;
    using SELDALOR.DataAccessor;
    public class CIPObjectRefreshedEventArgs : EventArgs
    {
        public IConfigDataAccessor ChangedCIPObject { get; private set; }
        public CIPObjectRefreshedEventArgs(IConfigDataAccessor configDataAccessor)
            : base()
        {
            this.ChangedCIPObject = configDataAccessor;
		}
	}
}
