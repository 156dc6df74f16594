/*
 * One contact entry of a Pessoa, holding its type and a required Descricao. Pessoa.AddContato
 * creates these with the Pessoa back-reference already set.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class PessoaContato : EntidadeBase
    {
        public PessoaContato() { }

        [NaoSerializarOData]
        public Pessoa Pessoa { get; set; }
        [Obrigatorio]
        public TipoContato TipoContato { get; set; }
        [Obrigatorio, TamanhoString(100), ExibirAuditoria]
        public string Descricao { get; set; }
    }
}
