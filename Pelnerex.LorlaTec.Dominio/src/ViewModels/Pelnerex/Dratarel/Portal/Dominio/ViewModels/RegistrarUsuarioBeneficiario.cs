/*
 * Holds the card number, Cpf, birth date, mobile number, password with its confirmation, and Tema
 * for registering a beneficiary user, all as plain strings.
 */
namespace Pelnerex.LorlaTec.Dominio.ViewModels.Pelnerex.Dratarel.Portal.Dominio.ViewModels
{
    public class RegistrarUsuarioBeneficiario
    {
        public string NumeroCartao { get; set; }
        public string Cpf { get; set; }
        public string DataNascimento { get; set; }
        public string CelularNumero { get; set; }
        public string Senha { get; set; }
        public string ConfirmaSenha { get; set; }
        public string Tema { get; set; }

    }
}
