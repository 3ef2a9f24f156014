/*
 * Holds a saved local IP string, which stays empty until one is stored.
 */
namespace ServiceManager
{
    public class BaseUserData
    {
        public static DataField LocalIP = new DataField("local_ip", string.Empty);
    }
}
