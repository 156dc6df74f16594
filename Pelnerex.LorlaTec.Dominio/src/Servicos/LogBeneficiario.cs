/*
 * Holds one beneficiary log record as plain settable text fields, plus one nullable number, so an
 * unset second parameter stays null rather than zero.
 */
namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class LogBeneficiario
    {
        public string NomeMetodo { get; set; }
        public string BeneficiarioSaida { get; set; }
        public string BeneficiarioEntrada { get; set; }
        public string Parametro1 { get; set; }
        public long?  Parametro2 { get; set; }
        public string Convenio { get; set; }
        public string RespostaUtilizacaoBeneficiario { get; set; }
        public string AtualizaBeneficiarioViewModel { get; set; }
        public string NomeArquivo { get; set; }
    }
}
