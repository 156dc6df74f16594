/*
 * Autenticar returns a string; EnviarSmsLote takes a token, sends in batches of qtdLote (100 by
 * default) and receives a log collection.
 */
using System.Collections.Generic;
using Fenbetec.Dominio.ObjetosValor;

namespace Fenbetec.Dominio.Util
{
    public interface ISms
    {
        string Autenticar(string usuario, string senha, string urlWebService);
        IEnumerable<RetornoSms> EnviarSmsLote(List<ParamsSms> celularMsg, string token, string cnpj, string urlWebService, ICollection<string> log, int qtdLote = 100);        
    }
}
