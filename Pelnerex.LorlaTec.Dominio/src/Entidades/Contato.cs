/*
 * A plain contact entry with a profile, name, contact type and description. Unlike most entities
 * here, it has no validation tags and is not an aggregate root.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Entidades;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class Contato: EntidadeBase
    { 
        public Contato()
        {

        }
        public PerfilContato PerfilContato { get; set; }
        public string Nome { get; set; }
        public TipoContato TipoContato { get; set; }
        public string Descricao { get; set; }
    }
}
