/*
 * Turns proxy response streams into objects and writes request bodies, choosing JSON, XML, plain
 * string or form-urlencoded from the given enum and handing JSON and XML work to the IJson and
 * IXml passed in. The reading methods consume the whole StreamReader, and RealizarEncoding writes
 * the encoded body to the StreamWriter.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using Fenbetec.Dominio.Util;
using Newtonsoft.Json;
using Fenbetec.Dominio.ObjetosValor;

namespace Fenbetec.Util.Proxy
{
    internal static class Serializadores
    {
        public static T DescobrirSerializar<T>(TipoRetornoProxy tipo, StreamReader sr, IJson iJson, IXml iXml, TipoSerializacao tipoSerializacao = TipoSerializacao.Default)
        {
            switch (tipo)
            {
                case TipoRetornoProxy.Json:
                    var json = sr.ReadToEnd();
                    return iJson.Deserializar<T>(json, tipoSerializacao);
                case TipoRetornoProxy.Xml:
                    var xml = sr.ReadToEnd();
                    return iXml.Deserializar<T>(xml);
                case TipoRetornoProxy.String:
                    // The string is boxed and then cast, so any T other than string or object
                    // throws InvalidCastException.
                    return (T)(object)sr.ReadToEnd();
                case TipoRetornoProxy.Undefined:
                // Undefined returns default(T) without reading the stream.
                default:return default(T);
            }
        }

        public static System.Collections.Generic.IEnumerable<T> DescobrirSerializarList<T>(TipoRetornoProxy tipo, StreamReader sr, IJson iJson, IXml iXml, TipoSerializacao tipoSerializacao = TipoSerializacao.Default)
        {
            switch (tipo)
            {
                case TipoRetornoProxy.Json:
                    var json = sr.ReadToEnd();
                    return iJson.Deserializar<System.Collections.Generic.IEnumerable<T>>(json, tipoSerializacao);
                case TipoRetornoProxy.Xml:
                    var xml = sr.ReadToEnd();
                    return iXml.Deserializar<System.Collections.Generic.IEnumerable<T>>(xml);
                case TipoRetornoProxy.Undefined:
                // There is no String case, so a String return type also falls through to null.
                default: return null;
            }
        }

        public static void RealizarEncoding(StreamWriter sw, TipoRequisicaoProxy tipo, object objetoSerializacao, TipoSerializacao tipoSerializacao, IJson iJson, IXml iXml)
        {
            string output;

            switch (tipo)
            {
                case TipoRequisicaoProxy.Json:
                    output = iJson.Serializar(objetoSerializacao, tipoSerializacao);
                    break;
                case TipoRequisicaoProxy.FormUrlEncoded:
                    // Only an exact Dictionary<string, string> takes the key-value path; any other
                    // object is encoded from its public properties.
                    if (objetoSerializacao is System.Collections.Generic.Dictionary<string, string> valores)
                    {
                        output = FormUrlEncoded(valores);
                    }
                    else
                    {
                        output = FormUrlEncoded(objetoSerializacao);
                    }
                    break;
                case TipoRequisicaoProxy.Xml:
                    output = iXml.Serializar(objetoSerializacao);
                    break;
                default: throw new ArgumentOutOfRangeException(nameof(tipo), tipo, null);
            }

            sw.Write(output);
            // Flush sends any text still buffered in the writer to the underlying stream.
            sw.Flush();
        }

        private static string FormUrlEncoded(object obj)
        {
            // Properties whose value is null are skipped, and names are not URL-encoded; values go
            // through ToString and UrlEncode, so Nome = "a b", Idade = 3 gives Nome=a+b&Idade=3,
            // in the order GetProperties returns.
            var query = obj.GetType().GetProperties().Where(p => p.GetValue(obj, null) != null)
                .Select(p => p.Name + "=" + HttpUtility.UrlEncode(p.GetValue(obj, null).ToString()));

            return string.Join("&", query.ToArray());
        }

        private static string FormUrlEncoded(System.Collections.Generic.Dictionary<string, string> lista)
        {
            // Entries with null or empty values are dropped, and both key and value are
            // URL-encoded.
            var query = lista.Where(x=>!string.IsNullOrEmpty(x.Value)).Select(dado => HttpUtility.UrlEncode(dado.Key) + "=" + HttpUtility.UrlEncode(dado.Value)).ToArray();
            return string.Join("&", query);
        }
    }
}
