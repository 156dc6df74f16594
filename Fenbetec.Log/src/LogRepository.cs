/*
 * Writes entities of type T as JSON documents to an Elasticsearch index and searches that index,
 * returning the parsed response. Each call builds its own low-level client from the given host URI
 * with a two-minute request timeout, so calls share no connection or state. Entities are
 * serialized with reference loops ignored. Consultar reformats the caller's query text before
 * posting it and maps the raw response body onto LogResult<T>.
 */
using Elasticsearch.Net;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Log;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Fenbetec.Log
{
    /// <summary>
    /// Holds no fields, so one instance can serve any host and index.
    /// </summary>
    public class LogRepository<T> : ILogRepository<T>
    where T : IEntidade
    {
        /// <summary>
        /// Blocks until Elasticsearch answers or the two-minute timeout passes.
        /// </summary>
        public void Indexar(string host, string indexName, T entidade)
        {
            try
            {
                // new Uri throws on a malformed or relative host before any request is made.
                var settings = new ConnectionConfiguration(new Uri(host))
                    .RequestTimeout(TimeSpan.FromMinutes(2));
                var lowlevelclient = new ElasticLowLevelClient(settings);
                // A property that points back to an object already being serialized is left out
                // instead of making serialization throw.
                var jsonSerializerSettings = new JsonSerializerSettings
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                };

                var body = PostData.String(
                    JsonConvert.SerializeObject(entidade, jsonSerializerSettings));
                // Posted to /{index}/_doc, so each log gets its own id. The response is not
                // checked.
                lowlevelclient.Index<StringResponse>(indexName, body);
            }
            catch (StackOverflowException ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Same steps as Indexar, but the method hands control back to its caller at the await,
        /// before the document is stored.
        /// </summary>
        public async void IndexarAsync(string host, string indexName, T entidade)
        {
            var settings = new ConnectionConfiguration(new Uri(host))
                .RequestTimeout(TimeSpan.FromMinutes(2));
            var lowlevelclient = new ElasticLowLevelClient(settings);
            var jsonSerializerSettings = new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore
            };

            var body = PostData.String(
                JsonConvert.SerializeObject(entidade, jsonSerializerSettings));
            await lowlevelclient.IndexAsync<StringResponse>(indexName, body);
        }

        public LogResult<T> Consultar(string host, string indexName, string queryString)
        {
            try
            {
                var settings = new ConnectionConfiguration(new Uri(host))
                    .RequestTimeout(TimeSpan.FromMinutes(2));
                var lowlevelclient = new ElasticLowLevelClient(settings);
                var jsonSerializerSettings = new JsonSerializerSettings
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                };

                // Names and values may be quoted with single or double quotes; only those quotes
                // become double quotes. A query such as {'query':{'match_all':{}}} is sent as
                // {"query":{"match_all":{}}}, and an apostrophe inside a value ('O\'Brien' or
                // "O'Brien") is kept. Dates are sent as written.
                var body = PostData.String(JsonConvert.DeserializeObject<JToken>(queryString, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }).ToString(Formatting.None));
                // Search posts the body to /{index}/_search, and the raw JSON reply is
                // deserialized with the same loop-ignoring settings.
                return JsonConvert.DeserializeObject<LogResult<T>>(
                    lowlevelclient.Search<StringResponse>(indexName, body).Body,
                    jsonSerializerSettings);
            }
            catch (StackOverflowException ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }
    }
}
