/*
 * Stores medical certificates as HTML content and produces PDFs from them. Saving is rejected when
 * the HTML is empty. Listing by consultation returns light copies of the records, and PDF
 * generation loads a record by id and hands it to the injected PDF service.
 */
using System.Collections.Generic;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Pdf;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoAtendimentoAtestado : ServicoCrud<AtendimentoAtestado>
    {
        private readonly IServicoPdf _servicoPdf;

        public ServicoAtendimentoAtestado(IRepositorioHelper repositorioHelper, IServicoPdf servicoPdf)
            : base(repositorioHelper)
        {
            _servicoPdf = servicoPdf;
        }

        /// <summary>
        /// Only the HTML content is required; an empty description still passes.
        /// </summary>
        public override bool Valida(AtendimentoAtestado entidade)
        {
            if (string.IsNullOrEmpty(entidade.Html))
            {
                Mensagens.Add("O conteúdo do atestado não pode estar em branco");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each result is a new object with only Id, Html, Descricao and the two timestamps set.
        /// The linked consultation and any other properties keep their default values, so these
        /// copies are not full entities.
        /// </summary>
        public List<AtendimentoAtestado> RetornaAtestadosPorAtendimento(long atendimentoId)
        {
            return Consulta(x => x.AtendimentoClinica.Id == atendimentoId)
                .Select(y => new AtendimentoAtestado
                {
                    Id = y.Id,
                    Html = y.Html,
                    Descricao = y.Descricao,
                    CriadoEm = y.CriadoEm,
                    UltimaAlteracao = y.UltimaAlteracao
                }).ToList();
        }

        /// <summary>
        /// The loaded certificate is passed as it is to the PDF service, so an unknown id reaches
        /// that service as null.
        /// </summary>
        public byte[] GerarAtestadoPdf(long atendimentoAtestadoId, string formatoImpressao, long appDeployId)
        {
            var atendimentoAtestado = Retorna(atendimentoAtestadoId);

            return _servicoPdf.GerarAtestadoPdf(atendimentoAtestado, formatoImpressao, appDeployId);
        }
    }
}
