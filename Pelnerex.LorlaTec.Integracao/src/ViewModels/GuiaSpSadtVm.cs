using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Pelnerex.LorlaTec.Integracao.ViewModels
{
    /// <summary>
    ///     View Model de Guia SP/SADT
    /// </summary>
    public class GuiaSpSadtVm : GuiaVm
    {
        /// <summary>
        ///     Construtor
        /// </summary>
        public GuiaSpSadtVm()
        {
            // Both lists start empty rather than null, so authorized and executed services can be
            // appended or iterated straight away.
            ServicosAutorizadosVm = new List<ServicoAutorizadoVm>();
            // Executed services are kept apart from authorized ones; their counts need not match.
            ServicosExecutadosVm = new List<ServicoExecutadoVm>();
        }

        /// <summary>
        ///     Serviços autorizados
        /// </summary>
        public IList<ServicoAutorizadoVm> ServicosAutorizadosVm { get; set; }

        /// <summary>
        ///     Serviços executados
        /// </summary>
        public IList<ServicoExecutadoVm> ServicosExecutadosVm { get; set; }
    }
}
