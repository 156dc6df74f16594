/*
 * Exposes only the inherited ServicoCrud operations for LaudoResponsavel entities, with a
 * constructor that just forwards the repository helper.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoLaudoResponsavel : ServicoCrud<LaudoResponsavel>
    {
        public ServicoLaudoResponsavel(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {

        }
    }
}
