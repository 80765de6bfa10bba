/*
 * Download process type with no members of its own beyond what DownloadProcess provides.
 */
using MiniJSON;

namespace NorraLio.Processes
{
    public class HTTPDownloadProcess : DownloadProcess
    {
    }
}
