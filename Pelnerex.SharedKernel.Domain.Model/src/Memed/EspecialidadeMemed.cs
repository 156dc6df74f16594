namespace Pelnerex.SharedKernel.Domain.Model.Memed
{
    /// <summary>
    /// Maps an occupation code (CBO) to the prescription service's specialty id.
    /// </summary>
    public class EspecialidadeMemed
    {
        public EspecialidadeMemed(string nome, long memedId, long cboCodigo)
        {
            Nome = nome;
            MemedId = memedId;
            CboCodigo = cboCodigo;
        }

        public string Nome { get; set; }
        public long MemedId { get; set; }
        public long CboCodigo { get; set; }
    }
}
