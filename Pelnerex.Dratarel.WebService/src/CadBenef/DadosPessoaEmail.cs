/*
 * One e-mail address of a person, with its type.
 */
namespace Pelnerex.Dratarel.WebService.CadBenef
{
    public class DadosPessoaEmail
    {
        public string tipoEmail { get; set; }
        public string email { get; set; }
    }
}
