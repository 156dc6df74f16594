/*
 * Concrete GuiaVm adding no members; instances hold only the inherited fields and the defaults set
 * by GuiaVm's constructor.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using System.ComponentModel.DataAnnotations;

namespace Pelnerex.LorlaTec.Integracao.ViewModels
{
    public class GuiaConsultaVm : GuiaVm
    {
        /// <summary>
        ///     Construtor
        /// </summary>
        public GuiaConsultaVm()
        {
        }
    }
}
