/*
 * A guide integration result: status text plus two numeric codes. The class's one constructor sets
 * all three, in the order status text, solicitation status, code, and there is no parameterless
 * constructor.
 */
namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class StatusIntegracaoGuiasViewModel
    {
        public StatusIntegracaoGuiasViewModel(string statusIntegracao, long statusSolicitacao, long statusCode)
        {
            StatusIntegracao = statusIntegracao;
            StatusSolicitacao = statusSolicitacao;
            StatusCode = statusCode;
        }

        public string StatusIntegracao { get; set; }
        public long StatusSolicitacao { get; set; }
        public long StatusCode { get; set; }
    }
}
