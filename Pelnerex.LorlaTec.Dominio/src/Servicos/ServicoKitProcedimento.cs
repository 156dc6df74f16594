/*
 * Exposes KitProcedimento records through the generic ServicoConsulta base, adding nothing but
 * passing the repository helper to its constructor.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoKitProcedimento : ServicoConsulta<KitProcedimento>
    {
        public ServicoKitProcedimento(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }
    }
}
