/*
 * Extends GuiaVm with a list of authorized services, created empty in the constructor.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Pelnerex.LorlaTec.Integracao.ViewModels
{
    public class GuiaInternacaoVm : GuiaVm
    {
        /// <summary>
        ///     Construtor
        /// </summary>
        public GuiaInternacaoVm()
        {
            // Starts empty so callers can add services straight away; the public setter can still
            // replace or null it.
            ServicosAutorizadosVm = new List<ServicoAutorizadoVm>();
        }

        /// <summary>
        ///     Lista de serviços autorizados
        /// </summary>
        public IList<ServicoAutorizadoVm> ServicosAutorizadosVm { get; set; }
    }
}
