using Pelnerex.LorlaTec.Dominio.ObjetosValor;

namespace Pelnerex.LorlaTec.Integracao.ViewModels
{
    /// <summary>
    /// One authorized procedure on a form. QuantidadeAutorizada is held as a string, unlike the
    /// decimal QuantidadeExecutada on executed services.
    /// </summary>
    public class ServicoAutorizadoVm
    {
        /// <summary>
        ///     Construtor
        /// </summary>
        public ServicoAutorizadoVm()
        {
          // Each procedure gets its own StatusGlosa instance, separate from the form-level one, so
          // it is never null.
          StatusGlosa  = new StatusGlosa();
        }
        /// <summary>
        ///     Código da tabela do procedimento autorizado
        /// </summary>
        public int CodigoTabela { get; set; }

        /// <summary>
        ///     Código do procedimento
        /// </summary>
        public string CodigoProcedimento { get; set; }

        /// <summary>
        ///     Quantidade autorizada
        /// </summary>
        public string QuantidadeAutorizada { get; set; }

        /// <summary>
        ///     Status da glosa associado ao procedimento
        /// </summary>
        public StatusGlosa StatusGlosa { get; set; }
    }
}
