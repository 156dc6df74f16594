/*
 * Report content: description, HTML, template id, exam and list of responsible people, together
 * with the report Id.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class LaudoViewModel
    {
        public string Descricao { get; set; }
        public string Html { get; set; }
        public long LaudoTemplateId { get; set; }
        public IList<LaudoResponsavel> Responsaveis { get; set; }
        public Exame Exame { get; set; }
        public long Id { get; set; }
    }
}
