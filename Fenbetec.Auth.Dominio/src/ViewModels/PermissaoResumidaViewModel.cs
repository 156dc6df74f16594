/*
 * Summarizes one feature's permissions as an Id, a Funcionalidade name, and one Permissao entity
 * for each of Auditar, Ver, Criar, Editar and Excluir.
 */
using Fenbetec.Auth.Dominio.Entidades;

namespace Fenbetec.Auth.Dominio.ViewModels
{
    public class PermissaoResumidaViewModel
    {
        public int Id { get; set; }
        public string Funcionalidade { get; set; }
        public Permissao Auditar { get; set; }
        public Permissao Ver { get; set; }
        public Permissao Criar { get; set; }
        public Permissao Editar { get; set; }
        public Permissao Excluir { get; set; }

    }
}
