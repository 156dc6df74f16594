/*
 * CRUD service for hospitalization guide attachments (GuiaInternacaoAnexo) that accepts a file
 * only within DatabaseMaxLengthFile and with one of a fixed list of extensions, checking the size
 * first.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System;
using System.Linq;
using System.Net;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoGuiaInternacaoAnexo : ServicoCrud<GuiaInternacaoAnexo>
    {
        #region Construtores...

        public ServicoGuiaInternacaoAnexo(IRepositorioHelper repositorioHelper)
            : base(repositorioHelper)
        { }

        #endregion

        public override bool Valida(GuiaInternacaoAnexo entidade)
        {
            long maxFileSize = ServicoParametro.ParametrosAtuais.RetornaValor<long>("DatabaseMaxLengthFile");

            // Only a length strictly greater than the parameter fails, reported with status 500
            // and a readable size.
            if (entidade.Arquivo.Length > maxFileSize)
            {
                Mensagens.Add(new Exception("O tamanho do arquivo excede o limite máximo permitido de " + maxFileSize.SizeFileFromBytes()), HttpStatusCode.InternalServerError);
                return false;
            }


            string[] extensions = { "jpg", "jpeg", "png", "pdf", "doc", "docx", "txt" };
            // Takes the text after the last dot; "laudo" with no dot is compared whole and
            // rejected.
            string extension = entidade.NomeArquivo.Split('.').LastOrDefault();

            bool ok = false;

            for (int i = 0; i < extensions.Length; i++)
            {
                // Ordinal, case-sensitive equality means "foto.JPG" is refused while "foto.jpg"
                // passes.
                if (extensions[i] == extension)
                {
                    ok = true;
                    break;
                }
            }

            // Rejection names every accepted extension and returns false without a status code.
            if (!ok)
            {
                Mensagens.Add("Somente são permitidos arquivos com a extensão " + string.Join(", ", extensions));
                return false;
            }

            return true;
        }
    }
}
