/*
 * This action filter checks the decoded query string of a request against rules set on the
 * attribute and answers 400 Bad Request when a rule fails. In Unico mode, the condition built from
 * Campo, TipoComparacaoOData and Valor must appear in the query. In MultipleUniqueFieldValue mode,
 * Campo followed by a space may appear at most once. In both modes, any " OR " in the query is
 * rejected.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using Fenbetec.Auth.Dominio.ObjetosValor;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Ioc;

namespace Fenbetec.Api.Filters
{
    public class ParametroObrigatorio : ActionFilterAttribute
    {
        /// <summary>
        /// Campo and Valor are set as named arguments on the attribute, and together with the
        /// comparison type they form the condition required in Unico mode.
        /// </summary>
        public String Campo = string.Empty;
        public String Valor = string.Empty;
        public TipoComparacaoOData TipoComparacaoOData = TipoComparacaoOData.Igual;
        /// <summary>
        /// The default mode only limits how many times Campo appears, so Valor is not checked
        /// unless Unico is chosen.
        /// </summary>
        public TipoParametroOptions TipoParametroOptions = TipoParametroOptions.MultipleUniqueFieldValue;

        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            var actionParams = actionContext.ActionArguments.FirstOrDefault();
            // The query is URL-decoded so that encoded spaces and quotes match the literal
            // conditions below, and a null query is treated as empty.
            string query = HttpUtility.UrlDecode((actionContext.Request.RequestUri.Query ?? ""));

            switch (TipoParametroOptions)
            {
                case TipoParametroOptions.Unico:
                    var condicao = RetornaOperadorOData(Campo, TipoComparacaoOData, Valor);
                    // Regex.Escape makes the condition literal, commas are allowed to have
                    // whitespace after them, and the lookahead stops a longer value from matching.
                    // For example, "Id eq 5" matches "$filter=Id eq 5" but not "$filter=Id eq 50"
                    // or "Id eq 5.1".
                    if (!Regex.IsMatch(query, Regex.Escape(condicao).Replace(",", @",\s*") + @"(?![\w.])", RegexOptions.IgnoreCase))
                    {
                        RequisicaoInvalida(actionContext);
                    }
                    break;

                case TipoParametroOptions.MultipleUniqueFieldValue:
                    // The count is case-insensitive. For example, with Campo "Id", the query
                    // "$filter=Id eq 1 and id eq 2" gives 2 matches and is rejected.
                    if (Regex.Matches(query.ToUpper(), (Campo + " ").ToUpper()).Count > 1)
                    {
                        RequisicaoInvalida(actionContext);
                    }
                    break;
            }

            // This check runs in every mode and matches the uppercase text anywhere in the decoded
            // query.
            if (query.ToUpper().Contains(" OR "))
            {
                RequisicaoInvalida(actionContext);
            }

            base.OnActionExecuting(actionContext);
        }

        /// <summary>
        /// This method returns "campo operator valor", for example ("Idade", MaiorQue, "10") gives
        /// "Idade gt 10". Contem and ComecaCom instead return a complete function call, so campo is
        /// placed inside it. Igual and any unlisted comparison fall to "eq".
        /// </summary>
        private string RetornaOperadorOData(string campo, TipoComparacaoOData tipoComparacaoOData, string valor)
        {
            var parametro = "";
            switch (tipoComparacaoOData)
            {
                case TipoComparacaoOData.MaiorQue:
                    parametro = String.Format("gt {0}", valor);
                    break;

                case TipoComparacaoOData.MaiorQueOuIgual:
                    parametro = String.Format("ge {0}", valor);
                    break;

                case TipoComparacaoOData.MenorQue:
                    parametro = String.Format("lt {0}", valor);
                    break;

                case TipoComparacaoOData.MenorQueOuIgual:
                    parametro = String.Format("le {0}", valor);
                    break;

                case TipoComparacaoOData.Contem:
                    return String.Format("substringof('{0}',{1})", valor, campo);

                case TipoComparacaoOData.ComecaCom:
                    return String.Format("startswith({0},'{1}')", campo, valor);

                case TipoComparacaoOData.Substring:
                    parametro = String.Format("substringOf '{0}'", valor);
                    break;

                default:
                    parametro = String.Format("eq {0}", valor);
                    break;
            }

            return campo + " " + parametro;
        }

        private void RequisicaoInvalida(HttpActionContext filterContext)
        {
            filterContext.Response = filterContext.Request.CreateResponse(HttpStatusCode.BadRequest, "Requisição incorreta. Se o problema persistir entre em contato com seu Administrador de Redes");
        }
    }
}
