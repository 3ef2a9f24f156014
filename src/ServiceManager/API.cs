/*
 * An empty class in the ServiceManager namespace, with no members.
 */
namespace ServiceManager
{
    public class API
    {
    }
}
