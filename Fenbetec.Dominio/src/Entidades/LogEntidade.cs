/*
 * Audit record of one change to an entity, with one child LogPropriedade row for each changed
 * property.
 */
using System;
using System.Collections.Generic;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.ObjetosValor;

namespace Fenbetec.Dominio.Entidades
{
    public class LogEntidade : EntidadeBase, IAggregateRoot
    {
        public string NomeEntidade { get; set; }
        public string LoginUsuario { get; set; }
        public DateTime DataHora { get; set; }
        public TipoLog Tipo { get; set; }
        public long EntidadeId { get; set; }
        public string EntidadeDescricao { get; set; }

        public IList<LogPropriedade> Propriedades { get; set; }

        public LogEntidade()
        {
            Propriedades = new List<LogPropriedade>();
        }

        public void AddPropriedade(LogPropriedade propriedade)
        {
            // The list is rebuilt here because its public setter can leave it null after
            // construction.
            if (Propriedades == null)
            {
                Propriedades = new List<LogPropriedade>();
            }

            // The back-reference is set before the add, so every child added here points to this
            // log. A null argument throws at this assignment.
            propriedade.LogEntidade = this;
            Propriedades.Add(propriedade);
        }
    }
}
