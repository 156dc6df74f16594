/*
 * Loads the surgical-schedule notes of one schedule and flags the ones written by the calling
 * user. The filter matches on the related AgendaCirurgica Id, and the flag is set in memory on the
 * returned entities.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.ViewModels;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using System.Collections.Generic;
using Fenbetec.Dominio.ViewModels;
using Pelnerex.Ans.Tiss.Dominio.Servicos;
using Pelnerex.WebService.Dominio.Servicos;
using System.Transactions;
using Fenbetec.Auth.Dominio.ViewModels;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoAgendaCirurgicaNota : ServicoCrud<AgendaCirurgicaNota>
    {
        private readonly ServicoUsuarioMed _servicoUsuarioMed;

        public ServicoAgendaCirurgicaNota(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }

        public IList<AgendaCirurgicaNota> GetBySolicitacao(long solicitacaoId, long usuarioAuthId)
        {
            // Takes every note of the given schedule; an unknown Id simply yields an empty list.
            var notas = Consulta(x => x.AgendaCirurgica.Id == solicitacaoId);

            foreach (var item in notas)
            {
                // Compares the author's UsuarioId with the caller's auth Id; notes by other users
                // are left untouched.
                if (item.UsuarioMed.UsuarioId == usuarioAuthId)
                    item.UsuarioLogado = true;
            }

            return notas;
        }
    }
}
