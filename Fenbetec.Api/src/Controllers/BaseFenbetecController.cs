/*
 * Base controller that gives every API controller the same way to build HTTP responses. Each
 * helper wraps Request.CreateResponse with a fixed status code and an optional body, so derived
 * actions only pick the status. Options answers the OPTIONS verb with an empty 200.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Newtonsoft.Json;
using Fenbetec.Api.Resolver;
using Newtonsoft.Json.Serialization;

namespace Fenbetec.Api.Controllers
{
    public class BaseFenbetecController : ApiController
    {
        public virtual HttpResponseMessage Options()
        {
            return Http200();
        }


        protected HttpResponseMessage Http200(object obj = null)
        {
            return Request.CreateResponse(HttpStatusCode.OK, obj);
        }
        
        /// <summary>
        /// A separate HttpConfiguration is used so that only this response is serialized with
        /// IgnoreNaoSerializarODataContractResolver. Ignoring reference loops makes cyclic
        /// navigation properties get cut off instead of failing serialization. Other responses keep
        /// the default formatter.
        /// </summary>
        protected HttpResponseMessage Http200OData(object obj = null)
        {
            return Request.CreateResponse(HttpStatusCode.OK, obj, new HttpConfiguration
            {
                Formatters =
                {
                    JsonFormatter =
                    {
                        SerializerSettings = new JsonSerializerSettings()
                        {
                            ContractResolver = new IgnoreNaoSerializarODataContractResolver(),
                            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                        }
                    }
                }
            });
        }

        protected HttpResponseMessage Http204()
        {
            return Request.CreateResponse(HttpStatusCode.NoContent);
        }

        /// <summary>
        /// 400 is used for validation messages gathered by a service, while 422 and 500 carry
        /// exception details or business messages chosen by the caller.
        /// </summary>
        protected HttpResponseMessage Http400(object obj)
        {
            return Request.CreateResponse(HttpStatusCode.BadRequest, obj);
        }

        protected HttpResponseMessage Http403(object obj = null)
        {
            return Request.CreateResponse(HttpStatusCode.Forbidden, obj);
        }

        protected HttpResponseMessage Http422(object obj)
        {
            return Request.CreateResponse((HttpStatusCode)422, obj); // não suportado no .NFX 4.6.1
        }

        protected HttpResponseMessage Http500(object obj)
        {
            return Request.CreateResponse(HttpStatusCode.InternalServerError, obj);
        }

        protected HttpResponseMessage Http412(object obj)
        {
            return Request.CreateResponse(HttpStatusCode.PreconditionFailed, obj);
        }
    }
}
