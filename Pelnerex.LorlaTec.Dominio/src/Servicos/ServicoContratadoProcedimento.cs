/*
 * Lists the procedures linked to a contracted provider, either all of them or split by the
 * DisponivelNaConsulta flag. Each method opens its own session, runs the filter and projection as
 * a query, and materialises the list with ToList inside the using block, so the results are read
 * while the session is still open.
 */
using System.Collections.Generic;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoContratadoProcedimento : ServicoCrud<ContratadoProcedimento>
    {
        private readonly ServicoUsuarioMed _servicoUsuarioMed;

        public ServicoContratadoProcedimento(IRepositorioHelper repositorioHelper, ServicoUsuarioMed servicoUsuarioMed)
            : base(repositorioHelper)
        {
            _servicoUsuarioMed = servicoUsuarioMed;
        }

        public IList<Procedimento> RetornaProcedimentosDisponivelNaConsulta(long contratadoId)
        {
            IList<Procedimento> retorno;
            using (var session = Repositorio.AbrirSessao())
            {
                // Only the links flagged DisponivelNaConsulta are kept; a provider with no match
                // gets an empty list, not null.
                retorno = session.GetRepositorioConsulta<ContratadoProcedimento>().Consulta()
                        .Where(x => x.Contratado.Id == contratadoId && x.DisponivelNaConsulta)
                        .Select(x => x.Procedimento).ToList();
            }

            return retorno;
        }

        public IList<Procedimento> RetornaProcedimentos(long contratadoId)
        {
            IList<Procedimento> retorno;
            using (var session = Repositorio.AbrirSessao())
            {
                retorno = session.GetRepositorioConsulta<ContratadoProcedimento>().Consulta()
                    .Where(x => x.Contratado.Id == contratadoId)
                    .Select(x => x.Procedimento).ToList();
            }

            return retorno;
        }

        public IList<Procedimento> RetornaProcedimentosSemDisponiveisNaConsulta(long contratadoId)
        {
            IList<Procedimento> retorno;
            using (var session = Repositorio.AbrirSessao())
            {
                // Together with the first method, this splits the result of RetornaProcedimentos
                // by the flag.
                retorno = session.GetRepositorioConsulta<ContratadoProcedimento>().Consulta()
                    .Where(x => x.Contratado.Id == contratadoId && x.DisponivelNaConsulta == false)
                    .Select(x => x.Procedimento).ToList();
            }

            return retorno;
        }
    }
}
