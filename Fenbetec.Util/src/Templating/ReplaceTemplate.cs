using System.IO;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Util;

namespace Fenbetec.Util.Templating
{
    /// <summary>
    /// Fills each "{{Name}}" with the value of the object's property of that name, the rule of
    /// ServicoTraducao.TraduzirTags; a name with no property stays as written.
    /// </summary>
    public class ReplaceTemplate : IReplaceTemplate
    {
        public string ParseFromFile(object objeto, string templateUrl)
        {
            return Parse(objeto, File.ReadAllText(templateUrl));
        }

        public string Parse(object objeto, string conteudo)
        {
            return ServicoTraducao.TraduzirTags(conteudo, objeto);
        }
    }
}
