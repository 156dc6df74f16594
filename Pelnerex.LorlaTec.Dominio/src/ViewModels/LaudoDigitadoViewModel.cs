/*
 * A typed report on a visit: its HTML body and description, the linked template and exam, and the
 * beneficiary name, professional name and visit date for display. LaudoTemplateId and
 * LaudoTemplate are separate properties and nothing keeps them in step.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using System;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class LaudoDigitadoViewModel
    {
        public long Id { get; set; }
        public long LaudoTemplateId { get; set; }
        public string Html { get; set; }
        public string Descricao { get; set; }
        public long AtendimentoId { get; set; }
        public string BeneficiarioNome { get; set; }
        public string ProfissionalNome { get; set; }
        public DateTime AtendimentoData { get; set; }
        public LaudoTemplate LaudoTemplate { get; set; }
        public Exame Exame { get; set; }
    }
}
