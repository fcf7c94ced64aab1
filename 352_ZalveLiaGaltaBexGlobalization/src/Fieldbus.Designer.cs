namespace ZalveLia.GaltaBex.Globalization
{
    using System.Diagnostics;
    /// <summary>
    ///   Fieldbus
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Fieldbus
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Fieldbus()
        {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    var temp = new global::System.Resources.ResourceManager("ZalveLia.GaltaBex.Globalization.Fieldbus", typeof(Fieldbus).Assembly);
                    resourceMan = temp;
                }

                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   message too big for the protocol
        /// </summary>
        public static string MessageTooBig
        {
            get
            {
                return ResourceManager.GetString("MessageTooBig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   packet too small
        /// </summary>
        public static string PacketTooSmallError
        {
            get
            {
                return ResourceManager.GetString("PacketTooSmallError", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Timeout writing data to port
        /// </summary>
        public static string TimeoutWriteToPort
        {
            get
            {
                return ResourceManager.GetString("TimeoutWriteToPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Timeout writing data to port {0}
        /// </summary>
        public static string TimeoutWriteToPortName
        {
            get
            {
                return ResourceManager.GetString("TimeoutWriteToPortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   transport already disposed
        /// </summary>
        public static string TransportDisposed
        {
            get
            {
                return ResourceManager.GetString("TransportDisposed", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Unable to open port
        /// </summary>
        public static string UnableOpenPort
        {
            get
            {
                return ResourceManager.GetString("UnableOpenPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Unable to open port {0}
        /// </summary>
        public static string UnableOpenPortName
        {
            get
            {
                return ResourceManager.GetString("UnableOpenPortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Unable to read from port
        /// </summary>
        public static string UnableReadFromPort
        {
            get
            {
                return ResourceManager.GetString("UnableReadFromPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Unable to read from port {0}
        /// </summary>
        public static string UnableReadFromPortName
        {
            get
            {
                return ResourceManager.GetString("UnableReadFromPortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Unable to write to port
        /// </summary>
        public static string UnableWriteToPort
        {
            get
            {
                return ResourceManager.GetString("UnableWriteToPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Unable to write to port {0}
        /// </summary>
        public static string UnableWriteToPortName
        {
            get
            {
                return ResourceManager.GetString("UnableWriteToPortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   unexpected function instance id
        /// </summary>
        public static string UnexpectedFunctionInstanceId
        {
            get
            {
                return ResourceManager.GetString("UnexpectedFunctionInstanceId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   unexpected command number
        /// </summary>
        public static string UnexpectedPlcCommandNumber
        {
            get
            {
                return ResourceManager.GetString("UnexpectedPlcCommandNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   unexpected response for session
        /// </summary>
        public static string UnexpectedSession
        {
            get
            {
                return ResourceManager.GetString("UnexpectedSession", resourceCulture);
            }
        }
        
        /// <summary>
        ///   unexpected session frame id
        /// </summary>
        public static string UnexpectedSessionFrameId
        {
            get
            {
                return ResourceManager.GetString("UnexpectedSessionFrameId", resourceCulture);
            }
        }
    }
}
