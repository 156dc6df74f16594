/*
 * View entity for an SP/SADT guide: its provider, main and operator numbers, transaction sequence,
 * request date and optional authorization date. It also holds plain nullable ids for a linked
 * consultation guide and attendance, plus views of the beneficiary, card and requester, and a
 * StatusGuia value object.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using System;

namespace Pelnerex.LorlaTec.Dominio.Entidades.View
{
    public class GuiaSpSadtView : Fenbetec.Dominio.Entidades.EntidadeBase
    {
        public string NumeroGuiaPrestador { get; set; }

        public string SequencialTransacao { get; set; }

        /// <summary>
        /// These links are bare ids rather than nested views, and are null when no consultation
        /// guide or attendance is tied to the guide.
        /// </summary>
        public long? GuiaConsultaId { get; set; }

        public long? AtendimentoId { get; set; }

        public string NumeroGuiaPrincipal { get; set; }

        public string NumeroGuiaOperadora { get; set; }

        public DateTime DataSolicitacao { get; set; }

        public DateTime? DataAutorizacao { get; set; }


        public BeneficiarioView Beneficiario { get; set; }

        public BeneficiarioConvenioView BeneficiarioConvenio { get; set; }

        public ContratadoConvenioView ContratadoConvenioSolicitante { get; set; }

        public UsuarioMedView ProfissionalSolicitante { get; set; }

        public StatusGuia StatusGuia { get; set; }
    }
}
