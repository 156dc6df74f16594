/*
 * Ties a document to a required Atendimento, typed by TipoDocumentoAtendimento, with an optional
 * description of up to 100 characters and its body as an HTML string.
 */
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Documento : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        public Atendimento Atendimento { get; set; }

        [TamanhoString(100)]
        public string Descricao { get; set; }

        [Obrigatorio]
        public TipoDocumentoAtendimento TipoDocumento { get; set; }

        public string Html { get; set; }
    }
}
