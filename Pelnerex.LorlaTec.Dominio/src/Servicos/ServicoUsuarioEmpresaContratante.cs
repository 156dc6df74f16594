/*
 * Serves UsuarioEmpresaContratante through ServicoConsulta rather than ServicoCrud, adding no
 * members beyond the constructor that forwards the repository helper.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoUsuarioEmpresaContratante : ServicoConsulta<UsuarioEmpresaContratante>
    {
        public ServicoUsuarioEmpresaContratante(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {

        }
    }
}
