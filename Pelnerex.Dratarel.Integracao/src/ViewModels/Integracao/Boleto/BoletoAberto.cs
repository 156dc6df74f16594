/*
 * Holds one open boleto as text fields for number, due date, amount and status, plus whether its
 * due date may change and the maximum number of days allowed, on top of EntidadeBase.
 */
using Fenbetec.Dominio.Entidades;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Boleto
{
    public class BoletoAberto : EntidadeBase
    {
        public string NumeroTitulo { get; set; }
        public string DataVencimento { get; set; }
        public string ValorTitulo { get; set; }
        public string Situacao { get; set; }
        public string CodigoNaOperadora { get; set; }
        public bool PodeAlterarVencimento { get; set; }
        public int MaximoDiasVencimento { get; set; }
    }
}
