/*
 * Boots the API in a fixed order. It starts the IoC kernel and maps SignalR on its own
 * CORS-enabled branch. It binds the external services and picks a permission validator from the
 * PermissionamentoLocal parameter. It then builds the Web API pipeline and starts the scheduler.
 * Next it registers the app and its controller resources with the auth service, and any error
 * there throws and stops startup. On success it may refresh local permissions, finishes the
 * parameters, keeps the returned secret in ServicoAuth.Secret and stores two disk paths as
 * parameters.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Http.Dispatcher;
using Pelnerex.LorlaTec.Api.Start;
using Pelnerex.LorlaTec.Api.Util;
using Pelnerex.LorlaTec.Dominio.Integracao;
using Pelnerex.LorlaTec.Dominio.Pdf;
using Pelnerex.LorlaTec.Integracao;
using Pelnerex.LorlaTec.Pdf.Lgpl;
using Pelnerex.Cognitive.Face.Dominio.Servicos;
using Pelnerex.Totp.Domninio;
using FluentScheduler;
using Fenbetec.Api;
using Fenbetec.Api.Auth;
using Fenbetec.Api.Util;
using Fenbetec.Api.ViewModels;
using Fenbetec.Auth.Dominio.Servicos;
using Fenbetec.Dominio.Cognitive;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Totp;
using Fenbetec.Dominio.Util;
using Fenbetec.Dominio.ViewModels;
using Fenbetec.Ioc;
using Microsoft.AspNet.SignalR;
using Microsoft.Owin.Cors;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Ninject.Web.WebApi;
using Owin;
using WebApiContrib.Formatting.Xlsx;
using Pelnerex.Daldaren.Nordato.Mobile.Domain.Services;
using Pelnerex.Daldaren.Domain.Services;
using Pelnerex.Lorlatec.Aws;

namespace Pelnerex.LorlaTec.Api
{
    public class Startup
    {
        public void Configuration(IAppBuilder app)
        {
            // The kernel has to be started before any of the Bind or Get calls below.
            Kernel.Start();
            Fenbetec.Api.ApiConfig.Start();

            Pelnerex.LorlaTec.Api.Start.Bind.Start();

            //Signal R
            app.Map("/signalr", map =>
            {
                // Requests matched by this Map never reach the middleware added later in
                // ApiConfig, so CORS has to be enabled again inside this branch.
                map.UseCors(CorsOptions.AllowAll);
                var hubConfiguration = new HubConfiguration();

                map.RunSignalR(hubConfiguration);
            });

            //Bind de interfaces externas
            Kernel.Bind<IServicoIntegracao, ServicoIntegracao>();
            Kernel.Bind<IServicoIntegracaoTiss, ServicoIntegracaoTiss>();

            Kernel.Bind<IServicoPdf, ServicoPdfLgpl>();

            Kernel.Bind<IServicoCognitiveFace, ServicoCognitiveFace>();

            Kernel.Bind<IServicoTotp, ServicoTotp>();

            Kernel.Bind<IFileStorage, ServiceS3_SAEast1>();

            Kernel.Bind<Pelnerex.Daldaren.Domain.Services.IServiceCartaoVirtual, Pelnerex.Daldaren.Nordato.Mobile.Domain.Services.ServiceCartaoVirtualNordato>();

            //Decide qual biding de permissionamento será utilizado
            //Se PermissionamentoLocal estiver true, é utilizado o biding de permissionamento local
            //Caso contrário o biding de permissionamento utilizado considera a base do IAS para a checagem de permissões
            var paramServ = Kernel.Get<ServicoParametro>();
            // The choice must be bound before ApiConfig installs the dependency resolver and
            // before any request resolves IValidaPermissao.
            if(ServicoParametro.ParametrosAtuais.PermissionamentoLocal)
            {
                Kernel.Bind<IValidaPermissao, ServicoPermissionamentoLocal>();
            }
            else
            {
                Kernel.Bind<IValidaPermissao, ServicoValidaPermissao>();
            } 


            //swagger
            Pelnerex.LorlaTec.Api.Start.ApiConfig.Configuration(app);

            // registrar app
            var recursos = InitPermissoes.ListaRecursos(GetType().Assembly, $"{GetType().Namespace}.Controllers");
            // The resources are listed from this assembly under the namespace
            // "Pelnerex.LorlaTec.Api.Controllers", built from the Startup namespace plus
            // ".Controllers".
            var retornoRegistro = new RegistrarAppViewModel
            {
                AppToken = ServicoParametro.ParametrosAtuais.AppToken,
                Recursos = recursos,
                RegistrarRecursos = ServicoParametro.ParametrosAtuais.DeveDescobrirPermissoes,
                RenovarSecret = ServicoParametro.ParametrosAtuais.DeveAtualizarSecret,
                UrlBase = ServicoParametro.ParametrosAtuais.GetUrlBase(),
            };
            
            //Inicializando agendamento
            Pelnerex.LorlaTec.Api.Start.Agendamento.Agendar();

            // PUT to the auth service's RegistrarApp. Errors are collected in retornos, and the
            // JObject reply carries the secret read below.
            var token = Kernel.Get<IProxy>().Put<JObject>($"{ServicoParametro.ParametrosAtuais.UrlAuth}/Api/AuthOld/RegistrarApp/",
                                                          TipoRequisicaoProxy.DoIAS,
                                                          TipoRetornoProxy.Objeto,
                                                          retornoRegistro,
                                                          out var retornos);

            // Any returned message aborts startup, so the API never serves requests without a
            // registered app and secret. Local permissions are only refreshed after a successful
            // registration.
            if (retornos.Any())
            {
                throw new Exception($"Não foi possivel registrar a aplicação no IAS. Por favor, verifique se o serviço está em funcionamento e que você configurou os aplicativos necessários.");
            }
            else
            {
                if (ServicoParametro.ParametrosAtuais.PermissionamentoLocal)
                {
                    Kernel.Get<ServicoRefresh>().RefreshPermissoesLocais();
                }
            }

            // Runs only after registration and the optional refresh have succeeded.
            paramServ.FinalizarParametrosInicializacao();

            // The static field is shared by all requests. If the reply has no "secret" key, the
            // cast yields null.
            ServicoAuth.Secret = (string)token["secret"];

            // Absolute disk paths for ~/Imagens and ~/Logs are stored as key-value parameters
            // under ApiMapPath and ApiMapPathLog so other code can look them up by key.
            ServicoParametro.ParametrosAtuais.ChaveValores.Add(new ParametroChaveValor(){
                Chave = "ApiMapPath",
                Valor = HttpContext.Current.Server.MapPath("~/Imagens")
            });

            ServicoParametro.ParametrosAtuais.ChaveValores.Add(new ParametroChaveValor(){
                Chave = "ApiMapPathLog",
                Valor = HttpContext.Current.Server.MapPath("~/Logs")
            });            
        }


        /// <summary>
        /// Appends text to a startup log only when the geraLogStartApi setting is true. A missing
        /// setting converts to false, and a value that is not a boolean throws FormatException. The
        /// path is plain concatenation, so diretorio needs a trailing separator: "C:\Logs\" plus
        /// "start.txt".
        /// </summary>
        public static void GeraLogStartApi(string diretorio, string file, string log)
        {            
            bool geraLogStartApi = Convert.ToBoolean(ConfigurationManager.AppSettings["geraLogStartApi"]);

            if (!geraLogStartApi)
                return;

            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(diretorio))
            {
                Directory.CreateDirectory(diretorio);
            }

            File.AppendAllText(diretorio + file, log);
            
        }
    }
}
