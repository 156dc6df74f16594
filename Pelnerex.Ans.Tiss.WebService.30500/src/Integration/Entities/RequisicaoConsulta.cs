namespace Pelnerex.Ans.Tiss.WebService.Integration.Entities
{
    using Pelnerex.Ans.Tiss.Domain.Model.Entities.V30500;

    // The request record of a consultation guide sent in a lote: one CSV line (CsvHelper.ToCsv), the fields of
    // RequisicaoSpSadt (README: the file exchange of TISS 3.05.00).
    public class RequisicaoConsulta : RequisicaoSpSadt
    {
        public RequisicaoConsulta(ctm_consultaGuia guia)
        {
            TipoRegistro = "CONSULTA";
            CodigoPrestador = guia.contratadoExecutante?.Item;
            NumeroGuiaPrestador = guia.cabecalhoConsulta?.numeroGuiaPrestador;
            NumeroGuiaOperadora = guia.numeroGuiaOperadora;
            NumeroCarteira = guia.dadosBeneficiario?.numeroCarteira;
            CodigoTabela = guia.dadosAtendimento?.procedimento?.codigoTabela;
            CodigoProcedimento = guia.dadosAtendimento?.procedimento?.codigoProcedimento;
            Quantidade = "1";
        }
    }
}
