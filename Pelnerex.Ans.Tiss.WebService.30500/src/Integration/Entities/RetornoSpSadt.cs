namespace Pelnerex.Ans.Tiss.WebService.Integration.Entities
{
    using System;
    using System.IO;
    using System.Linq;

    // The reply record the outside program writes for a request: the first line of the reply file, its fields
    // in the order declared here, split by the separator (README: the file exchange of TISS 3.05.00).
    public class RetornoSpSadt
    {
        public RetornoSpSadt(string txt, string separator)
        {
            var campos = (new StringReader(txt ?? "").ReadLine() ?? "").Split(new[] { separator }, StringSplitOptions.None);
            Status = campos.ElementAtOrDefault(0);
            CodigoGlosa = campos.ElementAtOrDefault(1);
            DescricaoGlosa = campos.ElementAtOrDefault(2);
            NumeroGuiaOperadora = campos.ElementAtOrDefault(3);
            NumeroGuiaPrestador = campos.ElementAtOrDefault(4);
            QuantidadeAutorizada = campos.ElementAtOrDefault(5);
        }

        public string Status { get; }

        public string CodigoGlosa { get; }

        public string DescricaoGlosa { get; }

        public string NumeroGuiaOperadora { get; }

        public string NumeroGuiaPrestador { get; }

        public string QuantidadeAutorizada { get; }
    }
}
