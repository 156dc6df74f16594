/*
 * Reports client and server IP addresses as strings, and server port.
 */
namespace Fenbetec.Dominio.Util
{
    public interface IEnderecoIp
    {
        string GetClientIp();
        string GetServerIp();
        int GetServerPort();
    }
}
