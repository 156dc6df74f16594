/*
 * Fills a template with an object's values, from a file location or string.
 */
namespace Fenbetec.Dominio.Util
{
    public interface IReplaceTemplate
    {
        string ParseFromFile(object objeto, string templateUrl);
        string Parse(object objeto, string conteudo);
    }
}
