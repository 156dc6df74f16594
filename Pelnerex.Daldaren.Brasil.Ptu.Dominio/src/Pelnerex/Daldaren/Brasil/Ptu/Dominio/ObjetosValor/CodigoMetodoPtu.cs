/*
 * Numbers each PTU method from 1 to 14 with no gaps, so a method can be stored or compared as an
 * integer; casting an undefined integer gives no error.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.ObjetosValor
{
    public enum CodigoMetodoPtu
    {
        PedidoAutorizacao = 1,

        PedidoComplementoAutorizacao = 2,

        PedidoInsistencia = 3,

        Cancelamento = 4,

        ConsultaDadosBeneficiario = 5,

        ConsultaDadosPrestador = 6,

        RequisicaoContagemBeneficiarios = 7,

        StatusTransacao = 8,

        ComunicacaoDecursoPrazo = 9,

        OrdemServico = 10,

        ConsultaA1100 = 11,

        AutorizacaoOrdemServico = 12,

        RespostaAuditoria = 13,

        ComunicacaoInternacaoAlta = 14
    }
}
