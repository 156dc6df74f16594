/*
 * Exposes ContratadoSecretaria records through the generic ServicoConsulta base, adding nothing
 * beyond passing the repository helper to it.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoContratadoSecretaria : ServicoConsulta<ContratadoSecretaria>
    {
        public ServicoContratadoSecretaria(IRepositorioHelper repositorioHelper) : base(repositorioHelper) { }
    }
}
