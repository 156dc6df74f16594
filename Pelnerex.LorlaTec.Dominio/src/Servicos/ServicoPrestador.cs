/*
 * Keeps provider (Prestador) records in the local database in step with user accounts in a remote
 * auth service, which it reaches through IProxy over HTTPS. Each remote call sends the caller's
 * token and the application's AppAuthId as headers. The token-taking read, insert, merge and
 * delete methods do their repository work inside one session transaction, and when a remote call
 * returns null they roll back and copy the proxy's messages into Mensagens. The token-less base
 * overrides are marked obsolete and do nothing. The other methods list hospitals, return the
 * single service unit, and link every active professional to a provider.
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
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoPrestador : ServicoCrud<Prestador>
    {
        #region ==================== Variáveis ==================== 

        private readonly IProxy _proxy;
        /// <summary>
        /// Read once in the constructor from ServicoParametro.ParametrosAtuais, so a parameter
        /// change after construction is not seen by this instance.
        /// </summary>
        private readonly string _appToken;
        /// <summary>
        /// Base address of the auth service. Every remote URL in this class is built as
        /// "{_urlAuth}/api/AuthOld/...".
        /// </summary>
        private readonly string _urlAuth;
        private readonly ServicoPrestadorGrupoServico _servicoPrestadorGrupoServico = null;
        private readonly ServicoPrestadorProfissional _servicoPrestadorProfissional = null;
        private readonly ServicoProfissional _servicoProfissional = null;
        private readonly ServicoUsuarioMed _servicoUsuarioMed = null;
        #endregion

        #region ==================== Construtor ==================== 

        public ServicoPrestador(IRepositorioHelper repositorioHelper, IProxy proxy, ServicoPrestadorGrupoServico servicoPrestadorGrupoServico, ServicoPrestadorProfissional servicoPrestadorProfissional, ServicoProfissional servicoProfissional, ServicoUsuarioMed servicoUsuarioMed) : base(repositorioHelper)
        {
            _proxy = proxy;
            _appToken = ServicoParametro.ParametrosAtuais.AppToken;
            _urlAuth = ServicoParametro.ParametrosAtuais.UrlAuth;
            _servicoPrestadorGrupoServico = servicoPrestadorGrupoServico;
            _servicoPrestadorProfissional = servicoPrestadorProfissional;
            _servicoProfissional = servicoProfissional;
            _servicoUsuarioMed = servicoUsuarioMed;
        }

        #endregion

        #region ==================== Métodos ==================== 

        public override long GetValueMapper(long value, string order)
        {
            // Calls the database function with five arguments in this order: the lower-cased
            // order, the app schema, the lower-cased type name of UsuarioMed, the value, and a
            // filter text of the form tipo='Prestador'. The scalar result is cast straight to
            // long.
            return (long)ExecutaFunctionScalar("select * from public.getvaluemapper(?, ?, ?, ?, ?)", order.ToLower(), ServicoParametro.ParametrosAtuais.SchemaApp, typeof(UsuarioMed).Name.ToLower(), value, $"tipo='{typeof(Prestador).Name}'");
        }

        public override bool Valida(Prestador entidade)
        {
            // The flag starts true and each failed check sets it false. So despite its name, the
            // method returns true only when no check failed.
            bool temErros = true;

            // The phone number is run through RemoveMascara and written back to the entity before
            // any check, so the entity is changed even when validation fails.
            entidade.CelularNumero = entidade.CelularNumero.RemoveMascara();

            // A provider already linked to an auth user (UsuarioId > 0) must keep a login. This
            // check returns at once, so none of the later checks run and only this message is
            // added.
            if (string.IsNullOrEmpty(entidade.Login) && entidade.UsuarioId > 0)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Login).FromPascalToCamelCase(), "Login é obrigatório!");
                return false;
            }

            // A new login with no linked user needs a password, because Inclui and Merge send
            // Senha to the auth service only when they create the account. An existing user
            // (UsuarioId != 0) may leave it blank.
            if (!string.IsNullOrEmpty(entidade.Login) && string.IsNullOrWhiteSpace(entidade.Senha) && entidade.UsuarioId == 0)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Senha).FromPascalToCamelCase(), "Senha é obrigatória!");
                temErros = false;
            }

            entidade.Cnpj = entidade.Cnpj.RemoveMascara();
            // A null CNPJ skips both the format check and the duplicate check, so providers
            // without a CNPJ are allowed.
            if (entidade.Cnpj != null)
            {
                if (!entidade.Cnpj.ValidaCnpj())
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.Cnpj).FromPascalToCamelCase(), "CNPJ inválido!");
                    temErros = false;
                }

                // The entity's own Id is excluded, so saving an existing provider does not count
                // as a duplicate of itself. A new entity is checked against every row whose Id
                // differs from its own.
                if (Consulta(x => x.Cnpj == entidade.Cnpj && x.Id != entidade.Id).Count > 0)
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.Cnpj).FromPascalToCamelCase(), "CNPJ já cadastrado!");
                    temErros = false;
                }
            }

            if (entidade.UnidadeAtendimento)
            {
                // Only one provider may be the service unit. Inside this branch the query matches
                // every other provider with UnidadeAtendimento true, so a second one is rejected.
                // RetornaUnidadeAtendimento relies on this rule.
                if (Consulta(x => x.UnidadeAtendimento == entidade.UnidadeAtendimento && x.Id != entidade.Id).Count > 0)
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.UnidadeAtendimento).FromPascalToCamelCase(), "Já existe um prestador como unidade de atendimento");
                    temErros = false;
                }
            }

            // Groups the agreements by Convenio and flags any key that appears more than once. For
            // example, entries [A, B, A] give the groups A (2) and B (1), so A is found and the
            // method returns false. Convenios is enumerated with no null check, so it must be
            // non-null.
            if (entidade.Convenios.GroupBy(x => x.Convenio).Where(g => g.Count() > 1).Select(g => g.Key).ToList().Count > 0)
            {
                Mensagens.Add("Convênio Duplicado!");
                return false;
            }

            return temErros;
        }

        public Prestador Retorna(long id, Token token)
        {
            // Loads the provider locally first. Only providers linked to an auth user trigger the
            // remote call.
            Prestador prestador = Retorna(id);
            if (prestador != null && prestador.UsuarioId != 0)
            {
                var headers = new WebHeaderCollection
                {
                    { "Token", token.TokenString },
                    { "AppAuthId", _appToken },
                };

                var resultado = _proxy.Get<JObject>($"{_urlAuth}/api/AuthOld/GetUsuario/{prestador.UsuarioId}", TipoRequisicaoProxy.Https, TipoRetornoProxy.Json, out IList<Retorno> mensagens, headers);
                if (resultado == null)
                {
                    // On a remote failure the proxy's message list replaces Mensagens instead of
                    // being added to it, and the caller gets null rather than the local record.
                    Mensagens = mensagens as List<Retorno>;
                    return null;
                }
                // The phone number and deactivation date come from the auth account and overwrite
                // the local values on the returned object.
                prestador.CelularNumero = (string)resultado["celularNumero"];
                prestador.DataDesativacao = (DateTime?)resultado["dataDesativacao"];
            }

            return prestador;
        }


        public bool Inclui(Prestador entidade, Token token)
        {
            // Validation runs before anything else, so no contract lookup or database work happens
            // for an invalid provider.
            if (!Validacoes(entidade))
                return false;

            // An existing creation date is kept; only a missing one is set to now.
            entidade.CriadoEm = entidade.CriadoEm ?? DateTime.Now;
            entidade.UltimaAlteracao = DateTime.Now;

            var headers = new WebHeaderCollection
            {
                { "Token", token.TokenString },
                { "AppAuthId", _appToken },
            };

            JObject usuario = new JObject();
            if (!string.IsNullOrEmpty(entidade.Login))
            {
                // The caller's contract is fetched only when a login is given, because the account
                // to be created needs the contract's provider profile. If this fails, nothing has
                // been written yet.
                JObject contrato = _proxy.Get<JObject>($"{_urlAuth}/api/AuthOld/GetContrato/{token.ContratoId}", TipoRequisicaoProxy.Https, TipoRetornoProxy.Json, out IList<Retorno> mensagens, headers);
                if (contrato == null)
                {
                    Mensagens = mensagens as List<Retorno>;
                    return false;
                }

                var perfis = contrato["perfis"];
                JToken perfil = null;
                // Scans every profile without stopping, so if several are named "Prestador" the
                // last one wins. If none matches, perfil stays null and the account is sent with a
                // null profile.
                foreach (var p in perfis)
                {
                    if ((string)p["nome"] == typeof(Prestador).Name)
                    {
                        perfil = p;
                    }
                }

                // The account body carries name, phone, login and password, plus a one-element
                // perfis array whose single object holds the chosen profile under the key
                // "perfil".
                usuario = JObject.FromObject(new
                {
                    nome = entidade.Nome,
                    celularNumero = entidade.CelularNumero,
                    login = entidade.Login,
                    senha = entidade.Senha,
                    perfis = new JArray(JObject.FromObject(new
                    {
                        perfil,
                    }))
                });
            }

            using (IRepositorioSessao repositorioSessao = Repositorio.AbrirSessao())
            {
                IRepositorio<Prestador> repositorio = repositorioSessao.GetRepositorio<Prestador>();
                IRepositorio<LogEntidade> repositorioLog = repositorioSessao.GetRepositorio<LogEntidade>();
                try
                {
                    repositorioSessao.IniciaTransacao();
                    // The local insert comes before the remote account is created, so a failed
                    // POST can be undone by rolling back the still-open transaction.
                    repositorio.Inclui(entidade);
                    if (!string.IsNullOrEmpty(entidade.Login))
                    {
                        JObject resultado = _proxy.Post<JObject>($"{_urlAuth}/api/AuthOld/PostUsuario", TipoRequisicaoProxy.Https, TipoRetornoProxy.Json, usuario, out IList<Retorno> mensagens, headers);

                        if (resultado == null)
                        {
                            repositorioSessao.RollBackTransacao();
                            Mensagens = mensagens as List<Retorno>;
                            return false;
                        }

                        // The id returned by the auth service is stored on the provider and saved
                        // again inside the same transaction. This links the two records before
                        // commit.
                        entidade.UsuarioId = (long)resultado["id"];
                        repositorio.Altera(entidade);
                    }

                    // The log is written in the same transaction as the data. GeraLog may return
                    // null, in which case no log row is added.
                    LogEntidade log = GeraLog(entidade, token.Login, TipoLog.Inclusao);
                    if (log != null)
                        repositorioLog.Inclui(log);

                    repositorioSessao.CommitaTransacao();
                }
                catch (Exception exception)
                {
                    // Any exception, local or from the proxy, rolls back every write in the
                    // session and adds the exception itself to Mensagens.
                    repositorioSessao.RollBackTransacao();
                    Mensagens.Add(exception);
                    return false;
                }

                return true;
            }
        }

        public Prestador Merge(Prestador entidade, Token token)
        {
            if (!Validacoes(entidade))
                return null;


            entidade.UltimaAlteracao = DateTime.Now;

            var headers = new WebHeaderCollection
            {
                { "Token", token.TokenString },
                { "AppAuthId", _appToken },
            };
            // For a provider already linked to an account, the current remote account is fetched
            // before the transaction opens. Only name, phone, login and deactivation date are
            // overwritten, so every other field returned by the service is sent back unchanged in
            // the PUT.
            JObject usuario = new JObject();
            if(entidade.UsuarioId != 0)
            {
                usuario = _proxy.Get<JObject>($"{_urlAuth}/api/AuthOld/GetUsuario/{entidade.UsuarioId}", TipoRequisicaoProxy.Https, TipoRetornoProxy.Json, out IList<Retorno> men, headers);
                if (usuario == null)
                {
                    Mensagens = men as List<Retorno>;
                    return null;
                }
                usuario["nome"] = entidade.Nome;
                usuario["celularNumero"] = entidade.CelularNumero;
                usuario["login"] = entidade.Login;
                usuario["dataDesativacao"] = entidade.DataDesativacao;
            }
            using (IRepositorioSessao repositorioSessao = Repositorio.AbrirSessao())
            {
                IRepositorio<Prestador> repositorio = repositorioSessao.GetRepositorio<Prestador>();
                IRepositorio<LogEntidade> repositorioLog = repositorioSessao.GetRepositorio<LogEntidade>();
                try
                {
                    repositorioSessao.IniciaTransacao();

                    // The merge and its log are written before the PUT, so a rejected update rolls
                    // both back.
                    repositorio.Merge(entidade);

                    LogEntidade log = GeraLog(entidade, token.Login, TipoLog.Alteracao);
                    if (log != null)
                        repositorioLog.Inclui(log);

                    if(entidade.UsuarioId != 0)
                    {
                        JObject usu = _proxy.Put<JObject>($"{_urlAuth}/api/AuthOld/PutUsuario", TipoRequisicaoProxy.Https, TipoRetornoProxy.Json, usuario, out IList<Retorno> mensagens, headers);

                        if (usu == null)
                        {
                            repositorioSessao.RollBackTransacao();
                            Mensagens = mensagens as List<Retorno>;
                            return null;
                        }
                    }
                    // A provider that had no account but now has a login gets one created, using
                    // the same steps as Inclui. The returned id is then merged again so the link
                    // is stored in this transaction.
                    if (entidade.UsuarioId == 0 && !string.IsNullOrEmpty(entidade.Login))
                    {
                        JObject contrato = _proxy.Get<JObject>($"{_urlAuth}/api/AuthOld/GetContrato/{token.ContratoId}", TipoRequisicaoProxy.Https, TipoRetornoProxy.Json, out IList<Retorno> mensagens, headers);
                        if (contrato == null)
                        {
                            Mensagens = mensagens as List<Retorno>;
                            return null;
                        }

                        var perfis = contrato["perfis"];
                        JToken perfil = null;
                        foreach (var p in perfis)
                        {
                            if ((string)p["nome"] == typeof(Prestador).Name)
                            {
                                perfil = p;
                            }
                        }

                        usuario = JObject.FromObject(new
                        {
                            nome = entidade.Nome,
                            celularNumero = entidade.CelularNumero,
                            login = entidade.Login,
                            senha = entidade.Senha,
                            perfis = new JArray(JObject.FromObject(new
                            {
                                perfil,
                            }))
                        });
                        JObject resultado = _proxy.Post<JObject>($"{_urlAuth}/api/AuthOld/PostUsuario", TipoRequisicaoProxy.Https, TipoRetornoProxy.Json, usuario, out IList<Retorno> mensagemErro, headers);

                        if (resultado == null)
                        {
                            repositorioSessao.RollBackTransacao();
                            Mensagens = mensagemErro as List<Retorno>;
                            return null;
                        }

                        entidade.UsuarioId = (long)resultado["id"];
                        repositorio.Merge(entidade);
                    }
                    repositorioSessao.CommitaTransacao();
                    // Returns the merged entity on success. Every failure path returns null, with
                    // the details in Mensagens.
                    return entidade;
                }
                catch (Exception exception)
                {
                    repositorioSessao.RollBackTransacao();
                    Mensagens.Add(exception);
                    return null;
                }
            }
        }

        public Prestador Exclui(long id, Token token)
        {
            // Messages from earlier calls are cleared, so after this call Mensagens holds only
            // this deletion's outcome.
            Mensagens.Clear();
           
            // Loaded outside the session; its UsuarioId builds the remote delete URL further down.
            Prestador prestador = Retorna(id);

            using (IRepositorioSessao repositorioSessao = Repositorio.AbrirSessao())
            {
                IRepositorio<Prestador> repositorio = repositorioSessao.GetRepositorio<Prestador>();
                IRepositorio<LogEntidade> repositorioLog = repositorioSessao.GetRepositorio<LogEntidade>();
                try
                {
                    repositorioSessao.IniciaTransacao();

                    Prestador entidade = repositorio.Retorna(id);

                    // A missing record is reported as a message, and the empty transaction is
                    // committed rather than rolled back.
                    if (entidade == null)
                    {
                        Mensagens.Add(new Exception("Registro não existe!"));
                        repositorioSessao.CommitaTransacao();
                        return null;
                    }

                    // The log is generated from the loaded entity before deletion, so it still
                    // holds the provider's data.
                    LogEntidade log = GeraLog(entidade, token.Login, TipoLog.Exclusao);
                    if (log != null)
                        repositorioLog.Inclui(log);

                    repositorio.Exclui(entidade);
                    // Flushing sends the delete to the database now, so a foreign-key violation
                    // raises here and goes to the catch before any remote account is deleted.
                    repositorioSessao.Flush();

                    // The local delete is committed only after the remote call, so a failure to
                    // delete the auth account brings the provider back.

                    if (entidade.UsuarioId != 0)
                    {
                        var headers = new WebHeaderCollection
                        {
                            { "Token", token.TokenString },
                            { "AppAuthId", _appToken },
                        };
                        JObject usuario = _proxy.Delete<JObject>($"{_urlAuth}/api/AuthOld/DeleteUsuario/{prestador.UsuarioId}", TipoRequisicaoProxy.Https, TipoRetornoProxy.Json, out IList<Retorno> mensagens, headers);

                        if (usuario == null)
                        {
                            repositorioSessao.RollBackTransacao();
                            Mensagens = mensagens as List<Retorno>;
                            return null;
                        }
                    }

                    repositorioSessao.CommitaTransacao();
                    return entidade;
                }
                catch (Exception exception)
                {
                    repositorioSessao.RollBackTransacao();
                    // Database errors whose inner message contains "FK" are treated as the record
                    // still being referenced and get a readable message. Any other error reports
                    // the inner exception, or the exception itself when there is none.
                    Mensagens.Add(exception.InnerException != null && exception.InnerException.Message.ToUpper().Contains("FK") ? new Exception("Atenção! Esse Registro está sendo utilizado e não pode ser excluído!") : exception.InnerException ?? exception);
                    return null;
                }
            }
        }

        /// <summary>
        /// Obsolete with error set to true: a direct call to this overload fails to compile. If it
        /// is reached through the base type, it returns false and does nothing.
        /// </summary>
        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Inclui(Prestador entidade, string loginUsuario)
        {
            return false;
        }

        /// <summary>
        /// Obsolete with error set to false: calls compile with only a warning but always return
        /// false, so no change is saved through this overload.
        /// </summary>
        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", false)]
        public override bool Altera(Prestador entidade, string loginUsuario)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Salva(Prestador entidade, string loginUsuario)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override Prestador Exclui(long id, string loginUsuario)
        {
            return null;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override Prestador Merge(Prestador entidade, string loginUsuario)
        {
            return null;
        }

        /// <summary>
        /// Like Altera, this only warns at compile time and always returns false without saving.
        /// </summary>
        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", false)]
        public override bool SalvaSemLog(Prestador entidade)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Inclui(string loginUsuario, params Prestador[] entidades)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override Prestador Patch(object estrutura, string loginUsuario)
        {
            return null;
        }

        #region Especificos

        public IList<HospitalViewModel> ConsultaHospitais()
        {
            // Selects group-service links whose description contains "hospital" in any letter case
            // and takes their providers. Distinct then removes repeats, using Prestador's
            // equality, so a provider in several hospital groups appears once.
            List<Prestador> prestadores = _servicoPrestadorGrupoServico.Consulta(x => x.GrupoServico.Descricao.ToLower().Contains("hospital")).Select(x => x.Prestador).Distinct().ToList();
            List<HospitalViewModel> vms = new List<HospitalViewModel>();
            // Each provider becomes a view model carrying only Id and Nome.
            foreach (var item in prestadores)
            {
                vms.Add(new HospitalViewModel
                {
                    Id = item.Id,
                    Nome = item.Nome,
                });
            }

            return vms;
        }

        public Prestador RetornaUnidadeAtendimento()
        {
            // Returns the first provider marked as the service unit, or null when none is. Valida
            // allows at most one such provider.
            return Consulta(x => x.UnidadeAtendimento).FirstOrDefault();
        }



        public bool VincularTodosProfissionais(Token token, long prestadorId)
        {
            // The calling user must have a UsuarioMed record. Its Login is then used as the log
            // author for every link created below.
            var usuarioMedico = _servicoUsuarioMed.Consulta(x => x.UsuarioId == token.UsuarioId).FirstOrDefault();

            if (usuarioMedico == null)
            {
                Mensagens.Add(new Exception("Usuário não encontrado ou inválido!"));
                return false;
            }

            Prestador prestador = Retorna(prestadorId);
            // A professional counts as active when the deactivation date is unset or not yet
            // reached. For example, a date set for tomorrow still counts as active.
            var profissionais = _servicoProfissional.Consulta(x => x.DataDesativacao >= DateTime.Now || x.DataDesativacao == null).ToList();

            var prestadoresProfissionais = _servicoPrestadorProfissional.Consulta(x => x.Prestador.Id == prestador.Id);
            // Professionals already linked to this provider are removed from the list, so running
            // the method again creates no duplicate links. For example, with 5 active
            // professionals of whom 2 are linked, 3 links are added.
            if (prestadoresProfissionais.Count > 0)
            {
                foreach (var prestadorProfissional in prestadoresProfissionais)
                {
                    var profissionalVinculado = profissionais.FirstOrDefault(x => x.Id == prestadorProfissional.Profissional.Id);
                    if (profissionalVinculado != null)
                    {
                        profissionais.Remove(profissionalVinculado);
                    }
                }
            }
            foreach (var profissional in profissionais)
            {
                PrestadorProfissional prestadorProfissional = new PrestadorProfissional()
                {
                    Prestador = prestador,
                    Profissional = profissional
                };

                // Each link is inserted by its own call to the link service. On the first failure
                // the method returns false, and links inserted before it are not undone here.
                if (!_servicoPrestadorProfissional.Inclui(prestadorProfissional, usuarioMedico.Login))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion
        #endregion
    }
}
