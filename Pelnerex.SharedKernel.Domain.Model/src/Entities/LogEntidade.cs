/*
 * Audit record of one entity change: which entity it was (by id and by name), who made the change,
 * when, what kind of change it was, and the entity serialized as JSON.
 */
using System;
using Pelnerex.SharedKernel.Domain.Model.Enums;

namespace Pelnerex.SharedKernel.Domain.Model.Entities
{
    public class LogEntidade : EntityBase, IAggregateRoot
    {
        public long EntidadeId { get; set; }
        public string NomeEntidade { get; set; }
        public string LoginUsuario { get; set; }
        public DateTime DataHora { get; set; }
        public TipoLog Tipo { get; set; }
        public string EntidadeJson { get; set; }
    }
}
