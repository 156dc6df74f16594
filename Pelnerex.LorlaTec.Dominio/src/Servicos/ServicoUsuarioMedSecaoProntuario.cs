/*
 * Gives CRUD access to UsuarioMedSecaoProntuario records and adds nothing to the behaviour
 * inherited from ServicoCrud.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
	public class ServicoUsuarioMedSecaoProntuario : ServicoCrud<UsuarioMedSecaoProntuario>
	{
		public ServicoUsuarioMedSecaoProntuario(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
		{
		}
	}
}
