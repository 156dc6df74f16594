/*
 * Offers the base ServicoCrud operations for ReajusteEmpresa, adding no validation or queries of
 * its own.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoReajusteEmpresa : ServicoCrud<ReajusteEmpresa>
    {
        public ServicoReajusteEmpresa(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }
    }
}
