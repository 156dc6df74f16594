/*
 * A holiday entry with a date and a description of at most 100 characters.
 */
using System;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class Feriado : Fenbetec.Dominio.Entidades.EntidadeBase, IAggregateRoot
    {
        public Feriado()
        {
            // Fixo starts false, the same as the bool default.
            Fixo = false;
        }

        public bool Fixo { get; set; }

        [Obrigatorio]
        public DateTime DataFeriado { get; set; }

        [Obrigatorio]
        [TamanhoString(100)]
        [ExibirAuditoria]
        public string Descricao { get; set; }

    }
}
