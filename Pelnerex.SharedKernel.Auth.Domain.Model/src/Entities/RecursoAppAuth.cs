/*
 * Names a resource of an application that permissions point to, with an optional action name and
 * deactivation date.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Entities
{
    public class RecursoAppAuth : EntityBase , IAggregateRoot
    {
        [Obrigatorio]
        public  AppAuth AppAuth { get; set; }

        [Obrigatorio]
        [TamanhoString(250)]
        public  string Nome { get; set; }

        [TamanhoString(70)]
        public  string Acao { get; set; }

        public DateTime? DataDesativacao { get; set; }

        /// <summary>
        /// Any deactivation date, even a future one, makes the resource inactive.
        /// </summary>
        public bool Ativo => !DataDesativacao.HasValue;
    }
}
