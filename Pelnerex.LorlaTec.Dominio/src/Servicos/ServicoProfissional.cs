/*
 * Manages Profissional records and keeps a matching user account on a remote authentication
 * service in step with them. The constructor reads the app token and auth base URL from the
 * current parameters, and every remote call sends them with the caller's Token in the Token and
 * AppAuthId headers. Inclui, Merge and Exclui open a repository session and write the local entity
 * and its log inside a transaction. They roll that transaction back when the remote user post, put
 * or delete fails. Failures replace or extend Mensagens and make those methods return false or
 * null. The string-login overloads inherited from ServicoCrud are overridden to do nothing and are
 * marked obsolete.
 */
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System.Collections.Generic;
using System.Linq;
using Fenbetec.Dominio.Extensoes;
using System.Net;
using Newtonsoft.Json.Linq;
using System;
using Fenbetec.Dominio.Util;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.ViewModels;
using Fenbetec.Auth.Dominio.ViewModels;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoProfissional : ServicoCrud<Profissional>
    {
        private readonly IProxy _proxy;
        private readonly string _appToken;
        private readonly string _urlAuth;

        public ServicoProfissional(IRepositorioHelper repositorioHelper, IProxy proxy) : base(repositorioHelper)
        {
            _proxy = proxy;
            // Both values are read once at construction, so a later change to
            // ServicoParametro.ParametrosAtuais does not reach an existing instance.
            _appToken = ServicoParametro.ParametrosAtuais.AppToken;
            _urlAuth = ServicoParametro.ParametrosAtuais.UrlAuth;
        }

        public override long GetValueMapper(long value, string order)
        {
            // Passes the database function getvaluemapper the lowercased order, the app schema,
            // the lowercased UsuarioMed type name and the value. It also passes a filter that
            // restricts rows to tipo equal to the Profissional type name.
            return (long)ExecutaFunctionScalar("select * from public.getvaluemapper(?, ?, ?, ?, ?)", order.ToLower(), ServicoParametro.ParametrosAtuais.SchemaApp, typeof(UsuarioMed).Name.ToLower(), value, "tipo='" + typeof(Profissional).Name + "'");
        }

        /// <summary>
        /// Each failing rule adds its message and validation continues, except the
        /// duplicate-convenio check, which returns false at once. Phone and CPF are stored unmasked
        /// as a side effect, even when validation fails.
        /// </summary>
        public override bool Valida(Profissional entidade)
        {
            var ret = true;
            entidade.CelularNumero = entidade.CelularNumero.RemoveMascara();
            // A record linked to a remote user (UsuarioId > 0) must keep a login. A login with no
            // user yet (UsuarioId == 0) needs a password, because Inclui and Merge send Senha when
            // they create the remote user.
            if (string.IsNullOrEmpty(entidade.Login) && entidade.UsuarioId > 0)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Login).FromPascalToCamelCase(), "Login é obrigatório!");
                ret = false;
            }
            if (!string.IsNullOrEmpty(entidade.Login) && string.IsNullOrWhiteSpace(entidade.Senha) && entidade.UsuarioId == 0)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Senha).FromPascalToCamelCase(), "Senha é obrigatória!");
                ret = false;
            }
            entidade.Cpf = entidade.Cpf.RemoveMascara();
            // When CPF is null both checks are skipped. Otherwise it must pass ValidaCpf and must
            // not belong to another record; the entity's own Id is excluded so an update does not
            // match itself.
            if (entidade.Cpf != null)
            {
                if (!entidade.Cpf.ValidaCpf())
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.Cpf).FromPascalToCamelCase(), "CPF inválido!");
                    ret = false;
                }
                if (Consulta(x => x.Cpf == entidade.Cpf
                    && x.Id != entidade.Id).Count > 0)
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.Cpf).FromPascalToCamelCase(), "CPF já cadastrado!");
                    ret = false;
                }
            }

            // Groups the convenio links by their Convenio value. Any group with a count above one
            // means the same convenio is linked twice; two links to one convenio, for example,
            // form a group of count 2.
            if (entidade.Convenios.GroupBy(x => x.Convenio).Where(g => g.Count() > 1).Select(g => g.Key).ToList().Count > 0)
            {
                Mensagens.Add("Convênio Duplicado!");
                return false;

            }
            return ret;
        }

        /// <summary>
        /// Loads the local record and, when it is linked to a remote user, overwrites CelularNumero
        /// and DataDesativacao with the remote values. If the remote lookup fails, Mensagens is
        /// replaced by the proxy's messages and null is returned even though the local record
        /// exists.
        /// </summary>
        public Profissional Retorna(long id, Token token)
        {
            var profissional = Retorna(id);
            if (profissional != null && profissional.UsuarioId != 0)
            {
                var header = new WebHeaderCollection
                {
                    { "Token", token.TokenString },
                    { "AppAuthId", _appToken }
                };
                var resultadoUsuario = _proxy.Get<JObject>(_urlAuth + "/api/AuthOld/GetUsuario/" + profissional.UsuarioId.ToString(),
                    TipoRequisicaoProxy.Assincrona, TipoRetornoProxy.String, out var mensagensUsuario, header, null);

                if (resultadoUsuario == null)
                {
                    Mensagens = mensagensUsuario as List<Retorno>;
                    return null;
                }
                profissional.CelularNumero = (string)resultadoUsuario["celularNumero"];
                // The nullable cast yields null when dataDesativacao is null in the returned JSON.
                profissional.DataDesativacao = (DateTime?)resultadoUsuario["dataDesativacao"];
            }
            return profissional;
        }

        /// <summary>
        /// Validates, stamps the dates and prepares the remote user payload, then inserts locally
        /// and creates the remote user inside one transaction. The contract lookup runs before the
        /// session opens, so a failure there returns false without touching the database.
        /// </summary>
        public bool Inclui(Profissional entidade, Token token)
        {
            if (!Validacoes(entidade))
                return false;

            // A CriadoEm value already set by the caller is kept, while UltimaAlteracao is always
            // reset to now.
            entidade.CriadoEm = entidade.CriadoEm ?? DateTime.Now;
            entidade.UltimaAlteracao = DateTime.Now;

            JObject resultadoUsuario = new JObject();
            var header = new WebHeaderCollection
            {
                { "Token", token.TokenString },
                { "AppAuthId", _appToken }
            };

            if (!string.IsNullOrEmpty(entidade.Login))
            {
                // Fetches the caller's contract, identified by token.ContratoId, to find the
                // profile the new remote user will receive.
                var resultadoContrato = _proxy.Get<JObject>(_urlAuth + "/api/AuthOld/GetContrato/" + token.ContratoId.ToString(),
                    TipoRequisicaoProxy.Assincrona, TipoRetornoProxy.String, out var mensagensContrato, header, null);

                if (resultadoContrato == null)
                {
                    Mensagens = mensagensContrato as List<Retorno>;
                    return false;
                }

                // Picks the contract profile whose nome equals the type name Profissional. The
                // loop keeps the last match when several share that name, and perfil stays null
                // when none does.
                var perfis = resultadoContrato["perfis"];
                JToken perfil = null;
                foreach (var item in perfis)
                {
                    if ((string)item["nome"] == typeof(Profissional).Name)
                    {
                        perfil = item;
                    }
                }

                // Builds the PostUsuario body from Nome, CelularNumero, Login and Senha, plus a
                // Perfis array holding one object that wraps the chosen profile.
                resultadoUsuario = JObject.FromObject(new
                {
                    entidade.Nome,
                    entidade.CelularNumero,
                    entidade.Login,
                    entidade.Senha,
                    Perfis = new JArray(JObject.FromObject(new
                    {
                        Perfil = perfil
                    }))
                });
            }

            // The using declaration disposes the session when the method leaves, on every path
            // including the early returns.
            using var sessao = Repositorio.AbrirSessao();

            var repositorioLogEntidade = sessao.GetRepositorio<Profissional>();
            var repositorioLogServico = sessao.GetRepositorio<LogEntidade>();
            try
            {
                sessao.IniciaTransacao();

                // The entity is inserted before the remote call, so the rollback below undoes the
                // insert if posting the user fails.
                repositorioLogEntidade.Inclui(entidade);

                if (!string.IsNullOrEmpty(entidade.Login))
                {
                    // A remote user is created only when a login was given. Without a login, the
                    // professional is saved with no remote account.
                    var resultado = _proxy.Post<JObject>(_urlAuth + "/api/AuthOld/PostUsuario", TipoRequisicaoProxy.Assincrona, TipoRetornoProxy.String, resultadoUsuario, out var mensagens, header, TipoSerializacao.Json);

                    if (resultado == null)
                    {
                        sessao.RollBackTransacao();
                        Mensagens = mensagens as List<Retorno>;
                        return false;
                    }

                    // The id assigned by the auth service is written back and saved in the same
                    // transaction, which links the local record to the remote user.
                    entidade.UsuarioId = (long)resultado["id"];
                    repositorioLogEntidade.Altera(entidade);
                }

                // The log row is written only when GeraLog returns one, and it commits or rolls
                // back together with the entity.
                var logServico = GeraLog(entidade, token.Login, TipoLog.Inclusao);
                if (logServico != null)
                    repositorioLogServico.Inclui(logServico);

                sessao.CommitaTransacao();
            }
            catch (Exception ex)
            {
                // Any exception, including one raised by the proxy, rolls back the insert and is
                // reported as an internal server error.
                sessao.RollBackTransacao();
                Mensagens.Add(ex, HttpStatusCode.InternalServerError);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates, then fetches the linked remote user and patches four fields onto it before
        /// any local write, so a failed fetch returns null with nothing saved. Inside the
        /// transaction it merges the entity and its log. It then either updates the linked remote
        /// user or, when there is a login but no user yet, creates one the same way Inclui does.
        /// Returns the merged entity, or null on failure.
        /// </summary>
        public Profissional Merge(Profissional entidade, Token token)
        {
            if (!Validacoes(entidade))
                return null;

            entidade.UltimaAlteracao = DateTime.Now;

            var header = new WebHeaderCollection();
            header.Add("Token", token.TokenString);
            header.Add("AppAuthId", _appToken);
            JObject resultadoUsuario = new JObject();

            if (entidade.UsuarioId != 0)
            {
                resultadoUsuario = _proxy.Get<JObject>(_urlAuth + "/api/AuthOld/GetUsuario/" + entidade.UsuarioId.ToString(),
                    TipoRequisicaoProxy.Assincrona, TipoRetornoProxy.String, out var mensagensUsuario, header, null);

                if (resultadoUsuario == null)
                {
                    Mensagens = mensagensUsuario as List<Retorno>;
                    return null;
                }

                // Only these four fields are overwritten; the rest of the fetched user object goes
                // back unchanged in the PutUsuario body.
                resultadoUsuario["nome"] = entidade.Nome;
                resultadoUsuario["celularNumero"] = entidade.CelularNumero;
                resultadoUsuario["login"] = entidade.Login;
                resultadoUsuario["dataDesativacao"] = entidade.DataDesativacao;
            }

            using var sessao = Repositorio.AbrirSessao();

            var repositorioLogEntidade = sessao.GetRepositorio<Profissional>();
            var repositorioLogServico = sessao.GetRepositorio<LogEntidade>();

            try
            {
                sessao.IniciaTransacao();

                repositorioLogEntidade.Merge(entidade);

                var logServico = GeraLog(entidade, token.Login, TipoLog.Alteracao);
                if (logServico != null)
                    repositorioLogServico.Inclui(logServico);

                if (entidade.UsuarioId != 0)
                {

                    // A failed update rolls back the merge and its log, so the local record is not
                    // changed while the remote user stays as it was.
                    var resultadoUsuarioAlterado = _proxy.Put<JObject>(_urlAuth + "/api/AuthOld/PutUsuario", TipoRequisicaoProxy.Assincrona, TipoRetornoProxy.String, resultadoUsuario, out var mensagensUsuario,
                        header, TipoSerializacao.Json);

                    if (resultadoUsuarioAlterado == null)
                    {
                        sessao.RollBackTransacao();
                        Mensagens = mensagensUsuario as List<Retorno>;
                        return null;
                    }
                }

                // Runs only for a record not yet linked to a remote user; a linked record took the
                // PutUsuario branch above.
                if (entidade.UsuarioId == 0 && !string.IsNullOrEmpty(entidade.Login))
                {
                    var resultadoContrato = _proxy.Get<JObject>(_urlAuth + "/api/AuthOld/GetContrato/" + token.ContratoId.ToString(),
                    TipoRequisicaoProxy.Assincrona, TipoRetornoProxy.String, out var mensagensContrato, header, null);

                    if (resultadoContrato == null)
                    {
                        Mensagens = mensagensContrato as List<Retorno>;
                        return null;
                    }

                    var perfis = resultadoContrato["perfis"];
                    JToken perfil = null;
                    foreach (var item in perfis)
                    {
                        if ((string)item["nome"] == typeof(Profissional).Name)
                        {
                            perfil = item;
                        }
                    }

                    resultadoUsuario = JObject.FromObject(new
                    {
                        entidade.Nome,
                        entidade.CelularNumero,
                        entidade.Login,
                        entidade.Senha,
                        Perfis = new JArray(JObject.FromObject(new
                        {
                            Perfil = perfil
                        }))
                    });

                    var resultado = _proxy.Post<JObject>(_urlAuth + "/api/AuthOld/PostUsuario", TipoRequisicaoProxy.Assincrona, TipoRetornoProxy.String, resultadoUsuario, out var mensagens, header, TipoSerializacao.Json);
                    if (resultado == null)
                    {
                        sessao.RollBackTransacao();
                        Mensagens = mensagens as List<Retorno>;
                        return null;
                    }

                    // The new remote id is set and merged again, so the link is stored in the same
                    // transaction as the first merge.
                    entidade.UsuarioId = (long)resultado["id"];
                    repositorioLogEntidade.Merge(entidade);
                }
                sessao.CommitaTransacao();
                return entidade;
            }
            catch (Exception ex)
            {
                sessao.RollBackTransacao();
                Mensagens.Add(ex, HttpStatusCode.InternalServerError);
                return null;
            }
        }

        /// <summary>
        /// Reads the record twice: once through Retorna(id) before the session opens, and again
        /// inside the transaction. The second copy is the one that is logged, deleted and returned.
        /// </summary>
        public Profissional Exclui(long id, Token token)
        {
            Mensagens.Clear();

            var entidade = Retorna(id);

            using var sessao = Repositorio.AbrirSessao();
            var repositorioEntidade = sessao.GetRepositorio<Profissional>();
            var repositorioLogServico = sessao.GetRepositorio<LogEntidade>();
            try
            {
                sessao.IniciaTransacao();

                var registro = repositorioEntidade.Retorna(id);

                // A missing record commits the empty transaction and returns null with a message
                // saying the record does not exist.
                if (registro == null)
                {
                    Mensagens.Add(new Exception("Registro não existe!"), HttpStatusCode.InternalServerError);
                    sessao.CommitaTransacao();
                    return null;
                }

                var logServico = GeraLog(registro, token.Login, TipoLog.Exclusao);
                if (logServico != null)
                    repositorioLogServico.Inclui(logServico);

                repositorioEntidade.Exclui(registro);
                // Flush pushes the delete to the database now, so database errors from it, such as
                // a foreign-key violation, are raised before the remote user is touched and land
                // in the catch below.
                sessao.Flush();

                // The local delete and log are committed only after the remote user is deleted, so a
                // remote failure rolls back the local delete.
                if (registro.UsuarioId != 0)
                {
                    var header = new WebHeaderCollection
                    {
                        { "Token", token.TokenString },
                        { "AppAuthId", _appToken }
                    };
                    var resultado = _proxy.Delete<JObject>(_urlAuth + "/api/AuthOld/DeleteUsuario/" + entidade.UsuarioId.ToString(),
                        TipoRequisicaoProxy.Assincrona, TipoRetornoProxy.String, out var mensagens, header);

                    if (resultado == null)
                    {
                        sessao.RollBackTransacao();
                        Mensagens = mensagens as List<Retorno>;
                        return null;
                    }
                }

                sessao.CommitaTransacao();

                return registro;
            }
            catch (Exception ex)
            {
                sessao.RollBackTransacao();
                // An inner message containing "FK" becomes a message saying the record is in use;
                // otherwise the inner exception, or the exception itself when there is none, is reported.
                Mensagens.Add(ex.InnerException != null && ex.InnerException.Message.ToUpper().Contains("FK") ? new Exception("Atenção! Esse Registro está sendo utilizado e não pode ser excluído!") : ex.InnerException ?? ex, HttpStatusCode.InternalServerError);
                return null;
            }
        }

        /// <summary>
        /// These overloads do nothing and return false or null. The ones marked true stop
        /// compilation for calls made through this type, while Altera and SalvaSemLog only produce
        /// warnings.
        /// </summary>
        [System.Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Inclui(Profissional entidade, string loginUsuario) { return false; }
        [System.Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", false)]
        public override bool Altera(Profissional entidade, string loginUsuario) { return false; }
        [System.Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Salva(Profissional entidade, string loginUsuario) { return false; }
        [System.Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override Profissional Exclui(long id, string loginUsuario) { return null; }
        [System.Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override Profissional Merge(Profissional entidade, string loginUsuario) { return null; }
        [System.Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", false)]
        public override bool SalvaSemLog(Profissional entidade) { return false; }
        [System.Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Inclui(string loginUsuario, params Profissional[] entidades) { return false; }
        [System.Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override Profissional Patch(object estrutura, string loginUsuario) { return null; }

        /// <summary>
        /// The mask is stripped from the argument so that a formatted CPF matches the unmasked
        /// value that Valida stores.
        /// </summary>
        public Profissional Retorna(string cpf)
        {
            return Consulta(x => x.Cpf == cpf.RemoveMascara()).FirstOrDefault();
        }

    }
}
