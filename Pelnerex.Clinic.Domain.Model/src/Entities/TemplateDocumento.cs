/*
 * Stores a document template as raw Html text with no length attribute, together with a Descricao,
 * a TipoDocumentoAtendimento and an optional UsuarioClinic named Contratado that may stay null.
 */
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class TemplateDocumento : EntityBase, IAggregateRoot
    {
        public UsuarioClinic Contratado { get; set; }
        [Obrigatorio]
        [TamanhoString(100)]
        public string Descricao { get; set; }
        [Obrigatorio]
        public TipoDocumentoAtendimento TipoDocumento { get; set; }
        public string Html { get; set; }

        public TemplateDocumento()
        {

        }
    }
}
