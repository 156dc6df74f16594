/*
 * A named report shortcut that pairs a Descricao tagged Unico with an Html fragment tagged
 * NaoSerializarOData.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class LaudoAtalho : EntidadeBase, IAggregateRoot
    {
        public LaudoAtalho() { }

        [Obrigatorio, Unico(false), TamanhoString(100), ExibirAuditoria]
        public string Descricao { get; set; }

        [NaoSerializarOData]
        public string Html { get; set; }
    }
}
