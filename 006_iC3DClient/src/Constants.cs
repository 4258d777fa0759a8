/*
 * Two enums: ways to resolve a lost connection, and simulation states.
 */
namespace iC3D_Client
{
    public enum ConnectionLostResolution { WORKOFFLINE, RECONNECT, LEAVEMEETING }
}

namespace iC3D_Client.Data
{
    public enum SimulationState { NOT_ACTIVE, LOADING, ACTIVE, RECONNECTING }
}
