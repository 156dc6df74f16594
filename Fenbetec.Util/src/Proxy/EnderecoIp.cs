/*
 * Reports network details for the current request and host: the client address, the first IPv4
 * address of a Wi-Fi or Ethernet interface, and the request's server port.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Web;
using Fenbetec.Dominio.Util;

namespace Fenbetec.Util.Proxy
{
    public class EnderecoIp : IEnderecoIp
    {
        public string GetClientIp()
        {
            try
            {
                // The X-Forwarded-For value is returned as is, so behind several proxies it can
                // hold a comma-separated list of addresses.
                if (HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"] != null)
                {
                    return HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"].ToString();
                }

                return HttpContext.Current.Request.UserHostAddress;
            }
            catch (Exception)
            {
                // Any failure, such as having no current HttpContext, yields the literal
                // localhost.
                return "localhost";
            }
        }

        public string GetServerIp()
        {
           // Returns null when no such interface has an IPv4 unicast address.
           return NetworkInterface.GetAllNetworkInterfaces()
                .Where(i => i.NetworkInterfaceType == NetworkInterfaceType.Wireless80211
                            || i.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                .SelectMany(i => i.GetIPProperties().UnicastAddresses)
                .Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork)
                .Select(a => a.Address.ToString()).FirstOrDefault();
        }


        public int GetServerPort()
        {
            return Convert.ToInt32(HttpContext.Current.Request.ServerVariables["SERVER_PORT"]);
        }
    }
}
