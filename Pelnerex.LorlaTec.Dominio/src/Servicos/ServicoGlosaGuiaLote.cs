/*
 * Exposes GlosaGuiaLote records through the generic ServicoConsulta base; its only code forwards
 * the repository helper to the base constructor.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoGlosaGuiaLote : ServicoConsulta<GlosaGuiaLote>
    {
        public ServicoGlosaGuiaLote(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }
    }
}
