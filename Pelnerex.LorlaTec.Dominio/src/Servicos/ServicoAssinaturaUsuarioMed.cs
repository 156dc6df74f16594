/*
 * Adds to the inherited CRUD operations for AssinaturaUsuarioMed a lookup of the record linked to
 * a given UsuarioMed id.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoAssinaturaUsuarioMed : ServicoCrud<AssinaturaUsuarioMed>
    {
        public ServicoAssinaturaUsuarioMed(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {

        }
        /// <summary>
        /// Takes the first row of the filtered query, or null when no record points to that
        /// UsuarioMed; with several matches the query order decides.
        /// </summary>
        public AssinaturaUsuarioMed RetornaPorUsuarioMedId(long usuarioMedId)
        {
            return Consulta(x => x.UsuarioMed.Id == usuarioMedId).FirstOrDefault();
        }
    }
}
