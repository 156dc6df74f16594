/*
 * Builds the Web API configuration and attaches it to the OWIN pipeline. It maps attribute routes
 * and then conventional routes, and sets the JSON and XML formatters. It allows CORS, plugs in the
 * Ninject kernel, enables Swagger with the assembly's XML docs and adds an Excel formatter.
 * Startup calls it after all Kernel bindings, including the IValidaPermissao choice, are in place.
 * UseWebApi runs last so the pipeline only sees the finished configuration.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Web.Http;
using System.Web.Http.Routing;
using Pelnerex.LorlaTec.Api.Util;
using System.Reflection;
using Pelnerex.LorlaTec.Dominio.Servicos;
using ExtendedXmlSerialization.WebApi;
using Fenbetec.Api.Util;
using Fenbetec.Ioc;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Ninject.Web.WebApi;
using Owin;
using Swashbuckle.Application;
using WebApiContrib.Formatting.Xlsx;
using OfficeOpenXml.Style;
using System.Drawing;
using Microsoft.Owin.Cors;
using System.Net;

namespace Pelnerex.LorlaTec.Api.Start
{
    public class ApiConfig
    {
        public static void Configuration(IAppBuilder app)
        {
            var config = new HttpConfiguration();

            // Attribute routes are mapped before the conventional routes so they are matched
            // first.
            config.MapHttpAttributeRoutes();

            // The digits-only constraint lets "api/x/5" reach this route while "api/x/Foo" falls
            // through to the action route below.
            config.Routes.MapHttpRoute(name: "DefaultApiWithId", 
                                       routeTemplate: "api/{controller}/{id}",
                                       defaults: new { id = RouteParameter.Optional },
                                       constraints: new { id = @"\d+" });

            config.Routes.MapHttpRoute(name: "DefaultApiWithAction", 
                                       routeTemplate: "api/{controller}/{action}");

            // These four routes send a bare "api/{controller}" to Get, Post, Put or Patch
            // according to the HTTP method. For example, a POST to api/Contrato resolves to action
            // Post.
            config.Routes.MapHttpRoute(name: "DefaultApiGet", 
                                       routeTemplate: "api/{controller}", 
                                       defaults: new { action = "Get" }, 
                                       constraints: new { httpMethod = new HttpMethodConstraint(HttpMethod.Get) });

            config.Routes.MapHttpRoute(name: "DefaultApiPost", 
                                       routeTemplate: "api/{controller}", 
                                       defaults: new { action = "Post" }, 
                                       constraints: new { httpMethod = new HttpMethodConstraint(HttpMethod.Post) });

            config.Routes.MapHttpRoute(name: "DefaultApiPut",
                                       routeTemplate: "api/{controller}", 
                                       defaults: new { action = "Put" }, 
                                       constraints: new { httpMethod = new HttpMethodConstraint(HttpMethod.Put) });

            config.Routes.MapHttpRoute(name: "DefaultApiPatch",
                                       routeTemplate: "api/{controller}", 
                                       defaults: new { action = "Patch" }, 
                                       constraints: new { httpMethod = new HttpMethodConstraint(new HttpMethod("PATCH")) });            
                                             
            var json = config.Formatters.JsonFormatter;
            // The XML serializer is registered with the entity types found in this assembly.
            config.RegisterExtendedXmlSerializer((new XmlResponseConfig()).RegistrarEntidades(typeof(ApiConfig).Assembly));
            // JSON output uses camelCase property names, skips reference loops instead of
            // throwing, and converts dates to local time.
            json.SerializerSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();
            json.SerializerSettings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
            json.SerializerSettings.DateTimeZoneHandling = DateTimeZoneHandling.Local;

            //CORS
            app.UseCors(CorsOptions.AllowAll);


            #region Injecao de dependencias
            // Controllers are resolved from the shared Kernel, so the bindings made in Startup
            // before this call are what they receive.
            config.DependencyResolver = new NinjectDependencyResolver(Kernel.GetKernel());
            #endregion

            #region Swagger
            config.EnableSwagger(c =>
            {
                var codeBase = Assembly.GetExecutingAssembly().CodeBase;
                var uri = new Uri(codeBase);
                // The XML comments file is assumed to sit beside the DLL with the same name. For
                // example, ".../bin/Api.dll" becomes ".../bin/api.xml", which the case-insensitive
                // Windows file system still finds.
                var arquivo = uri.LocalPath.ToLower().Replace(".dll", ".xml");
                c.SingleApiVersion("v1", "Pelnerex.AnMed");

                //Correção temporária para conflito de urls que diferem apenas na capitalização. ex: Plano/AssociarArquivoOld e plano/ExisteTabelaCodigoIAS
                c.ResolveConflictingActions(apiDescriptions => apiDescriptions.First());

                c.IncludeXmlComments(arquivo);
            }).EnableSwaggerUi();
            #endregion
            

            #region Xlsx
            // Excel output has a header row, automatic column widths capped at 25, and formulas.
            // The main header is in Segoe UI 13, and column headers are 15pt white text on a solid
            // green fill.
            var xlsxFormatter = new XlsxMediaTypeFormatter(includeHeaderRow: true, autoColumnWidths: true, useFormulas: true, maxColWidth: 25, mainHeaderStyle: s => s.Font.SetFromFont(new Font("Segoe UI", 13, FontStyle.Regular)), headerStyle: s =>
            {
                s.Fill.PatternType = ExcelFillStyle.Solid;
                s.Fill.BackgroundColor.SetColor(Color.FromArgb(0, 114, 51));
                s.Font.Color.SetColor(Color.White);
                s.Font.Size = 15;
            });
            // The formatter is appended after JSON and XML, so content negotiation only picks it
            // when the client asks for the spreadsheet media type.
            config.Formatters.Add(xlsxFormatter);
            #endregion

            // This is a process-wide setting for outgoing connections. Because it runs before
            // Startup's RegistrarApp call, that call also uses TLS 1.2.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            app.UseWebApi(config);
        }
    }
}
