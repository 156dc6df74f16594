/*
 * One processing result: a status with a message code and a description.
 */
namespace Pelnerex.Dratarel.WebService.CadBenef
{
    public class StatusProcessamento
    {
        public string status { get; set; }
        public string codigoMensagem { get; set; }
        public string descricaoMensagem { get; set; }
    }
}
