/*
 * Grants or denies one profile access to one application resource through the Acesso flag; both
 * the resource and the profile are required.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Entities
{
    public class PermissaoAuth : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        public  RecursoAppAuth RecursoAppAuth { get; set; }

        [Obrigatorio]
        public  PerfilAuth PerfilAuth { get; set; }

        public bool Acesso { get; set; }
    }
}
