/*
 * Exposes KitExame records through the generic ServicoConsulta base, adding nothing but passing
 * the repository helper to its constructor.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoKitExame : ServicoConsulta<KitExame>
    {
        public ServicoKitExame(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }
    }
}
