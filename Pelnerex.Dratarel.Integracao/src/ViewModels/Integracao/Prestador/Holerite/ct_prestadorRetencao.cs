/*
 * Provider identity in a withholding record: name, CPF/CNPJ and INSS registration.
 */
namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite
{
    public class ct_prestadorRetencao
    {
        public string nomePrestador { get; set; }
        public string cnpjCpf { get; set; }
        public string inscricaoInss { get; set; }
    }
}
