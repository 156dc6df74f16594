/*
 * Saves an audit entry for a virtual card access, built from the contracted user, the beneficiary
 * link, the token and whether that token was valid.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoCartaoVirtualLog : ServicoCrud<CartaoVirtualLog>
    {
        public ServicoCartaoVirtualLog(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {

        }

        /// <summary>
        /// The entry is stored through the inherited Inclui under usuarioLogin, and its boolean
        /// result is not returned to the caller.
        /// </summary>
        public void Inclui(UsuarioMed contratado, BeneficiarioConvenio beneficiarioConvenio, string token,bool tokenIsValid, string usuarioLogin)
        {
            var cartaoVirtualLog = new CartaoVirtualLog(contratado, beneficiarioConvenio, token,tokenIsValid);

            Inclui(cartaoVirtualLog, usuarioLogin);
        }
    }
}
