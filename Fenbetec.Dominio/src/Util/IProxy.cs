/*
 * HTTP client contract with one generic method per verb, each taking a URL, a request format, a
 * response format and optional headers, and returning a typed result plus a list of Retorno errors
 * through an out parameter. Get and GetList take optional string parameters; Post, Put and Patch
 * take a body object and a serialization style; Delete takes neither.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.ViewModels;

namespace Fenbetec.Dominio.Util
{
    public interface IProxy
    {
        /// <summary>
        /// Because erros is an out parameter, every implementation must assign it before returning,
        /// and callers receive it alongside the result.
        /// </summary>
        T Get<T>(string url,
                 TipoRequisicaoProxy tipoRequisicao,
                 TipoRetornoProxy tipoRetorno,
                 out IList<Retorno> erros,
                 NameValueCollection headers = null,
                 Dictionary<string, string> parametros = null);

        /// <summary>
        /// Same inputs as Get, with the result typed as a sequence of T.
        /// </summary>
        IEnumerable<T> GetList<T>(string url,
                                  TipoRequisicaoProxy tipoRequisicao,
                                  TipoRetornoProxy tipoRetorno,
                                  out IList<Retorno> erros,
                                  NameValueCollection headers = null,
                                  Dictionary<string, string> parametros = null);

        /// <summary>
        /// tipoSerializacao defaults to PascalCase here, while IJson defaults to CamelCase, so the
        /// two defaults differ.
        /// </summary>
        T Post<T>(string url,
                  TipoRequisicaoProxy tipoRequisicao,
                  TipoRetornoProxy tipoRetorno,
                  object objetoSerializacao,
                  out IList<Retorno> erros,
                  NameValueCollection headers = null,
                  TipoSerializacao tipoSerializacao = TipoSerializacao.PascalCase);

        T Put<T>(string url,
                 TipoRequisicaoProxy tipoRequisicao,
                 TipoRetornoProxy tipoRetorno,
                 object objetoSerializacao,
                 out IList<Retorno> erros,
                 NameValueCollection headers = null,
                 TipoSerializacao tipoSerializacao = TipoSerializacao.PascalCase);

        T Patch<T>(string url,
                   TipoRequisicaoProxy tipoRequisicao,
                   TipoRetornoProxy tipoRetorno,
                   object objetoSerializacao,
                   out IList<Retorno> erros,
                   NameValueCollection headers = null,
                   TipoSerializacao tipoSerializacao = TipoSerializacao.PascalCase);

        /// <summary>
        /// No body object or serialization style, and no parametros dictionary either.
        /// </summary>
        T Delete<T>(string url,
                    TipoRequisicaoProxy tipoRequisicao,
                    TipoRetornoProxy tipoRetorno,
                    out IList<Retorno> erros,
                    NameValueCollection headers = null);
    }
}
