/*
 * One denial reason on a service, given as code and description.
 */
namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.Holerite
{
    public class ct_glosaServico
    {
        public string codigoGlosa { get; set; }
        public string descricaoGlosa { get; set; }
    }
}
