// Stand-in for Microsoft.AspNet.SignalR (server; not served). No SignalR client is in the tree, so
// RunSignalR opens no connection endpoint: hubs compile and their members keep the SignalR shapes
// (Clients, Groups, Context) without a connection behind them.
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;

namespace Microsoft.AspNet.SignalR
{
    public abstract class Hub
    {
        public IHubCallerConnectionContext<dynamic> Clients { get; set; }
        public IGroupManager Groups { get; set; }
        public HubCallerContext Context { get; set; }
    }

    public class HubConfiguration
    {
        public bool EnableDetailedErrors { get; set; }
    }

    public interface IGroupManager
    {
        Task Add(string connectionId, string groupName);
        Task Remove(string connectionId, string groupName);
    }

    public class HubCallerContext
    {
        public HubCallerContext(string connectionId)
        {
            ConnectionId = connectionId;
        }

        public string ConnectionId { get; }
    }
}

namespace Microsoft.AspNet.SignalR.Hubs
{
    public interface IHubCallerConnectionContext<T>
    {
        T Group(string groupName, params string[] excludeConnectionIds);
    }
}

namespace Owin
{
    public static class OwinExtensions
    {
        /// <summary>Opens no endpoint: no SignalR client is in the tree (see the file's top).</summary>
        public static IAppBuilder RunSignalR(this IAppBuilder builder, HubConfiguration configuration) => builder;
    }
}
