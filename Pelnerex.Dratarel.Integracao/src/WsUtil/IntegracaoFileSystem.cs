using System;
using System.Configuration;
using System.IO;
using System.Threading;
using Fenbetec.Dominio.Extensoes;

namespace Pelnerex.Dratarel.WsUtil
{
    /// <summary>
    /// Troca de arquivos com o back office: grava &lt;idTransacao&gt;.xml na pasta
    /// "integracaoFileSystemRequisicao" e espera até 60 s o arquivo de mesmo nome na pasta
    /// "integracaoFileSystemRetorno".
    /// </summary>
    public static class IntegracaoFileSystem
    {
        public static T Send<T>(string xml, string idTransacao)
        {
            var arquivo = idTransacao + ".xml";
            File.WriteAllText(Path.Combine(ConfigurationManager.AppSettings["integracaoFileSystemRequisicao"], arquivo), xml);

            var retorno = Path.Combine(ConfigurationManager.AppSettings["integracaoFileSystemRetorno"], arquivo);
            var tentativas = 0;
            while (!File.Exists(retorno))
            {
                if (++tentativas > 60)
                {
                    throw new TimeoutException();
                }

                Thread.Sleep(TimeSpan.FromSeconds(1));
            }

            var xmlRetorno = File.ReadAllText(retorno);
            File.Delete(retorno);
            return xmlRetorno.XmlToObject<T>();
        }
    }
}
