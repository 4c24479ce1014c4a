/// <summary>
/// Defines the infrastructure which is used for the connectivity of the physical network.
/// </summary>
namespace FyberPlugin
{
    /// <summary>
    /// Only WiFi and 3G are defined; no other network type exists.
    /// </summary>
    public enum UserConnection
    {
        wifi,                 // The physical network is a WiFi connection
        three_g,              // The physical network is a 3G connection
    }
}
