/*
 * One phone, the item of telefones: type, area code, number and extension.
 */
namespace Pelnerex.Dratarel.WebService.CadBenef
{
    public class DadosPessoaTelefone
    {
        public string tipoTelefone { get; set; }
        public string ddd { get; set; }
        public string numero { get; set; }
        public string ramal { get; set; }
    }
}
