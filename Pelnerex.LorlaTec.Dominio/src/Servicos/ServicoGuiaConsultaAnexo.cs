/*
 * CRUD service for consultation guide attachments (GuiaConsultaAnexo) whose validation checks the
 * file size against the DatabaseMaxLengthFile parameter and then the filename extension against a
 * fixed list.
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
    public class ServicoGuiaConsultaAnexo : ServicoCrud<GuiaConsultaAnexo>
    {
        #region Construtores...

        public ServicoGuiaConsultaAnexo(IRepositorioHelper repositorioHelper)
            : base(repositorioHelper)
        { }

        #endregion

        public override bool Valida(GuiaConsultaAnexo entidade)
        {
            long maxFileSize = ServicoParametro.ParametrosAtuais.RetornaValor<long>("DatabaseMaxLengthFile");

            // A size strictly above the limit fails with status 500, so the extension is not
            // checked.
            if (entidade.Arquivo.Length > maxFileSize)
            {
                Mensagens.Add(new Exception("O tamanho do arquivo excede o limite máximo permitido de " + maxFileSize.SizeFileFromBytes()), HttpStatusCode.InternalServerError);
                return false;
            }


            string[] extensions = { "jpg", "jpeg", "png", "pdf", "doc", "docx", "txt" };
            // The extension is the text after the last dot; a name without a dot is compared whole
            // and so fails.
            string extension = entidade.NomeArquivo.Split('.').LastOrDefault();

            bool ok = false;

            for (int i = 0; i < extensions.Length; i++)
            {
                // The match is exact and case-sensitive: "scan.PDF" gives "PDF", which is not
                // listed, so the file is rejected.
                if (extensions[i] == extension)
                {
                    ok = true;
                    break;
                }
            }

            // Rejection lists the accepted extensions joined by commas, with no status code given.
            if (!ok)
            {
                Mensagens.Add("Somente são permitidos arquivos com a extensão " + string.Join(", ", extensions));
                return false;
            }

            return true;
        }
    }
}
