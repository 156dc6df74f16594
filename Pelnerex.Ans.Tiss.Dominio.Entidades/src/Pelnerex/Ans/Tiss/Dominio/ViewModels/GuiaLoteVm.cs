/*
 * Holds one accepted guide of a lot: the numbers checked before sending, plus the glosa lines
 * added when the receipt protocol is read.
 */
using System.Collections.Generic;

namespace Pelnerex.Ans.Tiss.Dominio.ViewModels
{
    public class GuiaLoteVm
    {
        public string NumeroGuiaOperadora { get; set; }
        public string NumeroGuiaPrestador { get; set; }
        public string NumeroCartaoBeneficiario { get; set; }
        public string NomeBeneficiario { get; set; }
        public IList<string> Glosas { get; set; }

        public GuiaLoteVm()
        {
            Glosas = new List<string>();
        }
    }
}
