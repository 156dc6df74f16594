/*
 * Attaches uploaded files to GuiaSpSadt records. IncluiAnexo looks up the parent through
 * ServicoGuiaSpSadt, builds the attachment and passes it to the inherited Inclui. Valida checks
 * the file's size against a parameter and its extension against a fixed list.
 */
using Fenbetec.Dominio.Repositorios;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Servicos;
using System;
using System.Linq;
using System.Net;
using Fenbetec.Dominio.Extensoes;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoGuiaSpSadtAnexo : ServicoCrud<GuiaSpSadtAnexo>
    {
        private readonly ServicoGuiaSpSadt _servicoGuiaSpSadt;

        public ServicoGuiaSpSadtAnexo(IRepositorioHelper repositorioHelper,
            ServicoGuiaSpSadt servicoGuiaSpSadt) : base(repositorioHelper)
        {
            _servicoGuiaSpSadt = servicoGuiaSpSadt;
        }

        public bool IncluiAnexo(long guiaSpSadtId, string nomeArquivo, Byte[] arquivo, string loginUsuario)
        {
            var guiaSpSadt = _servicoGuiaSpSadt.Retorna(guiaSpSadtId);
            // When the guide is missing, the method stops here with a message and creates no
            // attachment.
            if (guiaSpSadt == null)
            {
                Mensagens.Add("Guia não encontrada");
                return false;
            }

            var guia = new GuiaSpSadtAnexo
            {
                Arquivo = arquivo,
                GuiaSpSadt = guiaSpSadt,
                NomeArquivo = nomeArquivo
            };
            return Inclui(guia, loginUsuario);
        }

        public override bool Valida(GuiaSpSadtAnexo entidade)
        {
            // The byte limit comes from the DatabaseMaxLengthFile parameter. A larger file is
            // reported as an exception with InternalServerError status, and a file of exactly that
            // length passes.
            var maxLengthFile = ServicoParametro.ParametrosAtuais.RetornaValor<long>("DatabaseMaxLengthFile");
            if (entidade.Arquivo.Length > maxLengthFile)
            {
                Mensagens.Add(new Exception($"O tamanho do arquivo excede o limite máximo permitido de {maxLengthFile.SizeFileFromBytes()}"), System.Net.HttpStatusCode.InternalServerError);
                return false;
            }

            var fileExensionsAllowed = new string[7]{
                "jpg", "jpeg", "png", "pdf", "doc", "docx", "txt"
            };
            // The extension is the text after the last dot, lowercased, so "Laudo.Final.PDF" gives
            // "pdf". A name with no dot yields the whole name, which fails unless it equals an
            // allowed extension.
            var exension = entidade.NomeArquivo.Split('.').LastOrDefault()?.ToLowerInvariant();

            bool exensionIsAllowed = false;
            // The match is exact and case-sensitive, which is why the extension was lowercased
            // first.
            for (int i = 0; i < fileExensionsAllowed.Length; i++)
            {
                if (fileExensionsAllowed[i] == exension)
                {
                    exensionIsAllowed = true;
                    break;
                }
            }

            if (exensionIsAllowed == false)
            {
                Mensagens.Add($"Somente são permitidos arquivos com a extensão {string.Join(", ", fileExensionsAllowed)}");
                return false;
            }

            return true;
        }
    }
}
