/*
 * Flat beneficiary data for TISS: card number, name, Cns number and the AtendimentoRn flag.
 */
namespace Pelnerex.LorlaTec.Dominio.ViewModels.Tiss
{
    public class BeneficiarioVm
    {
        public string NumeroCartao { get; set; }
        public string Nome { get; set; }
        public string NumeroCns { get; set; }
        public bool AtendimentoRn { get; set; }
    }
}
