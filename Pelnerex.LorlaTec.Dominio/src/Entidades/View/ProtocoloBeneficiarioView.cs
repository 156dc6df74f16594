/*
 * Flat view of a protocol record: protocol and card numbers, beneficiary and requester data,
 * subject, message and reply, classifying statuses, a document number, and three report fields
 * taken from the plan of the service unit. The copying constructor fills it from a Protocolo. The
 * empty constructor leaves every property at its default for callers that set them one by one.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Validacoes;
using System;

namespace Pelnerex.LorlaTec.Dominio.Entidades.View
{
    public class ProtocoloBeneficiarioView : Fenbetec.Dominio.Entidades.EntidadeBase
    {
        /// <summary>
        /// Leaves every property at its default value; nothing is copied.
        /// </summary>
        public ProtocoloBeneficiarioView()
        {
        }

        /// <summary>
        /// Copies values one by one from protocolo, including the base Id and UltimaAlteracao; a
        /// null protocolo throws NullReferenceException at the first read.
        /// </summary>
        public ProtocoloBeneficiarioView(Protocolo protocolo)
        {
            this.Id = protocolo.Id;
            this.UltimaAlteracao = protocolo.UltimaAlteracao;

            NumeroProtocolo = protocolo.NumeroProtocolo;
            NumeroCartaoBeneficiario = protocolo.NumeroCartaoBeneficiario;
            NomeBeneficiario = protocolo.NomeBeneficiario;
            NumeroProtocoloOrigem = protocolo.NumeroProtocoloOrigem;
            RegistroAnsOrigem = protocolo.RegistroAnsOrigem;
            GrauRelacionamento = protocolo.GrauRelacionamento;
            NomeSolicitante = protocolo.NomeSolicitante;
            Assunto = protocolo.Assunto;
            this.Mensagem = protocolo.Mensagem;
            this.Resposta = protocolo.Resposta;
            DataInclusao = protocolo.DataInclusao;
            TipoBeneficiario = protocolo.TipoBeneficiario;
            TipoProtocolo = protocolo.TipoProtocolo;
            CategoriaProtocolo = protocolo.CategoriaProtocolo;
            StatusProtocolo = protocolo.StatusProtocolo;
            CpfCnpj = protocolo.CpfCnpj;
            TipoSolicitanteProtocolo = protocolo.TipoSolicitanteProtocolo;

            // The three report fields are read through UnidadeAtendimento.Convenio, so both must
            // be loaded on the source; if either is null the constructor throws.
            ConvenioRodapeRelatorio = protocolo.UnidadeAtendimento.Convenio.RodapeRelatorio;
            ConvenioNomeLogo = protocolo.UnidadeAtendimento.Convenio.NomeLogo;
            ConvenioRazaoSocial = protocolo.UnidadeAtendimento.Convenio.RazaoSocial;
        }

        public string NumeroProtocolo { get; set; }
        public string NumeroCartaoBeneficiario { get; set; }
        public string NomeBeneficiario { get; set; }
        public string NumeroProtocoloOrigem { get; set; }
        public string RegistroAnsOrigem { get; set; }
        public string GrauRelacionamento { get; set; }
        public string NomeSolicitante { get; set; }
        public string Assunto { get; set; }
        /// <summary>
        /// Mensagem, Resposta and the three report fields carry NaoSerializarOData, so the
        /// constructor fills them but they are marked to stay out of OData payloads.
        /// </summary>
        [NaoSerializarOData]
        public string Mensagem { get; set; }
        [NaoSerializarOData]
        public string Resposta { get; set; }
        public DateTime DataInclusao { get; set; }
        public TipoBeneficiario? TipoBeneficiario { get; set; }
        public TipoProtocolo? TipoProtocolo { get; set; }
        public CategoriaProtocolo? CategoriaProtocolo { get; set; }
        public StatusProtocolo StatusProtocolo { get; set; }
        public string CpfCnpj { get; set; }
        public TipoSolicitanteProtocolo? TipoSolicitanteProtocolo { get; set; }

        [NaoSerializarOData]
        public string ConvenioRodapeRelatorio { get; set; }

        [NaoSerializarOData]
        public string ConvenioNomeLogo { get; set; }

        [NaoSerializarOData]
        public string ConvenioRazaoSocial { get; set; }
    }
}
