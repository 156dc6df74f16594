/*
 * Read-only query service for beneficiary contacts, built on ServicoConsulta with only the
 * repository helper.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoBeneficiarioContato : ServicoConsulta<BeneficiarioContato>
{

        public ServicoBeneficiarioContato(IRepositorioHelper repositorioHelper)
            : base(repositorioHelper)
        {
        }
    }
}
