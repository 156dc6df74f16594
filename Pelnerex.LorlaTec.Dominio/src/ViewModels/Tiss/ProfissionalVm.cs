/*
 * Professional data for TISS: name, council, council number, council Uf and Cbo, with each of the
 * last four nested as a small code object.
 */
namespace Pelnerex.LorlaTec.Dominio.ViewModels.Tiss
{
    public class ProfissionalVm
    {
        public string Nome { get; set; }
        public ConselhoProfissionalVm ConselhoProfissional { get; set; }
        public string NumeroConselhoProfissional { get; set; }
        public UfVm UfConselhoProfissional { get; set; }
        public CboVm Cbo { get; set; }
    }
}
