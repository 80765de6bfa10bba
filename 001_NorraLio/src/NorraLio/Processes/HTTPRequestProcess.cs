/*
 * Web process type with no members of its own beyond what WebProcess provides.
 */
namespace NorraLio.Processes
{
    public class HTTPRequestProcess : WebProcess
    {
    }
}
