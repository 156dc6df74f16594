/*
 * Records a plan cancellation as a CancelamentoLog, copying email, protocol number and phone from
 * the incoming CancelamentoPlano and saving it through the inherited Inclui under the user's
 * login.
 */
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.CancelamentoPlano;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoCancelamentoLog : ServicoCrud<CancelamentoLog>
    {
        private readonly ServicoConsulta<UsuarioBeneficiario> _servicoUsuarioBeneficiario;

        public ServicoCancelamentoLog(IRepositorioHelper repositorioHelper,
            ServicoConsulta<UsuarioBeneficiario> servicoUsuarioBeneficiario) : base(repositorioHelper)

        {
            _servicoUsuarioBeneficiario = servicoUsuarioBeneficiario;
        }

        /// <summary>
        /// The boolean from the base Inclui is passed straight back; usuarioMed must be convertible
        /// to UsuarioBeneficiario, or the cast throws before anything is saved.
        /// </summary>
        public bool Inclui(UsuarioMed usuarioMed, CancelamentoPlano cancelamentoPlano)
        {
            var cancelamentoLog = new CancelamentoLog
            {
                UsuarioBeneficiario = (UsuarioBeneficiario)usuarioMed,                
                Email = cancelamentoPlano.Email,
                NumeroProtocolo = cancelamentoPlano.NumeroProtoloco,
                Telefone = cancelamentoPlano.NumeroTelefone
            };

            return base.Inclui(cancelamentoLog, usuarioMed.Login);
        }

    }
}
