/*
 * Looks up medical users (UsuarioMed) and derives from each user's type what they may see: the
 * contracted providers they act for, their appointment agendas, and the accredited network for
 * display. Most lookups start from the authentication user id, load the matching UsuarioMed and
 * switch on its Tipo string. A missing user is treated as Administrador, which returns the widest
 * result. Password changes are not stored here; they are forwarded to the external auth service
 * through the proxy, using the app token and auth URL read once from the current parameters.
 * Failures there are reported through the inherited Mensagens collection.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ViewModels;
using Fenbetec.Auth.Dominio.ViewModels;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Util;
using Fenbetec.Dominio.ViewModels;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoUsuarioMed : ServicoCrud<UsuarioMed>
    {
        /// <summary>
        /// Links between a Secretaria and the contracted providers she serves; used to widen both
        /// contratado and agenda results for secretaries.
        /// </summary>
        private readonly ServicoConsulta<ContratadoSecretaria> _servicoContratadoSecretaria;
        private readonly IProxy _proxy;
        private readonly ServicoUsuarioMedAgenda _servicoUsuarioMedAgenda;
        /// <summary>
        /// Copied from ServicoParametro.ParametrosAtuais when the service is built, so a parameter
        /// change after construction is not seen by this instance.
        /// </summary>
        private readonly string _appToken;
        /// <summary>
        /// Base address of the auth service; AlterarSenha appends the password-change route to it.
        /// </summary>
        private readonly string _urlAuth;


        public ServicoUsuarioMed(IRepositorioHelper repositorioHelper,
                                 ServicoConsulta<ContratadoSecretaria> servicoContratadoSecretaria,
                                 IProxy proxy,
                                 ServicoUsuarioMedAgenda servicoUsuarioMedAgenda) : base(repositorioHelper)
        {
            _servicoContratadoSecretaria = servicoContratadoSecretaria;
            _proxy = proxy;
            _appToken = ServicoParametro.ParametrosAtuais.AppToken;
            _urlAuth = ServicoParametro.ParametrosAtuais.UrlAuth;
            _servicoUsuarioMedAgenda = servicoUsuarioMedAgenda;
        }

        /// <summary>
        /// Returns false for every entity.
        /// </summary>
        public override bool Valida(UsuarioMed entidade)
        {
            return false;
        }

        public bool ValidaUsuarioCadastrado(string email)
        {
            // Matches on Login, so the email must equal the stored login exactly; true as soon as
            // one user has it.
            return Consulta(x => x.Login == email).FirstOrDefault() != null;
        }

        /// <summary>
        /// Looks up by Login; returns null both when the query yields no list and when the list is
        /// empty.
        /// </summary>
        public UsuarioMed Retorna(string login)
        {
            List<UsuarioMed> lista = this.Consulta(x => x.Login == login);

            if (lista == null)
            {
                return null;
            }

            return lista.FirstOrDefault();
        }

        public List<ContratadoViewModel> ConsultaContratados(long usuarioId)
        {
            var retorno = new List<ContratadoViewModel>();
            // The lookup key is the auth UsuarioId. When no UsuarioMed is linked to it, a
            // throwaway user of type Administrador is used, so the caller gets the full list of
            // active providers.
            UsuarioMed usuarioMed = this.Consulta(x => x.UsuarioId == usuarioId).FirstOrDefault() ?? new UsuarioMed() { Tipo = nameof(Administrador) };

            // Tipo is compared case-sensitively here, unlike ValidaTipoUsuario; a Tipo of
            // "prestador" falls to the default branch and yields an empty list.
            switch (usuarioMed.Tipo)
            {
                case "Secretaria":

                    // A contratado counts as active when it has no deactivation date or the date
                    // is still in the future, so one deactivating tomorrow still appears.
                    // Secretaria.Id is matched against the UsuarioMed Id, not the auth id.
                    var contratadoSecretaria = _servicoContratadoSecretaria.Consulta(x => (x.Contratado.DataDesativacao == null || x.Contratado.DataDesativacao > DateTime.Now)
                        && x.Secretaria.Id == usuarioMed.Id);

                    // Returns null rather than an empty list in this case, so callers must handle
                    // both.
                    if (contratadoSecretaria == null)
                    {
                        return null;
                    }

                    // Only a Prestador carries UtilizarProfissionalExecutante; every other type
                    // gets false. The list is sorted by Nome.
                    retorno = contratadoSecretaria.Select(x => new ContratadoViewModel
                    {
                        Id = x.Contratado.Id,
                        Nome = x.Contratado.Nome,
                        Tipo = x.Contratado.Tipo,
                        PodeDigitarNumeroCartao = x.Contratado.PodeDigitarNumeroCartao,
                        BiometriaDesabilitada = x.Contratado.BiometriaDesabilitada,
                        LiberarExecucaoTodosProcedimentos= x.Contratado.LiberarExecucaoTodosProcedimentos,
                        UtilizarProfissionalExecutante = x.Contratado.Tipo == nameof(Prestador) ? (x.Contratado as Prestador).UtilizarProfissionalExecutante : false,
                        PodeSincronizarGuiasExternas = x.Contratado.PodeSincronizarGuiasExternas,
                        PermiteLiberarValidacaoBiometria = x.Contratado.PermiteLiberarValidacaoBiometria
                    }).OrderBy(x => x.Nome).ToList();

                    break;

                case nameof(Prestador):
                case nameof(Profissional):

                    // A Prestador or Profissional sees only themselves, as a one-item list built
                    // from their own flags.
                    retorno.Add(new ContratadoViewModel
                    {
                        Id = usuarioMed.Id,
                        Nome = usuarioMed.Nome,
                        Tipo = usuarioMed.Tipo,
                        PodeDigitarNumeroCartao = usuarioMed.PodeDigitarNumeroCartao,
                        BiometriaDesabilitada = usuarioMed.BiometriaDesabilitada,
                        LiberarExecucaoTodosProcedimentos= usuarioMed.LiberarExecucaoTodosProcedimentos,
                        UtilizarProfissionalExecutante = usuarioMed.Tipo == nameof(Prestador) ? (usuarioMed as Prestador).UtilizarProfissionalExecutante : false,
                        PodeSincronizarGuiasExternas = usuarioMed.PodeSincronizarGuiasExternas,
                        PermiteLiberarValidacaoBiometria = usuarioMed.PermiteLiberarValidacaoBiometria
                    });

                    break;

                case nameof(Administrador):
                case "UsuarioOperadora":

                    // Runs in its own session; ToList materialises the projection before the using
                    // block disposes the session.
                    using (var repositorioSessao = Repositorio.AbrirSessao())
                    {
                        // Same active-date rule as the Secretaria branch, restricted to users of
                        // type Prestador or Profissional. Example: an administrator with three
                        // active providers and one deactivated yesterday gets three entries.
                        retorno = repositorioSessao.GetRepositorioConsulta<UsuarioMed>().Consulta()
                            .Where(x => (x.DataDesativacao == null || x.DataDesativacao > DateTime.Now) && (x.Tipo == nameof(Prestador) || x.Tipo == nameof(Profissional)))
                            .Select(x => new ContratadoViewModel
                            {
                                Id = x.Id,
                                Nome = x.Nome,
                                Tipo = x.Tipo,
                                PodeDigitarNumeroCartao = x.PodeDigitarNumeroCartao,
                                BiometriaDesabilitada = x.BiometriaDesabilitada,
                                LiberarExecucaoTodosProcedimentos= x.LiberarExecucaoTodosProcedimentos,
                                UtilizarProfissionalExecutante = x.Tipo == nameof(Prestador) ? (x as Prestador).UtilizarProfissionalExecutante : false,
                                PodeSincronizarGuiasExternas = x.PodeSincronizarGuiasExternas,
                                PermiteLiberarValidacaoBiometria = x.PermiteLiberarValidacaoBiometria
                            }).OrderBy(x => x.Nome).ToList();
                    }

                    break;

                // Any other Tipo returns the empty list created at the start.
                default:

                    break;
            }


            return retorno;
        }

        /// <summary>
        /// Builds the map/list of the accredited network: active Profissional and Prestador records
        /// with their address, coordinates, specialties or services, and contacts. Active here
        /// means no deactivation date at all; a future date excludes the record.
        /// </summary>
        public List<RedeCredenciadaViewModel> ConsultaRedeCredenciada()
        {
            var retorno = new List<RedeCredenciadaViewModel>();
            using (var repositorioSessao = Repositorio.AbrirSessao())
            {
                // Profissional entries get the user-md icon and their Especialidades().
                var prestadores = repositorioSessao.GetRepositorioConsulta<Profissional>().Consulta()
                                       .Where(x => x.DataDesativacao == null)
                                       .Select(x => new RedeCredenciadaViewModel()
                                       {
                                           Id = x.Id,
                                           Nome = x.Nome,
                                           Tipo = x.Tipo,
                                           Icon = "uk-icon-user-md",
                                           Endereco = x.Endereco,
                                           Latitude = x.Latitude,
                                           Longitude = x.Longitude,
                                           Especialidades = x.Especialidades(),
                                           Contatos = x.Contatos.Select(y => new ContatoViewModel { Descricao = y.Descricao, TipoContato = y.TipoContato }).ToList()
                                       }).ToList();
                retorno.AddRange(prestadores);
            }

            // A second, separate session loads the Prestador entries, which get the hospital icon
            // and their Servicos() as specialties.
            using (var repositorioSessao = Repositorio.AbrirSessao())
            {
                var profissionais = repositorioSessao.GetRepositorioConsulta<Prestador>().Consulta()
                                       .Where(x => x.DataDesativacao == null)
                                       .Select(x => new RedeCredenciadaViewModel()
                                       {
                                           Id = x.Id,
                                           Nome = x.Nome,
                                           Tipo = x.Tipo,
                                           Icon = "uk-icon-hospital-o",
                                           Endereco = x.Endereco,
                                           Latitude = x.Latitude,
                                           Longitude = x.Longitude,
                                           Especialidades = x.Servicos(),
                                           Contatos = x.Contatos.Select(y => new ContatoViewModel { Descricao = y.Descricao, TipoContato = y.TipoContato }).ToList()
                                       }).ToList();

                // Results are appended in load order, Profissional first then Prestador, with no
                // sorting.
                retorno.AddRange(profissionais);
            }

            return retorno;
        }

        /// <summary>
        /// The out value is set in every case, null when no user is linked to the auth id, so
        /// callers can reuse the loaded user without a second query.
        /// </summary>
        public bool ValidaTipoUsuario(long usuarioId, string tipoUsuario, out UsuarioMed usuarioMed)
        {
            usuarioMed = RetornaPorAuthUsuarioId(usuarioId);

            if (usuarioMed == null ) { return false; }

            // Compared in lower case, so "prestador" matches a stored Tipo of "Prestador".
            return usuarioMed.Tipo.ToLower() == tipoUsuario.ToLower();
        }

        /// <summary>
        /// Keyed by the auth service's UsuarioId, not by the UsuarioMed primary key; null when
        /// nothing matches.
        /// </summary>
        public UsuarioMed RetornaPorAuthUsuarioId(long usuarioId)
        {
            List<UsuarioMed> lista = this.Consulta(x => x.UsuarioId == usuarioId);

            if (lista == null)
            {
                return null;
            }

            return lista.FirstOrDefault();
        }

        /// <summary>
        /// Looks up by Login in the same way as Retorna(string).
        /// </summary>
        public UsuarioMed RetornaPorLogin(string usuarioLogin)
        {
            List<UsuarioMed> lista = this.Consulta(x => x.Login == usuarioLogin);
            if (lista == null)
            {
                return null;
            }
            return lista.FirstOrDefault();
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Inclui(UsuarioMed entidade, string loginUsuario)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Altera(UsuarioMed entidade, string loginUsuario)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Salva(UsuarioMed entidade, string loginUsuario)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override UsuarioMed Exclui(long id, string loginUsuario)
        {
            return null;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override UsuarioMed Merge(UsuarioMed entidade, string loginUsuario)
        {
            return null;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool SalvaSemLog(UsuarioMed entidade)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Inclui(string loginUsuario, params UsuarioMed[] entidades)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override UsuarioMed Patch(object estrutura, string loginUsuario)
        {
            return null;
        }

        /// <summary>
        /// The first argument is the UsuarioMed primary key, which is resolved here to the linked
        /// auth UsuarioId before the auth service is called.
        /// </summary>
        public bool AlterarSenha(long usuarioMedId, string novaSenha, Token token)
        {
            // The long argument selects the inherited by-id overload, not the login overload
            // above.
            var usuarioMed = this.Retorna(usuarioMedId);

            if (usuarioMed == null) return false;

            // The auth service identifies the account by its own UsuarioId and receives the new
            // password in plain form inside the JSON body.
            var args = new { UsuarioId = usuarioMed.UsuarioId, Senha = novaSenha, };
            var jsonArgs = JObject.FromObject(args);

            try
            {
                // The caller's token authorises the request and AppAuthId identifies this
                // application to the auth service.
                var cabecalho = new WebHeaderCollection() { { "Token", token.TokenString }, { "AppAuthId", _appToken } };
                var retorno = _proxy.Put<JValue>($"{_urlAuth}/api/AuthOld/AlterarSenhaUsuario", TipoRequisicaoProxy.Json, TipoRetornoProxy.Json, jsonArgs, out IList<Retorno> mensagens, cabecalho);

                // A null reply means the auth service refused the change; its messages replace
                // this service's Mensagens so the caller can read the reason.
                if (retorno == null)
                {
                    Mensagens = mensagens as List<Retorno>;
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a network failure, is recorded as an internal server
                // error and reported as false instead of being thrown.
                Mensagens.Add(ex, HttpStatusCode.InternalServerError);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the active agendas visible to the auth user, each renamed to "owner - agenda"
        /// and sorted by that name.
        /// </summary>
        public IList<UsuarioMedAgenda> ConsultaAgendas(long usuarioId)
        {
            var retorno = new List<UsuarioMedAgenda>();
            // A missing user again falls back to Administrador, which sees every active agenda.
            var usuarioMed = RetornaPorAuthUsuarioId(usuarioId) ?? new Administrador() { Tipo = nameof(Administrador) };

            switch (usuarioMed.Tipo)
            {
                case "Profissional":
                case "Prestador":
                    // Own agendas only. The projection copies just Id and Nome of the owner,
                    // enough for the renaming below.
                    retorno = _servicoUsuarioMedAgenda.Consulta(x => x.UsuarioMed.Id == usuarioMed.Id && !x.Desativada)
                        .Select(x => new UsuarioMedAgenda
                        {
                            Id = x.Id,
                            Nome = x.Nome,
                            IntervaloTempo = x.IntervaloTempo,
                            AgendaOnline = x.AgendaOnline,
                            UsuarioMed = new UsuarioMed
                            {
                                Id = x.UsuarioMed.Id,
                                Nome = x.UsuarioMed.Nome
                            },
                            Dias = x.Dias,
                        }).ToList();
                    break;
                case "Secretaria":
                    // One query per linked contratado, with no deactivation-date filter on the
                    // link, and the results are concatenated. A secretary serving three providers
                    // costs three agenda queries.
                    foreach (var contratado in _servicoContratadoSecretaria.Consulta(x => x.Secretaria.Id == usuarioMed.Id))
                    {
                        var lista = _servicoUsuarioMedAgenda.Consulta(x => x.UsuarioMed.Id == contratado.Contratado.Id && !x.Desativada)
                            .Select(x => new UsuarioMedAgenda
                            {
                                Id = x.Id,
                                Nome = x.Nome,
                                IntervaloTempo = x.IntervaloTempo,
                                AgendaOnline = x.AgendaOnline,
                                UsuarioMed = new UsuarioMed
                                {
                                    Id = x.UsuarioMed.Id,
                                    Nome = x.UsuarioMed.Nome
                                },
                                Dias = x.Dias,
                            }).ToList();

                        retorno.AddRange(lista);
                    }
                    break;

                case "Administrador":
                    // No owner filter: every agenda that is not Desativada.
                    retorno = _servicoUsuarioMedAgenda.Consulta(x => !x.Desativada)
                        .Select(x => new UsuarioMedAgenda
                        {
                            Id = x.Id,
                            Nome = x.Nome,
                            IntervaloTempo = x.IntervaloTempo,
                            AgendaOnline = x.AgendaOnline,
                            UsuarioMed = new UsuarioMed
                            {
                                Id = x.UsuarioMed.Id,
                                Nome = x.UsuarioMed.Nome
                            },
                            Dias = x.Dias,
                        }).ToList();
                    break;

                default:
                    break;
            }

            // The items are new objects built by the projections, so the rename changes only the
            // returned copies. Example: owner "Ana" with agenda "Manhã" becomes "Ana - Manhã".
            foreach (var agenda in retorno)
            {
                agenda.Nome = $"{agenda.UsuarioMed.Nome} - {agenda.Nome}";
            }

            // Sorting after the rename groups agendas by owner name first, then by agenda name.
            return retorno.OrderBy(x => x.Nome).ToList();
        }

    }
}
