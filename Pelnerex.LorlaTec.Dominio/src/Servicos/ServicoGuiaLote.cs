/*
 * Exposes GuiaLote records through the generic ServicoConsulta base, forwarding the repository
 * helper and adding no behaviour.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoGuiaLote : ServicoConsulta<GuiaLote>
    {
        public ServicoGuiaLote(IRepositorioHelper repositorioHelper) : base(repositorioHelper) { }
    }
}
