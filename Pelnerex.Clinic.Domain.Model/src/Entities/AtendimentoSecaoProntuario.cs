/*
 * A titled, ordered and dated section of a visit's medical record contains its questions.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnerex.Clinic.Domain.Model.ValueObjects;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class AtendimentoSecaoProntuario : EntityBase, IAggregateRoot
    {
        public Atendimento Atendimento { get; set; }

        [Obrigatorio]
        [TamanhoString(100)]
        public string Descricao { get; set; }

        public IList<AtendimentoSecaoPergunta> Perguntas { get; set; }

        [Obrigatorio]
        public int Ordenacao { get; set; }
        public TipoProntuario? TipoProntuario { get; set; }
        [Obrigatorio]
        public DateTime DataSecao { get; set; }

        public AtendimentoSecaoProntuario()
        {
            Perguntas = new List<AtendimentoSecaoPergunta>();
        }

        /// <summary>
        /// Returns false when the list is null or empty. Otherwise it returns true as soon as any
        /// question's TemResposta returns true, which includes every question that refers back to a
        /// section of type Anexo.
        /// </summary>
        public bool TemPerguntasRespondidas()
        {
            if(Perguntas == null)
            {
                return false;
            }
            return Perguntas.Any(x => x.TemResposta());
        }
    }
}
