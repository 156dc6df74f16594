using System;
using System.ComponentModel.DataAnnotations;

namespace Pelnerex.LorlaTec.Integracao.ViewModels
{
    /// <summary>
    ///     View Model de Guia de Serviço Executado
    /// </summary>
    public class ServicoExecutadoVm
    {
        /// <summary>
        ///     Número da guia no prestador
        /// </summary>
        public string NumeroGuiaPrestador { get; set; }

        /// <summary>
        ///     Código da tabela
        /// </summary>
        public int CodigoTabela { get; set; }

        /// <summary>
        ///     Código do procedimento
        /// </summary>
        public string CodigoProcedimento { get; set; }

        /// <summary>
        ///     Qtd Executada
        /// </summary>
        public decimal QuantidadeExecutada { get; set; }

        /// <summary>
        ///     Hora Inicial
        /// </summary>
        public DateTime HoraInicial { get; set; }

        /// <summary>
        ///     Hora Final
        /// </summary>
        public DateTime HoraFinal { get; set; }
    }
}
