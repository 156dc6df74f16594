/*
 * Extends UsuarioMed with a Cpf of up to 20 characters, marked ExibirAuditoria, and a Departamento
 * of up to 100 characters. It adds no behavior.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class UsuarioOperadora : UsuarioMed, IAggregateRoot
    {
        public UsuarioOperadora()
        {
        }

        #region Propriedades

        [TamanhoString(20)]
        [ExibirAuditoria]
        public string Cpf { get; set; }

        [TamanhoString(100)]
        public string Departamento { get; set; }
        
        #endregion
    }
}
