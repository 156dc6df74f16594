using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    /// <summary>
    /// Schedule entries (Agenda). AtualizaAgenda follows a saved consultation guide: each entry
    /// whose AtendimentoId is one of the guide's visits becomes Finalizado when that visit is
    /// Finalizado, with UltimaAlteracao now, saved under the given login. A guide with no such
    /// entry changes nothing.
    /// </summary>
    public class ServicoAgenda : ServicoCrud<Agenda>
    {
        public ServicoAgenda(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }

        public void AtualizaAgenda(GuiaConsulta guia, string login)
        {
            if (guia?.Atendimentos == null)
            {
                return;
            }

            foreach (var atendimento in guia.Atendimentos.Where(x => x.Finalizado))
            {
                var atendimentoId = atendimento.Id;

                foreach (var agenda in Consulta(x => x.AtendimentoId == atendimentoId))
                {
                    agenda.StatusAgendamento = StatusAgendamento.Finalizado;
                    agenda.UltimaAlteracao = DateTime.Now;

                    Altera(agenda, login);
                }
            }
        }
    }
}
