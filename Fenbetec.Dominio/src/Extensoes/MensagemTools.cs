using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.ViewModels;

namespace Fenbetec.Dominio.Extensoes
{
    /// <summary>
    /// Adds messages to a service's Retorno list and reads it back.
    /// </summary>
    public static class MensagemTools
    {
        /// <summary>
        /// A general error carrying the exception's message.
        /// </summary>
        public static void Add(this IList<Retorno> source, Exception e, HttpStatusCode httpStatusCode = HttpStatusCode.InternalServerError, object parametros = null)
        {
            source.Add(new Retorno { Mensagem = e.Message, Tipo = RetornoTipo.ErroException, HttpStatusCode = httpStatusCode, Parametros = parametros });
        }

        /// <summary>
        /// An error on one field: entidade is the camelCase field name the client shows it under.
        /// </summary>
        public static void Add(this IList<Retorno> source, string entidade, string mensagem, object parametros = null)
        {
            source.Add(new Retorno { Atributo = entidade, Mensagem = mensagem, Tipo = RetornoTipo.ErroPropriedade, HttpStatusCode = (HttpStatusCode)422, Parametros = parametros });
        }

        /// <summary>
        /// A success message.
        /// </summary>
        public static void Add(this IList<Retorno> source, string mensagem)
        {
            source.Add(new Retorno { Mensagem = mensagem, Tipo = RetornoTipo.Sucesso, HttpStatusCode = HttpStatusCode.OK });
        }

        public static bool HasErro(this IList<Retorno> source)
        {
            return source != null && source.Any(x => x.Tipo != RetornoTipo.Sucesso);
        }

        public static bool HasErro(this IList<Retorno> source, IList<Retorno> outra)
        {
            return source.HasErro() || outra.HasErro();
        }

        /// <summary>
        /// The messages, one a line.
        /// </summary>
        public static string ToStringList(this IEnumerable<Retorno> source)
        {
            return StringListTools.ToStringList(source.Select(x => x.Mensagem));
        }

        /// <summary>
        /// The messages, one a line, each after the field it refers to ("campo: mensagem").
        /// </summary>
        public static string Formatar(this IEnumerable<Retorno> source)
        {
            return StringListTools.ToStringList(source.Select(x => string.IsNullOrEmpty(x.Atributo) ? x.Mensagem : x.Atributo + ": " + x.Mensagem));
        }
    }
}
