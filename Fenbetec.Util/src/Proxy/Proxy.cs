/*
 * Sends HTTP requests with HttpWebRequest and turns the answer into a typed object. Every public
 * verb funnels into Requisitar and passes it a reader delegate, which picks the JSON or XML path
 * in Serializadores according to tipoRetorno. Post, Put and Patch go through Enviar, which also
 * forwards tipoSerializacao. Requisitar builds the URI with any query parameters and copies the
 * headers. It writes a body only when there is one, reads the whole answer as text and hands that
 * text to the delegate. A WebException from the exchange comes back in the out list rather than as
 * an exception.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Util;
using Fenbetec.Dominio.ViewModels;
using Fenbetec.Util.Extensoes;

namespace Fenbetec.Util.Proxy
{
    /// <summary>
    /// Calls another service over HTTP. A non-2xx answer or a failed connection gives one error in
    /// erros and the default result; an empty body gives the default result with no error.
    /// </summary>
    public class Proxy : IProxy
    {
        /// <summary>
        /// Both serializers are passed to Serializadores, for writing bodies and for reading
        /// answers.
        /// </summary>
        private readonly IJson _json;
        private readonly IXml _xml;

        public Proxy(IJson json, IXml xml)
        {
            _json = json;
            _xml = xml;
        }

        public T Get<T>(string url, TipoRequisicaoProxy tipoRequisicao, TipoRetornoProxy tipoRetorno, out IList<Retorno> erros,
                        NameValueCollection headers = null, Dictionary<string, string> parametros = null)
        {
            // Only Get and GetList add parametros to the query string; the answer is always read
            // with PascalCase names.
            return Requisitar(url, "GET", tipoRequisicao, tipoRetorno, null, TipoSerializacao.PascalCase, headers, parametros, out erros,
                              sr => Serializadores.DescobrirSerializar<T>(tipoRetorno, sr, _json, _xml));
        }

        public IEnumerable<T> GetList<T>(string url, TipoRequisicaoProxy tipoRequisicao, TipoRetornoProxy tipoRetorno, out IList<Retorno> erros,
                                         NameValueCollection headers = null, Dictionary<string, string> parametros = null)
        {
            // On an error or an empty body this returns null, not an empty sequence.
            return Requisitar(url, "GET", tipoRequisicao, tipoRetorno, null, TipoSerializacao.PascalCase, headers, parametros, out erros,
                              sr => Serializadores.DescobrirSerializarList<T>(tipoRetorno, sr, _json, _xml));
        }

        public T Post<T>(string url, TipoRequisicaoProxy tipoRequisicao, TipoRetornoProxy tipoRetorno, object objetoSerializacao, out IList<Retorno> erros,
                         NameValueCollection headers = null, TipoSerializacao tipoSerializacao = TipoSerializacao.PascalCase)
        {
            return Enviar<T>(url, "POST", tipoRequisicao, tipoRetorno, objetoSerializacao, out erros, headers, tipoSerializacao);
        }

        public T Put<T>(string url, TipoRequisicaoProxy tipoRequisicao, TipoRetornoProxy tipoRetorno, object objetoSerializacao, out IList<Retorno> erros,
                        NameValueCollection headers = null, TipoSerializacao tipoSerializacao = TipoSerializacao.PascalCase)
        {
            return Enviar<T>(url, "PUT", tipoRequisicao, tipoRetorno, objetoSerializacao, out erros, headers, tipoSerializacao);
        }

        public T Patch<T>(string url, TipoRequisicaoProxy tipoRequisicao, TipoRetornoProxy tipoRetorno, object objetoSerializacao, out IList<Retorno> erros,
                          NameValueCollection headers = null, TipoSerializacao tipoSerializacao = TipoSerializacao.PascalCase)
        {
            return Enviar<T>(url, "PATCH", tipoRequisicao, tipoRetorno, objetoSerializacao, out erros, headers, tipoSerializacao);
        }

        public T Delete<T>(string url, TipoRequisicaoProxy tipoRequisicao, TipoRetornoProxy tipoRetorno, out IList<Retorno> erros, NameValueCollection headers = null)
        {
            // Delete sends no body and no query parameters.
            return Requisitar(url, "DELETE", tipoRequisicao, tipoRetorno, null, TipoSerializacao.PascalCase, headers, null, out erros,
                              sr => Serializadores.DescobrirSerializar<T>(tipoRetorno, sr, _json, _xml));
        }

        private T Enviar<T>(string url, string metodo, TipoRequisicaoProxy tipoRequisicao, TipoRetornoProxy tipoRetorno, object objetoSerializacao,
                            out IList<Retorno> erros, NameValueCollection headers, TipoSerializacao tipoSerializacao)
        {
            // The naming rule that writes the body is also the one that reads the answer.
            return Requisitar(url, metodo, tipoRequisicao, tipoRetorno, objetoSerializacao, tipoSerializacao, headers, null, out erros,
                              sr => Serializadores.DescobrirSerializar<T>(tipoRetorno, sr, _json, _xml, tipoSerializacao));
        }

        private T Requisitar<T>(string url, string metodo, TipoRequisicaoProxy tipoRequisicao, TipoRetornoProxy tipoRetorno, object corpo,
                                TipoSerializacao tipoSerializacao, NameValueCollection headers, Dictionary<string, string> parametros,
                                out IList<Retorno> erros, Func<StreamReader, T> lerResposta)
        {
            // A new list is created on each call, so a success leaves it empty.
            erros = new List<Retorno>();

            // This runs outside the try, so a malformed or relative url throws UriFormatException
            // to the caller instead of filling erros.
            var uri = new Uri(url);
            if (parametros != null)
            {
                foreach (var parametro in parametros)
                {
                    // Parameters are appended one at a time, in the dictionary's enumeration
                    // order.
                    uri = uri.AdicionarParametro(parametro.Key, parametro.Value);
                }
            }

            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = metodo;
            // Read from the current parameters on every call; HttpWebRequest takes this value in
            // milliseconds.
            request.Timeout = ServicoParametro.ParametrosAtuais.TimeoutProxy;
            if (headers != null)
            {
                foreach (string nome in headers)
                {
                    // Assigning through the indexer replaces any earlier value. Restricted headers
                    // such as Content-Type throw ArgumentException here, outside the try.
                    request.Headers[nome] = headers[nome];
                }
            }

            try
            {
                if (corpo != null)
                {
                    // ContentType has to be set before GetRequestStream, because headers are
                    // locked once the request stream is open.
                    request.ContentType = TipoConteudo(tipoRequisicao);
                    // Disposing the writer closes the request stream, and it has to be closed
                    // before GetResponse is called.
                    using (var sw = new StreamWriter(request.GetRequestStream()))
                    {
                        Serializadores.RealizarEncoding(sw, tipoRequisicao, corpo, tipoSerializacao, _json, _xml);
                    }
                }

                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    // The answer is read into a string first so that a blank or whitespace-only
                    // body can give default(T) without calling the deserializer.
                    var texto = LerTexto(response);
                    if (string.IsNullOrWhiteSpace(texto))
                    {
                        return default(T);
                    }

                    // The delegate gets a fresh UTF-8 reader over the text it has already read.
                    using (var sr = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(texto))))
                    {
                        return lerResposta(sr);
                    }
                }
            }
            catch (WebException e)
            {
                // Response is null when no answer arrived, such as on a timeout or a failed
                // connection. That case is recorded as 503 with the exception message; otherwise
                // the real status and the body text are recorded.
                var response = e.Response as HttpWebResponse;
                erros.Add(new Retorno
                {
                    Tipo = RetornoTipo.ErroException,
                    HttpStatusCode = response?.StatusCode ?? HttpStatusCode.ServiceUnavailable,
                    Mensagem = response != null ? LerTexto(response) : e.Message
                });
                // The error response is disposed only after its body has been read into Mensagem.
                response?.Dispose();
                return default(T);
            }
        }

        private static string LerTexto(HttpWebResponse response)
        {
            using (var sr = new StreamReader(response.GetResponseStream()))
            {
                return sr.ReadToEnd();
            }
        }

        private static string TipoConteudo(TipoRequisicaoProxy tipo)
        {
            // For example Json gives "application/json"; any value not listed gives "text/plain".
            switch (tipo)
            {
                case TipoRequisicaoProxy.Json: return "application/json";
                case TipoRequisicaoProxy.Xml: return "application/xml";
                case TipoRequisicaoProxy.Html: return "text/html";
                case TipoRequisicaoProxy.FormUrlEncoded: return "application/x-www-form-urlencoded";
                default: return "text/plain";
            }
        }
    }
}
