using System;
using System.Linq.Expressions;
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Auth.Dominio.Validacoes;

namespace Fenbetec.Auth.Dominio.Extensoes
{
    /// <summary>
    /// Reads the error message of the uniqueness attributes. Each helper's type constraint limits
    /// it to the entity that carries that attribute on a collection.
    /// </summary>
    public static class ValidacoesTools
    {

        /// <summary>Retorna a mensagem de erro em RecursoUnico</summary>
        /// <typeparam name="T"> The T. </typeparam>
        /// <param name="entidade"> The entidade. </param>
        /// <param name="exp"> The exp. </param>
        /// <returns>A string? </returns>
        public static string? GetRecursoUnicoMessage<T>(this T entidade, Expression<Func<T, object>> exp)
            where T : AppDeploy
        {
            // Fully qualified because this class has the same name; an unqualified ValidacoesTools
            // here would resolve to this class itself.
            var retorno = Fenbetec.Dominio.Extensoes.ValidacoesTools.GetAttribute<T, RecursoUnicoAttribute>(entidade, exp);
            // A null attribute gives a null message instead of throwing, so callers must handle
            // null.
            return retorno?.ErrorMessage;
        }
        /// <summary>Retorna a mensagem de erro em PerfilUnico</summary>
        /// <typeparam name="T"> The T. </typeparam>
        /// <param name="entidade"> The entidade. </param>
        /// <param name="exp"> The exp. </param>
        /// <returns>A string? </returns>
        public static string? GetPerfilUnicoMessage<T>(this T entidade, Expression<Func<T, object>> exp)
            where T : Contrato
        {
            var retorno = Fenbetec.Dominio.Extensoes.ValidacoesTools.GetAttribute<T, PerfilUnicoAttribute>(entidade, exp);
            return retorno?.ErrorMessage;
        }

        /// <summary>Retorna a mensagem de erro em UsuarioPerfilUnico</summary>
        /// <typeparam name="T"> The T. </typeparam>
        /// <param name="entidade"> The entidade. </param>
        /// <param name="exp"> The exp. </param>
        /// <returns>A string? </returns>
        public static string? GetUsuarioPerfilUnicoMessage<T>(this T entidade, Expression<Func<T, object>> exp)
            where T : Usuario
        {
            var retorno = Fenbetec.Dominio.Extensoes.ValidacoesTools.GetAttribute<T, UsuarioPerfilUnicoAttribute>(entidade, exp);
            return retorno?.ErrorMessage;
        }
    }
}
