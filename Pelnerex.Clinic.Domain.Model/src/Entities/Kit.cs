/*
 * Defines a named set of procedures, optionally owned by a UsuarioClinic. The set is held as
 * KitProcedimento links in a list that starts empty.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System.Collections.Generic;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Kit : EntityBase, IAggregateRoot
    {
        [Obrigatorio, TamanhoString(100)]
        public string Descricao { get; set; }

        public UsuarioClinic UsuarioClinic { get; set; }

        public IList<KitProcedimento> Procedimentos { get; set; } = new List<KitProcedimento>();
    }
}
