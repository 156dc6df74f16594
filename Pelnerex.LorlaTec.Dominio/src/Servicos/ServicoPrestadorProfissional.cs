/*
 * Provides the inherited CRUD operations for PrestadorProfissional entities, adding no rules
 * beyond passing the repository helper to the base.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoPrestadorProfissional : ServicoCrud<PrestadorProfissional>
    {
        public ServicoPrestadorProfissional(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {

        }        
    }
}
