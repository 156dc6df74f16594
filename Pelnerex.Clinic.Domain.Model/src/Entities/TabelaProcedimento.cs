/*
 * Procedure code table entity, an aggregate root holding only a numeric code and a description,
 * both marked Obrigatorio, with the description capped at 100 by TamanhoString.
 */
using System.Runtime.InteropServices.ComTypes;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    /// <summary>
    /// Procedure code table. Its numeric code prefixes each procedure's synonym.
    /// </summary>
    public class TabelaProcedimento : EntityBase, IAggregateRoot
    {
        /// <summary>
        /// Being an int, an unset Codigo stays 0 rather than null.
        /// </summary>
        [Obrigatorio]
        public int Codigo { get; set; }
        
        [Obrigatorio]
        [TamanhoString(100)]
        public string Descricao { get; set; }

        public TabelaProcedimento()
        {

        }
    }
}
