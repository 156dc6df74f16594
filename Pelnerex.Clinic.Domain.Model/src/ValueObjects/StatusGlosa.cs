/*
 * Value object for a glosa that combines a linked Glosa entity with the GlosaCodigoWs and
 * GlosaDescricaoWs fields; TemGlosa is true when any of the three is set, and
 * DescricaoGlosaWsCompleta renders them as one line.
 */
using System;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.Clinic.Domain.Model;
using Pelnerex.Clinic.Domain.Model.Entities;

namespace Pelnerex.Clinic.Domain.Model.ValueObjects
{
    public class StatusGlosa : ValueObject<StatusGlosa>
    {
        public Glosa? Glosa {
            get;
            set;
        }
        
        public int? GlosaCodigoWs { get; set; } = null;

        [TamanhoString(5000)]
        public string? GlosaDescricaoWs {
            get;
            set;
        }

        public string? DescricaoGlosaWsCompleta
        {
            get
            {
                if (!TemGlosa)
                    return null;

                // Newlines become ". " and apostrophes are dropped; if that leaves blank text,
                // Glosa.Descricao is used instead. A null code gives text starting with " - ", and
                // code 12 with description "A", newline, "B" gives "12 - A. B".
                var descricao = GlosaDescricaoWs?.Replace(Environment.NewLine, ". ").Replace("'", string.Empty);
                if (String.IsNullOrWhiteSpace(descricao))
                    descricao = Glosa?.Descricao;

                return GlosaCodigoWs + " - " + descricao;
            }
        }
        public bool TemGlosa => GlosaCodigoWs.HasValue || !String.IsNullOrWhiteSpace(GlosaDescricaoWs) || Glosa != null;
    }
}
