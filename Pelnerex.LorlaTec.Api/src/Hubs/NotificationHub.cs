/*
 * SignalR hub where clients join named groups through AddToGroup, and SendNotification calls the
 * notificar handler on every connection in "Usuario Operadora".
 */
using Microsoft.AspNet.SignalR;

namespace Pelnerex.LorlaTec.Api.Hubs
{
    public class NotificationHub: Hub
    {
        public void SendNotification(string notify)
        {
            Clients.Group("Usuario Operadora").notificar(notify);
        }

        public void AddToGroup(string groupName)
        {
            Groups.Add(Context.ConnectionId, groupName);
        }
    }
}
