/*
 * Exposes the inherited ServicoCrud operations for JustificativaCancelamento records, with no
 * validation or behavior added here.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoJustificativaCancelamento : ServicoCrud<JustificativaCancelamento>
    {
        public ServicoJustificativaCancelamento(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }
    }
}
