/*
 * Application settings holder. Besides plain properties, it has three URL setters that cut each
 * assigned address down to scheme and authority while keeping the query and fragment. Helpers
 * build an images path, merge template tags with defaults, and normalize API route paths.
 */
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using System;
using System.Collections.Generic;

namespace Pelnerex.SharedKernel.Domain.Model.Settings
{
    public class AppSettings
    {
        private string _urlApi;
        private string _urlApiExternalTools;
        private string _urlApiFinance;

        public AppSettings()
        {
            // Default language until configuration or a caller assigns another value.
            Language = "PtBr";
        }

        public long Id { get; set; }
        public string Secret { get; set; }
        public Context Context { get; set; }
        public ProxyType ProxyType { get; set; }
        public string Language { get; set; }
        public string UrlApi
        {
            get => _urlApi;
            set
            {
                var uri = new Uri(value);
                _urlApi = uri.GetLeftPart(UriPartial.Authority) + "/" + uri.Query + uri.Fragment;
            }
        }

        public string UrlApiExternalTools
        {
            get => _urlApiExternalTools;
            set
            {
                var uri = new Uri(value);
                _urlApiExternalTools = uri.GetLeftPart(UriPartial.Authority) + "/" + uri.Query + uri.Fragment;
            }
        }

        public string UrlApiFinance
        {
            get => _urlApiFinance;
            set
            {
                var uri = new Uri(value);
                _urlApiFinance = uri.GetLeftPart(UriPartial.Authority) + "/" + uri.Query + uri.Fragment;
            }
        }

        public ConnectionSettings ConnectionSettings { get; set; }
        public string WebRootPath { get; set; }
        public List<string> EntidadesSemAuditoria { get; set; }
        public string DomainAssembly { get; set; }
        public string Version { get; set; }
        public string Mapping { get; set; }
        public Dictionary<string,string> TagsTemplateDefault { get; set; }

      

        public string GetWebRootPathImages()
        {
            // This is plain concatenation, so WebRootPath must already end in a separator for
            // Images to become a subfolder.
            return WebRootPath + "Images\\";
        }

        public Dictionary<string,string> NewTagsWhithDefault(Dictionary<string,string> newDictionary) 
        {
            // A fresh dictionary with the default comparer receives the caller's tags first, so on
            // a shared key the caller's value wins: {a:1} with defaults {a:9,b:2} gives {a:1,b:2}.
            var tags = new Dictionary<string, string>();
            tags.AddRange(newDictionary);
            if (TagsTemplateDefault == null) return tags; //Retorna as tags recebidas já que esta nulo
            
            foreach (var (key, value) in TagsTemplateDefault)
            {
                if (!tags.ContainsKey(key)) //Se não contém a tag define o valor da mesma.
                {
                    tags.Add(key, value);
                }
            }
            return tags;
        }

        public static string GetPathApi(string path)
        {
            // Checks run in this order and are case-sensitive. "api/x" is kept, while "/api/x",
            // "/x" and "x" all become "api/x" and "Api/x" becomes "api/Api/x". A null path throws.
            if (path.StartsWith("api/"))
            {
                return path;
            }

            if (path.StartsWith("/api/"))
            {
                return path.TrimStart('/');
            }

            if (path.StartsWith("/"))
            {
                return "api" + path;
            }

            return "api/" + path;
        }
    }
}
