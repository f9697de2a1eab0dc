// Stand-in of Plugin.Share.Abstractions.IShare (Share plugin): sharing a link.
using System.Threading.Tasks;

namespace Plugin.Share.Abstractions
{
    public interface IShare
    {
        Task<bool> ShareLink(string url, string message, string title);
    }
}
