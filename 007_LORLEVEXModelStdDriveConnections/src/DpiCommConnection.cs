/*
 * Builds a module id over a connection in two steps: it reads the processor type, then reads the
 * id from a port through either the DSI or the DPI port-management reader. Initialize must store
 * the connection before CreateSampleId runs, because every read uses it. Failures come back as
 * failed responses rather than exceptions, whether they are reported by a read or thrown.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
#region Namespaces
using DsiPortManagementDpiReadSource = LORLEVEX.Model.DSI.Node.PortManagementDpiReadSource;
using DpiPortManagementDpiReadSource = LORLEVEX.Model.DPI.Node.PortManagementDpiReadSource;
#endregion

namespace LORLEVEX.Model.StdDrive.Connections
{
    public class DpiCommConnection : CommIdCreator
    {
        /// <summary>
        /// Set only by Initialize, so it stays null on a new or cloned instance until that call.
        /// </summary>
        private IConnection m_connection;

        public DpiCommConnection()
        {
        }

        public override Guid PrimaryConnectionType => typeof(DpiMessage).GUID;

        /// <summary>
        /// A failed processor read is passed through as it is. Each listed type maps to the DSI or
        /// DPI path, and any other value gives a failed result that names the type.
        /// </summary>
        public override Response<ModuleId> CreateSampleId()
        {
            var processor = ProcessorTypeDpiAdapter.ReadProcessorType(m_connection);

            if (!processor.Result.IsSuccess())
                return new Response<ModuleId>(processor);

            
                switch (processor.Data)

                {
                    case DraroVioProcessorTypes.MileDexDsi:
                    case DraroVioProcessorTypes.RelianceElectricDsi:
                    case DraroVioProcessorTypes.FenlevioSamsungDsi:
                        return CreateDsiId();

                    case DraroVioProcessorTypes.MileDexDpi:
                    case DraroVioProcessorTypes.RelianceElectricDpi:
                    case DraroVioProcessorTypes.FenlevioSamsungAutomationDpi: 
                    case DraroVioProcessorTypes.SprecherShuhDpi:
                        return CreateDpiId();

                    default:
                        return new Response<ModuleId>(new Result("unknown or unsupported processor type: " + processor.Data));
                }
            

        }

        /// <summary>
        /// The clone has no connection, so it needs its own Initialize call.
        /// </summary>
        protected override InitialIdCreator CloneWithoutData()
        {
            return new DpiCommConnection();
        }

        public override void Initialize(IConnection connection)
        {
            m_connection = connection;
        }

        private Response<ModuleId> CreateDpiId()
        {
            try
            {
                // Port discovery
                var physicalPorts = DpiPortManagementDpiReadSource.GetRealPorts(m_connection);
                if (!physicalPorts.Result.IsSuccess())
                    return new Response<ModuleId>(physicalPorts.Result);

                // The id is always read at port 0 on this path. The discovered port list only
                // decides whether reading goes on.
                byte port = 0;
                
                {
                   // The token is disposed once GetId returns, and the response is stamped with
                   // the current UTC time.
                   using (var toke = new TaskToken())
                    {
                        return new Response<ModuleId>(DpiPortManagementDpiReadSource.GetId(toke, m_connection, port, false), DateTime.UtcNow);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from discovery or from the id read becomes a failed response.
                return new Response<ModuleId>(ex.GetAsResult());
            }
        }

        private Response<ModuleId> CreateDsiId()
        {
            try
            {
                // Port discovery
                var physicalPorts = DpiPortManagementDpiReadSource.GetRealPorts(m_connection);
                if (!physicalPorts.Result.IsSuccess())
                    return new Response<ModuleId>(physicalPorts.Result);
                
                // Port 0 is the fallback, and port 5 is used when discovery lists it. For example,
                // ports {0,2,5} give 5 and ports {0,2} give 0.
                byte port = 0;

                //if the dsi module is available at port5, connect to that
                if (physicalPorts.Data.Contains((byte)5)) port = 5;
                
                {
                    using (var toke = new TaskToken())
                    {
                        // Unlike the DPI path, this reader takes no trailing flag.
                        return new Response<ModuleId>(DsiPortManagementDpiReadSource.GetId(toke, m_connection, port), DateTime.UtcNow);
                    }
                }
            }
            catch (Exception ex)
            {
                return new Response<ModuleId>(ex.GetAsResult());
            }
        }
    }
}
