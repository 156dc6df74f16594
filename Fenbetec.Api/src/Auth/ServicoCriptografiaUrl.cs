/*
 * Turns a URL's query string into a typed object, then into a JWT signed with ServicoAuth.Secret,
 * and decodes such tokens back. GetFromQueryString fills a new T by reflection, one public
 * property at a time. Parse converts each raw string to the property's type. Because both
 * directions use the same secret, a token from Criptografar decodes with Descriptografar<T> for
 * the same T.
 */
using Fenbetec.Auth.Dominio.Util;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Util;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Fenbetec.Api.Auth
{
    public class ServicoCriptografiaUrl
    {
        private readonly IHttpUtil _httpUtil;
        private readonly IJwt _iJwt;

        public ServicoCriptografiaUrl(IHttpUtil httpUtil, IJwt jwt)
        {
            _httpUtil = httpUtil;
            _iJwt = jwt;
        }

        public string Criptografar<T>(string url) where T : new()
        {
            T objeto = GetFromQueryString<T>(url);

            return _iJwt.Encode(objeto, ServicoAuth.Secret);
        }

        public T Descriptografar<T>(string token) where T : new()
        {
            return _iJwt.Decode<T>(token, ServicoAuth.Secret);
        }

        /// <summary>
        /// Each property is matched to the query parameter with its exact name. A parameter that is
        /// missing or empty, or a conversion that yields null, leaves the property at the value new
        /// T() gave it.
        /// </summary>
        public T GetFromQueryString<T>(string url) where T : new()
        {
            var objeto = new T();
            var parametros = _httpUtil.ParseQueryString(url);
            var propriedades = typeof(T).GetProperties();
            foreach (var propriedade in propriedades)
            {
                var valor = parametros[propriedade.Name];
                if (!string.IsNullOrEmpty(valor))
                {
                    var valorConvertido = Parse(propriedade.PropertyType, valor);
                    if (valorConvertido != null)
                    {
                        propriedade.SetValue(objeto, valorConvertido, null);
                    }
                }
            }
            return objeto;
        }

        /// <summary>
        /// The invariant culture makes "1.5" read as one and a half for a double, whatever the
        /// server culture. A string the type's converter cannot read raises an exception out of
        /// GetFromQueryString.
        /// </summary>
        public static object Parse(Type dataType, string valueToConvert)
        {
            return TypeDescriptor.GetConverter(dataType).ConvertFromString(null, CultureInfo.InvariantCulture, valueToConvert);
        }
    }
}
