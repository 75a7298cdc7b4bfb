// Stand-in for the device's RAS dial-up connection API (the Compact Framework device library of
// the OpenNETCF kind, which no registry serves). This machine has no dial-up connection: there is
// nothing to close.
namespace nya
{
    public static class RasConn
    {
        // Hangs up every dial-up connection of the device.
        public static void CloseAllConnections()
        {
        }
    }
}
