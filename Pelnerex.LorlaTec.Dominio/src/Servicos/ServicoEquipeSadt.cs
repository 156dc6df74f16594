/*
 * Exposes ServicoCrud's inherited create, query, update and delete operations for EquipeSadt,
 * adding no behavior of its own.
 */
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Pelnerex.LorlaTec.Dominio.Entidades;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoEquipeSadt : ServicoCrud<EquipeSadt>
    {
        public ServicoEquipeSadt(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }
    }
}
