/*
 * Manages prescriptions tied to clinical attendances on top of the inherited CRUD service. It
 * rejects prescriptions with empty HTML, lists one attendance's prescriptions as trimmed copies,
 * and turns a stored prescription into PDF bytes by loading it and passing it to the injected PDF
 * service.
 */
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System.Collections.Generic;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using System.Linq.Expressions;
using Pelnerex.LorlaTec.Dominio.Pdf;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoAtendimentoPrescricao : ServicoCrud<AtendimentoPrescricao>
    {
        private readonly IServicoPdf _servicoPdf;

        public ServicoAtendimentoPrescricao(IRepositorioHelper repositorioHelper, 
            IServicoPdf servicoPdf) : base(repositorioHelper)
        {
            _servicoPdf = servicoPdf;
        }

        /// <summary>
        /// Only Html is checked: a null or empty value adds a message to Mensagens and returns
        /// false, and any other text passes.
        /// </summary>
        public override bool Valida(AtendimentoPrescricao entidade)
        {
            if (string.IsNullOrEmpty(entidade.Html))
            {
                Mensagens.Add("O conteúdo da prescrição não pode estar em branco");
                return false;
            }
            return true;
        }

        public List<AtendimentoPrescricao> RetornaPrescricoesPorAtendimento(long atendimentoId)
        {
            // The projection builds new objects with only Id, Html, Descricao and the two
            // timestamps, so related entities such as AtendimentoClinica stay unset on the
            // returned items.
            return Consulta(x => x.AtendimentoClinica.Id == atendimentoId)
                .Select(y => new AtendimentoPrescricao()
                {
                    Id = y.Id,
                    Html = y.Html,
                    Descricao = y.Descricao,
                    CriadoEm = y.CriadoEm,                    
                    UltimaAlteracao = y.UltimaAlteracao
                })                
                .ToList();
        }

        public byte[] GerarPrescricaoPdf(long atendimentoPrescricaoId, string formatoImpressao, long appDeployId)
        {
            var atendimentoPrescricao = Retorna(atendimentoPrescricaoId);
            return _servicoPdf.GerarPrescricaoPdf(atendimentoPrescricao, formatoImpressao, appDeployId);
        }
    }
}
