/*
 * Domain aggregate for a procedure table with a required integer Codigo and a description of up to
 * 100 characters, both marked Unico(false).
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Validacoes;
using Newtonsoft.Json;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class TabelaProcedimento : Fenbetec.Dominio.Entidades.EntidadeBase, IAggregateRoot
    {
        public TabelaProcedimento() : base()
        {

        }

        [Obrigatorio]
        [Unico(false)]
        public int Codigo { get; set; }

        [Obrigatorio]
        [Unico(false)]
        [TamanhoString(100)]
        [ExibirAuditoria]
        public string Descricao { get; set; }
    }
}
