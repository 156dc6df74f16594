/*
 * Adds create, update, partial update and delete actions on top of the read controller, backed by
 * a ServicoCrud<T>. Each write action first loads the token from the request and passes its Login
 * to the service as the acting user. A successful action returns the resulting entity with 200. A
 * null or false result returns the service's Mensagens as 422, and any exception returns its
 * message as 500.
 */
using System;
using System.Net.Http;
using System.Web.Http;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Api.Filters;
using Fenbetec.Api.Auth;
using Newtonsoft.Json.Linq;

namespace Fenbetec.Api.Controllers
{
    public class BaseWebApiCrudController<T> : BaseWebApiController<T> where T : Dominio.Entidades.EntidadeBase, IAggregateRoot, new()
    {
        #region Dependecias
        /// <summary>
        /// Hides the base Servico property with the CRUD-typed service. Base-class actions still
        /// read the base property.
        /// </summary>
        protected new ServicoCrud<T> Servico { get; set; }
        #endregion

        #region Construtor
        public BaseWebApiCrudController(ServicoCrud<T> servico) : base(servico)
        {
            // Both properties must point at the same instance: base(servico) fills only the hidden
            // base property, so without this line the write actions would see null.
            Servico = servico;
        }
        #endregion

        #region Post

        [Autorizacao]
        public virtual HttpResponseMessage Post([FromBody]T entidade)
        {
            try
            {
                Token = ServicoAuth.RecuperarToken(Request);

                // Inclui reports success as a bool, so the entity object that was passed in is
                // what gets returned, including any changes the service made to it.
                return Servico.Inclui(entidade, Token.Login) ? Http200(entidade) : Http422(Servico.Mensagens);
            }
            catch (Exception e)
            {
                return Http500(e.Message);
            }

        }
        #endregion

        #region Put

        [Autorizacao]
        public virtual HttpResponseMessage Put([FromBody]T entidade)
        {

            try
            {
                Token = ServicoAuth.RecuperarToken(Request);

                var entidadeModificada = Servico.Merge(entidade, Token.Login);

                if (entidadeModificada != null)
                    return Http200(entidadeModificada);
                return Http422(Servico.Mensagens);
            }
            catch (Exception e)
            {
                return Http500(e.Message);
            }

        }
        #endregion


        #region Patch

        /// <summary>
        /// A raw JObject carries only the fields the client sent, leaving the service to apply a
        /// partial update. Its messages go back as an array.
        /// </summary>
        [Autorizacao]
        public virtual HttpResponseMessage Patch([FromBody]JObject entidade)
        {
            try
            {
                Token = ServicoAuth.RecuperarToken(Request);

                var resultado = Servico.Patch(entidade, Token.Login);

                return resultado != null ? Http200(resultado) : Http422(Servico.Mensagens.ToArray());
            }
            catch (Exception e)
            {
                return Http500(e.Message);
            }
        }

        #endregion


        #region Delete

        [Autorizacao]
        public virtual HttpResponseMessage Delete(long id)
        {
            try
            {
                Token = ServicoAuth.RecuperarToken(Request);

                // Exclui returns the removed entity, or null when deletion was refused.
                var entidade = Servico.Exclui(id, Token.Login);
                if (entidade != null)
                    return Http200(entidade);
                return Http422(Servico.Mensagens.ToArray());
            }
            catch (Exception e)
            {
                return Http500(e.Message);
            }
        }
        #endregion
    }
}
