/*
 * One production row: execution date, prestador and operadora guide numbers, beneficiary link,
 * procedure, requested and executed quantities, and integration status. DataExecucao is nullable,
 * so a row can have no execution date.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using System;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class ProducaoViewModel
    {
        public long Id { get; set; }

        public DateTime? DataExecucao { get; set; }

        public string NumeroGuiaPrestador { get; set; }

        public string NumeroGuiaOperadora { get; set; }

        public BeneficiarioConvenio BeneficiarioConvenio { get; set; }

        public Procedimento Procedimento { get; set; }

        public decimal QuantidadeSolicitada { get; set; }

        public decimal QuantidadeExecutada { get; set; }

        public StatusIntegracao StatusIntegracao { get; set; }
    }
}
