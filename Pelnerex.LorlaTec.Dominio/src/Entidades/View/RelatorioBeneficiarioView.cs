/*
 * View entity for a beneficiary report row: name, birth date, CNS number and CPF, plus one
 * biometric view and two contact views (email and phone).
 */
using Fenbetec.Dominio.Validacoes;
using System;

namespace Pelnerex.LorlaTec.Dominio.Entidades.View
{
    public class RelatorioBeneficiarioView : Fenbetec.Dominio.Entidades.EntidadeBase
    {
        public string Nome { get; set; }
        public DateTime DataNascimento { get; set; }
        public string NumeroCns { get; set; }
        public string Cpf { get; set; }

        public BeneficiarioBiometriaView BeneficiarioBiometria { get; set; }
        public BeneficiarioContatoView BeneficiarioContatoEmail { get; set; }
        public BeneficiarioContatoView BeneficiarioContatoTelefone { get; set; }
    }
}
