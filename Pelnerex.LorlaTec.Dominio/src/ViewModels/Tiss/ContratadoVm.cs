/*
 * Flat contracted-party data, all as strings: operator code, Cnpj, Cpf, name and Cnes.
 */
namespace Pelnerex.LorlaTec.Dominio.ViewModels.Tiss
{
    public class ContratadoVm
    {
        public string CodigoNaOperadora { get; set; }
        public string Cnpj { get; set; }
        public string Cpf { get; set; }
        public string Nome { get; set; }
        public string Cnes { get; set; }
    }
}
