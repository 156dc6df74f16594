/*
 * Aggregate for one ordered section tied to an AtendimentoClinica and a Beneficiario, holding a
 * required Descricao, an Ordenacao position, an optional TipoProntuario and its
 * AtendimentoSecaoPergunta items.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class AtendimentoSecaoProntuario : EntidadeBase, IAggregateRoot
    {
        public AtendimentoSecaoProntuario()
        {
            // Perguntas starts as an empty list, so items can be added without a null check. The
            // public setter can still replace it.
            Perguntas = new List<AtendimentoSecaoPergunta>();
        }

        public AtendimentoClinica AtendimentoClinica { get; set; }

        [Obrigatorio, TamanhoString(100), ExibirAuditoria]
        public string Descricao { get; set; }
               
        public IList<AtendimentoSecaoPergunta> Perguntas { get; set; }

        [Obrigatorio]
        public int Ordenacao { get; set; }
        
        public Beneficiario Beneficiario { get; set; }
        
        public TipoProntuario? TipoProntuario { get; set; }
        
    }
}
