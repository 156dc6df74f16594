/*
 * Domain entity holding a note of up to 1000 characters written by a required UsuarioMed and
 * optionally tied to an AgendaCirurgica, with Respondida and UsuarioLogado flags stored alongside.
 */
using Fenbetec.Dominio.Agregacoes;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Validacoes;
using Newtonsoft.Json;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class AgendaCirurgicaNota : Fenbetec.Dominio.Entidades.EntidadeBase, IAggregateRoot
    {
        public AgendaCirurgicaNota() : base()
        {

        }

        public bool UsuarioLogado { get; set; }
        public AgendaCirurgica AgendaCirurgica { get; set; }
        [Obrigatorio]
        public UsuarioMed UsuarioMed { get; set; }
        [Obrigatorio]
        [TamanhoString(1000)]
        [ExibirAuditoria]
        public string Descricao { get; set; }
        public bool Respondida { get; set; }
    }
}
