/*
 * Two-value enum choosing a connected (0) or unconnected (1) connection type.
 */
namespace CONTROLFLASHLib {
    public enum ConnectionTypeConstants {
        
        cfConnectionTypeConnected = 0,
        
        cfConnectionTypeUnconnected = 1,
    }
}
