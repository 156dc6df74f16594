/*
 * Manages beneficiary user accounts and the beneficiary-facing queries and PDF documents built on
 * them. Registration checks the input, compares it with the beneficiary data on the operator's
 * convenio, and then creates or updates the account. Create, update and delete change the local
 * row and the account held by the Auth service, all inside one local transaction, and roll the
 * local change back when the Auth call fails. The query and PDF methods work out which card number
 * applies, call the integration, protocol or PDF service, and copy those services' messages into
 * Mensagens. Most failures come back as null or false, with the reason placed in Mensagens.
 */
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao;
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.Utilizacao;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Integracao;
using Pelnerex.LorlaTec.Dominio.Pdf;
using Pelnerex.LorlaTec.Dominio.ViewModels.Pelnerex.Dratarel.Portal.Dominio.ViewModels;
using Pelnerex.Daldaren.Brasil.Ptu.Dominio.Extensoes;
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
    /// <summary>
    /// CRUD service for UsuarioBeneficiario. The Token-based overloads replace the
    /// loginUsuario-based base operations, because those keep no Auth account in step.
    /// </summary>
    public class ServicoUsuarioBeneficiario : ServicoCrud<UsuarioBeneficiario>
    {
        private readonly ServicoBeneficiario _servicoBeneficiario;
        private readonly ServicoConvenio _servicoConvenio;
        private readonly ServicoUsuarioMed _servicoUsuarioMed;
        private readonly IServicoIntegracao _servicoIntegracao;
        private readonly ServicoProtocolo _servicoProtocolo;
        private readonly IProxy _proxy;
        /// <summary>
        /// Sent as the AppAuthId header on every call to the Auth service.
        /// </summary>
        private readonly string _appToken;
        /// <summary>
        /// Base address of the Auth service. Every account call appends an /api/AuthOld/... route
        /// to it.
        /// </summary>
        private readonly string _urlAuth;
        private readonly IServicoPdf _servicoPdf;
        private readonly ServicoBeneficiarioConvenio _servicoBeneficiarioConvenio;
        private readonly ServicoCancelamentoLog _servicoCancelamentoLog;

        public ServicoUsuarioBeneficiario(IRepositorioHelper repositorioHelper,
            ServicoBeneficiario servicoBeneficiario,
            ServicoConvenio servicoConvenio,
            ServicoUsuarioMed servicoUsuarioMed,
            IProxy proxy,
            IServicoIntegracao servicoIntegracao,
            ServicoProtocolo servicoProtocolo,
            IServicoPdf servicoPdf,
            ServicoBeneficiarioConvenio servicoBeneficiarioConvenio,
            ServicoCancelamentoLog servicoCancelamentoLog)
            : base(repositorioHelper)
        {
            _servicoBeneficiario = servicoBeneficiario;
            _servicoConvenio = servicoConvenio;
            _servicoUsuarioMed = servicoUsuarioMed;
            _servicoIntegracao = servicoIntegracao;
            _servicoProtocolo = servicoProtocolo;
            _proxy = proxy;
            // Both Auth settings are copied into fields when the service is built, so this
            // instance keeps using the values that were current at that moment.
            _appToken = ServicoParametro.ParametrosAtuais.AppToken;
            _urlAuth = ServicoParametro.ParametrosAtuais.UrlAuth;
            _servicoBeneficiarioConvenio = servicoBeneficiarioConvenio;
            _servicoCancelamentoLog = servicoCancelamentoLog;
            _servicoPdf = servicoPdf;
        }

        /// <summary>
        /// Delegates to the database function getvaluemapper. It passes the lower-cased order, the
        /// application schema, the lower-cased UsuarioMed table name, the value, and a filter that
        /// keeps only rows whose tipo equals this entity's type name.
        /// </summary>
        public override long GetValueMapper(long value, string order)
        {
            return (long)ExecutaFunctionScalar("select * from public.getvaluemapper(?, ?, ?, ?, ?)", new object[]{
                    order.ToLower(),
                    ServicoParametro.ParametrosAtuais.SchemaApp,
                    typeof(UsuarioMed).Name.ToLower(),
                    value,
                    $"tipo='{typeof(UsuarioBeneficiario).Name}'"
                });
        }

        /// <summary>
        /// Registers or re-registers the holder of a card. The checks run in a fixed order, and the
        /// first failure returns null with a 422 message key. Next the card is matched to the
        /// operator and to the beneficiary's stored CPF and birth date. A card with no account gets
        /// a new one through Inclui. A card that already has an account gets its password and phone
        /// replaced and is saved through Merge.
        /// </summary>
        public UsuarioBeneficiario Registrar(RegistrarUsuarioBeneficiario registrarUsuarioBeneficiario, Token token)
        {
            // The null-conditional here also covers a null request. Every later line can then
            // dereference it safely.
            if (string.IsNullOrWhiteSpace(registrarUsuarioBeneficiario?.NumeroCartao))
            {
                Mensagens.Add(new Exception("menu.registrar.mensagem.erro.numeroCartao.obrigatorio"), (HttpStatusCode)422);
                return null;
            }
            if (!registrarUsuarioBeneficiario.NumeroCartao.IsValidNumeroCartao())
            {
                Mensagens.Add(new Exception("menu.registrar.mensagem.erro.numeroCartao.invalido"), (HttpStatusCode)422);
                return null;
            }
            if (string.IsNullOrWhiteSpace(registrarUsuarioBeneficiario.Cpf))
            {
                Mensagens.Add(new Exception("menu.registrar.mensagem.erro.cpf.obrigatorio"), (HttpStatusCode)422);
                return null;
            }
            if (string.IsNullOrWhiteSpace(registrarUsuarioBeneficiario.DataNascimento))
            {
                Mensagens.Add(new Exception("menu.registrar.mensagem.erro.dataNascimento.obrigatorio"), (HttpStatusCode)422);
                return null;
            }
            // The phone is optional and is checked only when given. The pattern allows a leading
            // plus, digits with dash, dot or space separators, and one parenthesised group, and it
            // must end in a digit.
            if (!string.IsNullOrWhiteSpace(registrarUsuarioBeneficiario.CelularNumero))
                if (!registrarUsuarioBeneficiario.CelularNumero.ValidaTelefone(@"^\+?(\d[\d-. ]+)?(\([\d-. ]+\))?[\d-. ]+\d$"))
                {
                    Mensagens.Add(new Exception("menu.validacoes.telefone"), (HttpStatusCode)422);
                    return null;
                }
            if (string.IsNullOrWhiteSpace(registrarUsuarioBeneficiario.Senha))
            {
                Mensagens.Add(new Exception("menu.registrar.mensagem.erro.senha.obrigatorio"), (HttpStatusCode)422);
                return null;
            }
            // Password and confirmation must match exactly before the strength pattern is applied.
            if (registrarUsuarioBeneficiario.Senha != registrarUsuarioBeneficiario.ConfirmaSenha)
            {
                Mensagens.Add(new Exception("menu.minhaInformacao.mensagem.erro.ao.salvar.senha.diferentes"), (HttpStatusCode)422);
                return null;
            }
            if (!registrarUsuarioBeneficiario.Senha.ValidaSenhaForte(@"[A-Za-z0-9_@./#&+-]{3,}$"))
            {
                Mensagens.Add(new Exception("menu.validacoes.senhaforte"), (HttpStatusCode)422);
                return null;
            }
            // The parse uses the current culture. Any text it cannot parse gives the invalid-date
            // key, not an exception.
            DateTime dataNascimento;
            try
            {
                dataNascimento = DateTime.Parse(registrarUsuarioBeneficiario.DataNascimento);
            }
            catch (Exception)
            {
                Mensagens.Add(new Exception("menu.registrar.mensagem.erro.dataNascimento.invalida"), (HttpStatusCode)422);
                return null;
            }

            // The masks are removed only after validation. Every comparison and lookup below
            // therefore uses bare digits.
            registrarUsuarioBeneficiario.NumeroCartao = registrarUsuarioBeneficiario.NumeroCartao.RemoveMascara();
            registrarUsuarioBeneficiario.Cpf = registrarUsuarioBeneficiario.Cpf.RemoveMascara();

            var convenio = _servicoConvenio.RetornaConvenioDaldaren();

            // The first four characters of the bare card number identify the operator. A card
            // "1234..." yields "1234", which must equal the Daldaren convenio's CodigoDaOperadora.
            string operadora = registrarUsuarioBeneficiario.NumeroCartao.Substring(0, 4);
            if (convenio.CodigoDaOperadora != operadora)
            {
                Mensagens.Add(new Exception("menu.registrar.mensagem.erro.operadora.invalida"), (HttpStatusCode)422);
                return null;
            }

            var beneficiario = _servicoBeneficiario.RetornaDadosAtuaisBeneficiario(registrarUsuarioBeneficiario.NumeroCartao, convenio.Id);
            if (beneficiario is null)
            {
                // The beneficiary service's messages replace this service's messages, so the
                // caller sees why the lookup failed.
                Mensagens = _servicoBeneficiario.Mensagens;
                return null;
            }

            // CPF and birth date must both match the stored beneficiary. Any single mismatch gives
            // one generic key and does not say which field failed.
            if (beneficiario.Cpf != registrarUsuarioBeneficiario.Cpf || beneficiario.DataNascimento != dataNascimento)
            {
                Mensagens.Add(new Exception("menu.registrar.mensagem.erro.beneficiario.invalidos"), (HttpStatusCode)422);
                return null;
            }

            var usuarioBeneficiario = Consulta(x => x.NumeroCartao == registrarUsuarioBeneficiario.NumeroCartao).FirstOrDefault();
            if (usuarioBeneficiario is null)
            {
                // The login is built from the bare card number plus the convenio's e-mail domain.
                // The account name comes from the stored beneficiary, not from the request.
                usuarioBeneficiario = new UsuarioBeneficiario()
                {
                    Nome = beneficiario.Nome,
                    CelularNumero = registrarUsuarioBeneficiario.CelularNumero,
                    Login = registrarUsuarioBeneficiario.NumeroCartao + convenio.RetornaDominioEmail(),
                    NumeroCartao = registrarUsuarioBeneficiario.NumeroCartao,
                    Senha = registrarUsuarioBeneficiario.Senha
                };
                if (!string.IsNullOrWhiteSpace(registrarUsuarioBeneficiario.Tema))
                {
                    usuarioBeneficiario.Tema = registrarUsuarioBeneficiario.Tema;
                }
                // Inclui returns from the method directly, so new accounts never reach the Merge
                // path below.
                if (Inclui(usuarioBeneficiario, token))
                {
                    return usuarioBeneficiario;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                usuarioBeneficiario.Senha = registrarUsuarioBeneficiario.Senha;
                usuarioBeneficiario.CelularNumero = registrarUsuarioBeneficiario.CelularNumero;
            }
            // The unique-phone error is picked out by attribute and key and rewritten into a
            // registration-specific message. Clear discards any other messages first.
            UsuarioBeneficiario retorno = Merge(usuarioBeneficiario, token);
            if (Mensagens.Any(x => x.Atributo.Contains("celularNumero") && x.Mensagem.Contains("menu.validacoes.unique")))
            {
                Mensagens.Clear();
                Mensagens.Add(new Exception("menu.registrar.mensagem.erro.celular.existente"), (HttpStatusCode)422);
            }
            return retorno;
        }

        /// <summary>
        /// Validation hook for this entity. It also normalises the entity in place, removing masks
        /// from phone and card number as a side effect. A missing login stops at once. Other
        /// problems accumulate in Mensagens, and false is returned at the end.
        /// </summary>
        public override bool Valida(UsuarioBeneficiario entidade)
        {
            bool ok = true;

            entidade.CelularNumero = entidade.CelularNumero.RemoveMascara();

            if (string.IsNullOrEmpty(entidade.Login))
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Login).FromPascalToCamelCase(), "Login é obrigatório!");
                return false;
            }

            // A password is required only for new entities (Id 0). On updates an empty password is
            // allowed, and Merge then leaves the Auth password unchanged.
            if (string.IsNullOrWhiteSpace(entidade.Senha) && entidade.Id == 0)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Senha).FromPascalToCamelCase(), "Senha é obrigatória!");
                ok = false;
            }

            entidade.NumeroCartao = entidade.NumeroCartao.RemoveMascara();
            // A card number is optional. When present it must be valid and must not belong to
            // another record. Excluding entidade.Id lets a record keep its own number when it is
            // saved again.
            if (entidade.NumeroCartao != null)
            {
                if (!entidade.NumeroCartao.IsValidNumeroCartao())
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.NumeroCartao).FromPascalToCamelCase(), "Nº do Cartão inválido!");
                    ok = false;

                }

                if (Consulta(x => x.NumeroCartao == entidade.NumeroCartao && x.Id != entidade.Id).Count > 0)
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.NumeroCartao).FromPascalToCamelCase(), "Nº do Cartão já cadastrado!");
                    ok = false;
                }
            }

            return ok;
        }

        /// <summary>
        /// Loads the local record and then fills in the phone and deactivation date from the Auth
        /// account that UsuarioId points to. If the Auth call fails, the method returns null even
        /// though the local row exists.
        /// </summary>
        public UsuarioBeneficiario Retorna(long id, Token token)
        {
            var ret = base.Retorna(id);
            if (ret is null)
            {
                return null;
            }

            var headers = new WebHeaderCollection{
                {"Token", token.TokenString},
                {"AppAuthId", _appToken }
            };

            var retornoContaAuth = _proxy.Get<JObject>($"{_urlAuth}/api/AuthOld/GetUsuario/{ret.UsuarioId}", TipoRequisicaoProxy.Json, TipoRetornoProxy.Json, out IList<Retorno> mensagens, headers);
            if (retornoContaAuth is null)
            {
                // The proxy's messages replace this service's own, so earlier messages are lost.
                Mensagens = mensagens as List<Retorno>;
                return null;
            }

            // Only these two fields come from Auth. Every other value stays as stored locally.
            ret.CelularNumero = (string)retornoContaAuth["celularNumero"];
            ret.DataDesativacao = (DateTime?)retornoContaAuth["dataDesativacao"];

            return ret;
        }

        /// <summary>
        /// Método de Inclusão sobreescrito
        /// Inclusão do UsuarioBeneficiario com sincronismo entre a conta do Dominio.AnMed e do Auth
        /// </summary>
        /// <param name="entidade">Entidade a ser incluída</param>
        /// <returns></returns>
        public bool Inclui(UsuarioBeneficiario entidade, Token token)
        {
            // Validation and timestamps run before any remote call. An invalid entity therefore
            // reaches neither the Auth service nor the database.
            if (!Validacoes(entidade))
            {
                return false;
            }

            entidade.CriadoEm = entidade.CriadoEm ?? DateTime.Now;
            entidade.UltimaAlteracao = DateTime.Now;


            var headers = new WebHeaderCollection
            {
                {"Token", token.TokenString },
                {"AppAuthId", _appToken }
            };

            // The caller's contract is read from Auth to find the profile to attach to the new
            // account.
            var retornoAuthContrato = _proxy.Get<JObject>($"{_urlAuth}/api/AuthOld/GetContrato/{token.ContratoId}", TipoRequisicaoProxy.Json, TipoRetornoProxy.Json, out IList<Retorno> mensagensAuthContrato, headers);
            if (retornoAuthContrato is null)
            {
                Mensagens = mensagensAuthContrato as List<Retorno>;
                return false;
            }

            var contratoPerfis = retornoAuthContrato["perfis"];
            JToken perfilUsuarioBeneficiario = null;
            // The profile whose nome equals "UsuarioBeneficiario" is chosen. If several match, the
            // last one wins. If none match, the payload is sent with a null perfil.
            foreach (var perfil in contratoPerfis)
            {
                if ((string)perfil["nome"] == nameof(UsuarioBeneficiario))
                {
                    perfilUsuarioBeneficiario = perfil;
                }
            }

            var jsonAuth = JObject.FromObject(new
            {
                nome = entidade.Nome,
                celularNumero = entidade.CelularNumero,
                login = entidade.Login,
                senha = entidade.Senha,
                perfis = new JArray(JObject.FromObject(new
                {
                    perfil = perfilUsuarioBeneficiario
                }))
            });

            // Order matters. The local insert runs first, the Auth account is created second, and
            // the returned Auth id is then written back with Altera. A failed Auth post can then
            // roll back the local insert before anything is committed.
            using (var sessao = Repositorio.AbrirSessao())
            {
                var repositorio = sessao.GetRepositorio<UsuarioBeneficiario>();
                var repositorioLogEntidade = sessao.GetRepositorio<LogEntidade>();

                try
                {
                    sessao.IniciaTransacao();

                    repositorio.Inclui(entidade);

                    var retornoAuth = _proxy.Post<JObject>($"{_urlAuth}/api/AuthOld/PostUsuario", TipoRequisicaoProxy.Json, TipoRetornoProxy.Json, jsonAuth, out IList<Retorno> mensagens, headers, TipoSerializacao.Json);
                    if (retornoAuth is null)
                    {
                        sessao.RollBackTransacao();
                        Mensagens = mensagens as List<Retorno>;
                        return false;
                    }

                    // The Auth response's "id" becomes UsuarioId. Retorna, Merge and Exclui use it
                    // to address the Auth account later.
                    entidade.UsuarioId = (long)retornoAuth["id"];
                    repositorio.Altera(entidade);

                    var logEntidade = GeraLog(entidade, token.Login, TipoLog.Inclusao);
                    if (logEntidade != null)
                    {
                        repositorioLogEntidade.Inclui(logEntidade);
                    }

                    sessao.CommitaTransacao();

                    return true;
                }
                catch (Exception ex)
                {
                    sessao.RollBackTransacao();
                    Mensagens.Add(ex, HttpStatusCode.InternalServerError);
                    return false;
                }
            }
        }

        /// <summary>
        /// Método de Merge sobreescrito
        /// Atualização do UsuarioBeneficiario com sincronismo entre a conta do Dominio.AnMed e do Auth
        /// </summary>
        /// <param name="entidade"></param>
        /// <returns></returns>
        public UsuarioBeneficiario Merge(UsuarioBeneficiario entidade, Token token)
        {
            if (!Validacoes(entidade))
            {
                return null;
            }

            entidade.UltimaAlteracao = DateTime.Now;

            var headers = new WebHeaderCollection{
                {"Token", token.TokenString},
                {"AppAuthId", _appToken }
            };
            var retornoAuth = _proxy.Get<JObject>($"{_urlAuth}/api/AuthOld/GetUsuario/{entidade.UsuarioId}", TipoRequisicaoProxy.Json, TipoRetornoProxy.Json, out IList<Retorno> mensagensAuth, headers);
            if (retornoAuth is null)
            {
                Mensagens = mensagensAuth as List<Retorno>;
                return null;
            }

            retornoAuth["nome"] = entidade.Nome;
            retornoAuth["login"] = entidade.Login;
            retornoAuth["celularNumero"] = entidade.CelularNumero;
            retornoAuth["dataDesativacao"] = entidade.DataDesativacao;
            // An empty password leaves the Auth password unchanged, which matches the update rule
            // in Valida.
            if (!string.IsNullOrWhiteSpace(entidade.Senha))
            {
                retornoAuth["senha"] = entidade.Senha;
            }

            using (var sessao = Repositorio.AbrirSessao())
            {
                var repositorio = sessao.GetRepositorio<UsuarioBeneficiario>();
                var repositorioLogEntidade = sessao.GetRepositorio<LogEntidade>();
                try
                {
                    // The local merge and its log run before the PUT. A failed PUT rolls both
                    // back, so the local row changes only when Auth accepts the change.
                    sessao.IniciaTransacao();

                    repositorio.Merge(entidade);
                    var logEntidade = GeraLog(entidade, token.Login, TipoLog.Alteracao);
                    if (logEntidade != null)
                    {
                        repositorioLogEntidade.Inclui(logEntidade);
                    }

                    var retornoAuthAlterar = _proxy.Put<JObject>($"{_urlAuth}/api/AuthOld/PutUsuario", TipoRequisicaoProxy.Json, TipoRetornoProxy.Json, retornoAuth, out IList<Retorno> mensagensAuthAlterar, headers, TipoSerializacao.Json);
                    if (retornoAuthAlterar is null)
                    {
                        sessao.RollBackTransacao();
                        Mensagens = mensagensAuthAlterar as List<Retorno>;
                        return null;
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



        }

        /// <summary>
        /// Exclusão do UsuarioBeneficiario com sincronismo entre a conta do Dominio.AnMed e do Auth
        /// </summary>
        /// <param name="id">Id do registro a ser excluído</param>
        /// <param name="token">token do usuario logado</param>
        /// <returns></returns>
        public UsuarioBeneficiario Exclui(long id, Token token)
        {
            // Clear starts a fresh message list, so earlier messages cannot leak into a delete
            // result.
            Mensagens.Clear();
            // This read happens outside the session, only to obtain the UsuarioId used for the
            // Auth delete further down.
            var usuarioBeneficiario = Retorna(id);

            using (var sessao = Repositorio.AbrirSessao())
            {
                var repositorio = sessao.GetRepositorio<UsuarioBeneficiario>();
                var repositorioLogEntidade = sessao.GetRepositorio<LogEntidade>();
                try
                {
                    sessao.IniciaTransacao();
                    var retorno = repositorio.Retorna(id);
                    // When the record is missing there is nothing to undo, so the empty
                    // transaction is committed and the message is returned.
                    if (retorno is null)
                    {
                        Mensagens.Add(new Exception("Registro não existe!"), HttpStatusCode.InternalServerError);
                        sessao.CommitaTransacao();
                        return null;
                    }

                    var logEntidade = GeraLog(retorno, token.Login, TipoLog.Exclusao);
                    if (logEntidade != null)
                    {
                        repositorioLogEntidade.Inclui(logEntidade);
                    }

                    // Flush sends the delete to the database before the Auth account is removed. A
                    // constraint error such as a foreign key is raised here and rolled back, and
                    // the remote account stays untouched.
                    repositorio.Exclui(retorno);
                    sessao.Flush();

                    var headers = new WebHeaderCollection{
                        {"Token", token.TokenString},
                        {"AppAuthId", _appToken }
                    };
                    var retornoContaAuth = _proxy.Delete<JObject>($"{_urlAuth}/api/AuthOld/DeleteUsuario/{usuarioBeneficiario.UsuarioId}", TipoRequisicaoProxy.Json, TipoRetornoProxy.Json, out IList<Retorno> mensagens, headers);
                    if (retornoContaAuth is null)
                    {
                        sessao.RollBackTransacao();
                        Mensagens = mensagens as List<Retorno>;
                        return null;
                    }

                    sessao.CommitaTransacao();
                    return retorno;
                }
                catch (Exception ex)
                {
                    sessao.RollBackTransacao();
                    // An inner exception whose message contains "FK", in any case, is replaced by
                    // a friendly "record in use" message. Otherwise the inner exception is
                    // reported when one exists, and the outer one when not.
                    Mensagens.Add((ex.InnerException != null
                        && ex.InnerException.Message.ToUpper().Contains("FK")
                            ? new Exception("Atenção! Esse Registro está sendo utilizado e não pode ser excluído!")
                            : ex.InnerException ?? ex), HttpStatusCode.InternalServerError);
                    return null;
                }
            }
        }

        /// <summary>
        /// Finds the card to query from the caller's user type. Administrador and UsuarioOperadora
        /// must supply a valid card. A beneficiary always uses its own card, whatever cartao holds.
        /// Any other type gets an empty list and no message. Every failure returns an empty list,
        /// never null.
        /// </summary>
        public IList<Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Boleto.BoletoAberto> ConsultaBoletosAbertos(long usuarioId, string cartao)
        {
            var usuario = _servicoUsuarioMed.Consulta(x => x.UsuarioId == usuarioId).FirstOrDefault();
            if (usuario is null)
            {
                Mensagens.Add("Usuário não encontrado");
                return new List<Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Boleto.BoletoAberto>();
            }

            string cartaoConsulta = null;
            switch (usuario.Tipo)
            {
                case nameof(Administrador):
                case nameof(UsuarioOperadora):
                    // The "undefined" check also rejects any card text containing that
                    // placeholder, which a client sends when no value was set.
                    if (cartao is null || cartao.Contains("undefined"))
                    {
                        Mensagens.Add("Informe número do cartão do beneficiário!");
                        return new List<Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Boleto.BoletoAberto>();
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(cartao) || !cartao.IsValidNumeroCartao())
                        {
                            Mensagens.Add("Número do cartão inválido");
                            return new List<Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Boleto.BoletoAberto>();
                        }
                        else
                            cartaoConsulta = cartao.RemoveMascara();
                    }
                    break;
                case nameof(UsuarioBeneficiario):
                    cartaoConsulta = (usuario as UsuarioBeneficiario).NumeroCartao;
                    break;
                default:
                    return new List<Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Boleto.BoletoAberto>();

            }

            var convenioDaldaren = _servicoConvenio.RetornaConvenioDaldaren();
            var retorno = _servicoIntegracao.ConsultaBoletosAbertos(cartaoConsulta, null, string.Empty, convenioDaldaren);
            // An empty result counts as an error and is reported with status 500, still returning
            // an empty list.
            if (retorno.Count == 0)
            {
                Mensagens.Add(new Exception("Não existem boletos em aberto!"), HttpStatusCode.InternalServerError);
                return new List<Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Boleto.BoletoAberto>();
            }
            return retorno;
        }

        /// <summary>
        /// Variant for a caller known to be a beneficiary. It uses only the account's own card and
        /// returns the integration result unchanged, even when that result is empty.
        /// </summary>
        public IList<Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Boleto.BoletoAberto> ConsultaBoletosAbertos(long usuarioId)
        {
            var usuarioBeneficiario = Consulta(x => x.UsuarioId == usuarioId).FirstOrDefault();
            if (usuarioBeneficiario is null)
            {
                Mensagens.Add("Usuário não encontrado");
                return new List<Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Boleto.BoletoAberto>();
            }
            var convenioDaldaren = _servicoConvenio.RetornaConvenioDaldaren();
            return _servicoIntegracao.ConsultaBoletosAbertos(usuarioBeneficiario.NumeroCartao, null, string.Empty, convenioDaldaren);
        }

        public Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Boleto.Boleto ConsultaDadosImpressaoBoleto(Convenio convenio, string numeroTitulo, string codigoPessoa, string dataVencimento)
        {
            var retorno = _servicoIntegracao.ConsultaDadosImpressaoBoleto(convenio, numeroTitulo, codigoPessoa, dataVencimento);
            // Integration messages replace this service's messages only when there are any. When
            // there are none, existing messages are kept.
            if (_servicoIntegracao.Mensagens.Any())
                Mensagens = _servicoIntegracao.Mensagens;
            return retorno;
        }

        public Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Ir.RespostaIR ConsultaDemonstrativoIrWs(DateTime anoCalendario, string numerocartao, Convenio convenio)
        {
            var retorno = _servicoIntegracao.ConsultaDemonstrativoIr(anoCalendario, numerocartao, string.Empty, convenio);
            if (_servicoIntegracao.Mensagens.Any())
                Mensagens = _servicoIntegracao.Mensagens;

            return retorno;
        }

        /// <summary>
        /// Reserves the next protocol number for the convenio before the request is sent, so the
        /// integration receives it. Only after success are the protocol and the cancellation log
        /// recorded. Integration messages are copied whether the call succeeded or not.
        /// </summary>
        public bool SolicitacaoCancelamentoPlano(Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.CancelamentoPlano.CancelamentoPlano cancelamentoPlano, Token token)
        {
            var convenio = _servicoConvenio.RetornaConvenioDaldaren();
            var usuario = _servicoUsuarioMed.RetornaPorAuthUsuarioId(token.UsuarioId);
            cancelamentoPlano.NumeroProtoloco = _servicoProtocolo.RetornaProximoNumeroProtocolo(convenio.Id);
            var retorno = _servicoIntegracao.SolicitacaoCancelamentoPlano(convenio, cancelamentoPlano);
            if (retorno)
            {
                _servicoProtocolo.IncluirSolicitacaoCancelamento(convenio, cancelamentoPlano, token.Login);
                _servicoCancelamentoLog.Inclui(usuario, cancelamentoPlano);
            }
            if (_servicoIntegracao.Mensagens.Any())
                Mensagens = _servicoIntegracao.Mensagens;

            return retorno;
        }

        /// <summary>
        /// All eight overrides are marked Obsolete with error set, so compiling a call to them on
        /// this type fails. Each body does nothing and returns false or null.
        /// </summary>
        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Inclui(UsuarioBeneficiario entidade, string loginUsuario)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Altera(UsuarioBeneficiario entidade, string loginUsuario)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Salva(UsuarioBeneficiario entidade, string loginUsuario)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override UsuarioBeneficiario Exclui(long id, string loginUsuario)
        {
            return null;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override UsuarioBeneficiario Merge(UsuarioBeneficiario entidade, string loginUsuario)
        {
            return null;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool SalvaSemLog(UsuarioBeneficiario entidade)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override bool Inclui(string loginUsuario, params UsuarioBeneficiario[] entidades)
        {
            return false;
        }

        [Obsolete("Método Obsoleto, utilizar o método com o mesmo nome mas passando o Token", true)]
        public override UsuarioBeneficiario Patch(dynamic estrutura, string loginUsuario)
        {
            return null;
        }

        #region Serviços que chamam ServicoIntegração

        /// <summary>
        /// Consulta os dados cadastrais do usuario informado, que deve ser um beneficiario
        /// </summary>
        /// <param name="token">token com os dados do usuario que está logado</param>
        /// <param name="convenio">convenio do usuario</param>
        /// <returns>verdadeiro se os dados forem encontrados, devolvidos em beneficiarioUtilizacao</returns>
        public bool RetornaDadosCadastrais(Token token, Convenio convenio, out BeneficiarioUtilizacao beneficiarioUtilizacao, out bool podePesquisar)
        {
            beneficiarioUtilizacao = null;
            podePesquisar = true;

            if (_servicoUsuarioMed.ValidaTipoUsuario(token.UsuarioId, nameof(UsuarioBeneficiario), out UsuarioMed usuario))
            {
                podePesquisar = false;
                var beneficiario = usuario as UsuarioBeneficiario;
                if (beneficiario is null)
                {
                    return false;
                }
                var respostaCadastrais = _servicoIntegracao.RetornaDadosCadastraisBeneficiario(beneficiario.NumeroCartao, convenio);
                beneficiarioUtilizacao = respostaCadastrais.Item as BeneficiarioUtilizacao;
                if (beneficiarioUtilizacao != null)
                    return true;

                var erro = respostaCadastrais.Item as Erro;
                // When Item is neither type, erro is null, and the exception is built with a null
                // message.
                Mensagens.Add(new Exception(erro?.DescricaoCompleta()), HttpStatusCode.InternalServerError);
                return false;
            }

            return false;
        }

        /// <summary>
        /// Same lookup for an explicit card number, with no check on the caller's type.
        /// </summary>
        public bool RetornaDadosCadastrais(string numeroCartao, Convenio convenio, out BeneficiarioUtilizacao beneficiarioUtilizacao)
        {
            var respostaCadastrais = _servicoIntegracao.RetornaDadosCadastraisBeneficiario(numeroCartao, convenio);
            beneficiarioUtilizacao = respostaCadastrais.Item as BeneficiarioUtilizacao;
            if (beneficiarioUtilizacao != null)
                return true;

            var erro = respostaCadastrais.Item as Erro;
            Mensagens.Add(new Exception(erro?.DescricaoCompleta()), HttpStatusCode.InternalServerError);
            return false;
        }

        /// <summary>
        /// Consulta os dados de utilização do usuario informado, que deve ser um beneficiario
        /// </summary>
        /// <param name="token">token com os dados do usuario que etá logado</param>
        /// <param name="convenio">convenio do usuario logado</param>
        /// <returns>verdadeiro se os dados forem encontrados, devolvidos em beneficiarioUtilizacao</returns>
        public bool RetornaDadosUtilizacaoBeneficiario(Token token, Convenio convenio, int ano, bool somenteGuiasValoradas, out BeneficiarioUtilizacao beneficiarioUtilizacao)
        {
            // Only beneficiary callers get data, for their own card. Any other caller gets false
            // and no message.
            beneficiarioUtilizacao = null;

            if (_servicoUsuarioMed.ValidaTipoUsuario(token.UsuarioId, nameof(UsuarioBeneficiario), out UsuarioMed usuario))
            {
                var beneficiario = usuario as UsuarioBeneficiario;
                return GetDadosUtilizacao(beneficiario?.NumeroCartao, convenio, ano, somenteGuiasValoradas, out beneficiarioUtilizacao);
            }
            return false;
        }

        public bool RetornaDadosUtilizacaoBeneficiario(string numeroCartao, Convenio convenio, int ano, bool somenteGuiasValoradas, out BeneficiarioUtilizacao beneficiarioUtilizacao)
        {
            beneficiarioUtilizacao = null;
            return GetDadosUtilizacao(numeroCartao, convenio, ano, somenteGuiasValoradas, out beneficiarioUtilizacao);
        }

        /// <summary>
        /// Shared body of the utilisation overloads. It returns true with the data, or false with
        /// the integration's Erro description in Mensagens.
        /// </summary>
        private bool GetDadosUtilizacao(string numeroCartao, Convenio convenio, int ano, bool somenteGuiasValoradas, out BeneficiarioUtilizacao beneficiarioUtilizacao)
        {
            var respostaUtilizacao = _servicoIntegracao.RetornaDadosUtilizacaoBeneficiario(numeroCartao, convenio, ano, somenteGuiasValoradas);
            beneficiarioUtilizacao = respostaUtilizacao.Item as BeneficiarioUtilizacao;
            if (beneficiarioUtilizacao != null)
                return true;

            var erro = respostaUtilizacao.Item as Erro;
            Mensagens.Add(new Exception(erro?.DescricaoCompleta()), HttpStatusCode.InternalServerError);
            return false;
        }

        public bool RetornaDadosUtilizacaoBeneficiario(string numeroCartao, Convenio convenio, out BeneficiarioUtilizacao beneficiarioUtilizacao, int ano)
        {
            beneficiarioUtilizacao = null;
            return GetDadosUtilizacao(numeroCartao, convenio, ano, false, out beneficiarioUtilizacao);
        }

        /// <summary>
        /// Fetches the beneficiary's valued guides for the year and picks the first expense group
        /// whose Descricao contains tipoDespesa in any case. For example "consulta" matches
        /// "CONSULTAS". If the utilisation lookup itself fails, despesas stays null and is handed
        /// to the PDF service as is.
        /// </summary>
        public byte[] GerarDadosUtilizacaoPdf(Token token, string tipoDespesa, int ano, out string titulo)
        {
            Despesas despesas = null;
            titulo = string.Empty;
            var convenio = _servicoConvenio.RetornaConvenioDaldaren();
            if (RetornaDadosUtilizacaoBeneficiario(token, convenio, ano, true, out BeneficiarioUtilizacao beneficiarioUtilizacao))
            {
                despesas = beneficiarioUtilizacao.Despesas?.FirstOrDefault(x => x.Descricao.ToUpper().Contains(tipoDespesa.ToUpper()));
                if (despesas is null)
                {
                    Mensagens.Add(new Exception("Nenhum dado encontrado!"), HttpStatusCode.InternalServerError);
                    return null;
                }
            }

            return _servicoPdf.GerarDadosUtilizacaoPdf(despesas, convenio, out titulo);
        }

        public bool GerarDadosCadastraisPdf(string numeroCartao, out byte[] pdfByteArray)
        {
            var convenio = _servicoConvenio.RetornaConvenioDaldaren();
            // The lookup's result is not checked. When it fails, the PDF service receives a null
            // beneficiary and its own messages decide the outcome.
            RetornaDadosCadastrais(numeroCartao, convenio, out BeneficiarioUtilizacao beneficiario);
            var retorno = _servicoPdf.GerarDadosCadastraisPdf(beneficiario, convenio, out pdfByteArray);
            if (!retorno)
            {
                Mensagens.AddRange(_servicoPdf.Mensagens);
            }
            return retorno;
        }

        /// <summary>
        /// anoCalendario is parsed with DateTime.Parse, so text that does not parse throws from
        /// here. Problems with the user or the card do not stop the method. They are stored in
        /// mensagemUsuario, and the PDF is still generated, carrying that text. A user type outside
        /// the three handled returns false with no message.
        /// </summary>
        public bool GerarDemonstrativoIrPdf(long usuarioId, string anoCalendario, string cartaoBeneficiario, out byte[] pdfByteArray)
        {
            pdfByteArray = null;
            DateTime parsedAnoCalendario = DateTime.Parse(anoCalendario);
            var convenio = _servicoConvenio.RetornaConvenioDaldaren();
            var usuario = _servicoUsuarioMed.Consulta(x => x.UsuarioId == usuarioId).FirstOrDefault();
            string mensagemUsuario = null;
            if (usuario is null)
            {
                mensagemUsuario = "USUÁRIO NÃO ENCONTRADO OU INVÁLIDO!";
            }
            else
            {
                switch (usuario.Tipo)
                {
                    case nameof(Administrador):
                    case nameof(UsuarioOperadora):
                        if (cartaoBeneficiario is null
                            || string.IsNullOrEmpty(cartaoBeneficiario)
                            || !cartaoBeneficiario.IsValidNumeroCartao())
                        {
                            mensagemUsuario = "NÚMERO CARTÃO BENEFICIÁRIO INVÁLIDO!";
                        }
                        else
                        {
                            // Staff-supplied cards are unmasked here. A beneficiary's own stored
                            // card is already bare.
                            cartaoBeneficiario = cartaoBeneficiario.RemoveMascara();
                        }
                        break;
                    case nameof(UsuarioBeneficiario):
                        cartaoBeneficiario = (usuario as UsuarioBeneficiario).NumeroCartao;
                        break;
                    default:
                        return false;

                }
            }

            // The IR query runs even when mensagemUsuario is set, and then uses whatever card
            // value is current at that point.
            var respostaIr = ConsultaDemonstrativoIrWs(parsedAnoCalendario, cartaoBeneficiario, convenio);

            var retorno = _servicoPdf.GerarDemonstrativoIrPdf(parsedAnoCalendario, convenio, null, respostaIr, mensagemUsuario, out pdfByteArray);
            if (!retorno)
            {
                Mensagens.AddRange(_servicoPdf.Mensagens);
            }
            return retorno;
        }

        /// <summary>
        /// Builds a boleto PDF from the integration's print data. A due date different from the
        /// original is allowed only when the boleto permits recalculation and the date falls inside
        /// the allowed window.
        /// </summary>
        public bool GerarBoletoPdf(string numeroTitulo, string codigoNaOperadora, string dataVencimento, out byte[] pdfByteArray)
        {
            pdfByteArray = null;
            var convenio = _servicoConvenio.RetornaConvenioDaldaren();
            var dadosImpressao = ConsultaDadosImpressaoBoleto(convenio, numeroTitulo, codigoNaOperadora, dataVencimento);
            if (dadosImpressao is null)
            {
                Mensagens.Add("Não foi possível obter dados do boleto!");
                return false;
            }
            var dados = dadosImpressao.DadosBoleto;

            if (dataVencimento != dados.DataVencimentoOriginal)
            {
                if (!dados.PodeRecalculaVencimento())
                {
                    Mensagens.Add("Data de Vencimento Inválida!");
                    return false;
                }
                // Quotes are stripped before parsing. The window runs from the original date to
                // QuantidadeDias days after it. With an original of 10/01 and 5 days, dates from
                // 10/01 to 15/01 pass, while 09/01 and 16/01 are rejected.
                DateTime desejada = DateTime.Parse(dataVencimento.Replace("\"", string.Empty));
                DateTime original = DateTime.Parse(dados.DataVencimentoOriginal.Replace("\"", string.Empty));
                var maximo = original.AddDays(Convert.ToDouble(dados.QuantidadeDias));
                if (desejada < original || desejada > maximo)
                {
                    Mensagens.Add("Data de Vencimento Inválida!");
                    return false;
                }
            }

            var cedente = dadosImpressao.DadosCedente;
            var sacado = dadosImpressao.DadosSacado;
            // Messages are split by LocalBoleto, ignoring case: "pagador" for the payer section
            // and "compensacao" for the compensation section. A null message list becomes two
            // empty lists.
            var mensagem = dadosImpressao.MensagensBoleto?.Where(x => x.LocalBoleto.ToLower() == "pagador");
            var mensagemCompensacao = dadosImpressao.MensagensBoleto?.Where(x => x.LocalBoleto.ToLower() == "compensacao");

            var retorno = _servicoPdf.GerarBoletoPdf(convenio, cedente, sacado, dados, new List<Dratarel.Integracao.ViewModels.Integracao.Boleto.MensagensBoleto>(mensagem ?? Enumerable.Empty<Dratarel.Integracao.ViewModels.Integracao.Boleto.MensagensBoleto>()), new List<Dratarel.Integracao.ViewModels.Integracao.Boleto.MensagensBoleto>(mensagemCompensacao ?? Enumerable.Empty<Dratarel.Integracao.ViewModels.Integracao.Boleto.MensagensBoleto>()), out pdfByteArray);
            if (!retorno)
            {
                Mensagens.AddRange(_servicoPdf.Mensagens);
            }
            return retorno;
        }

        /// <summary>
        /// The beneficiary is found by the Auth user id in the token. Only the year of
        /// anoCalendario is used.
        /// </summary>
        public bool GerarQuitacaoPdf(Token auth, DateTime anoCalendario, out byte[] pdfByteArray)
        {
            pdfByteArray = null;
            var beneficiario = Consulta(x => x.UsuarioId == auth.UsuarioId).FirstOrDefault();
            if (beneficiario is null)
            {
                Mensagens.Add(new Exception("Beneficiário não encontrado!"), HttpStatusCode.InternalServerError);
                return false;
            }

            var convenio = _servicoConvenio.RetornaConvenioDaldaren();
            bool retorno;
            // This result is overwritten by the PDF call. A failed debt query therefore surfaces
            // only through the PDF service's outcome.
            retorno = _servicoBeneficiario.ConsultaQuitacaoDebitos(convenio, beneficiario.NumeroCartao, anoCalendario.Year, out Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.QuitacaoDebito.RespostaQuitacaoDebito respostaQuitacao);

            var beneficiarioConvenio = _servicoBeneficiarioConvenio.RetornaCartao(beneficiario.NumeroCartao);

            retorno = _servicoPdf.GerarQuitacaoPdf(convenio, beneficiarioConvenio, anoCalendario.Year, respostaQuitacao, out pdfByteArray);
            if (!retorno)
            {
                // A failure here adds one generic message and does not copy the PDF service's
                // messages.
                Mensagens.Add("Não foi possível obter dados da quitação!");
                return false;
            }
            return retorno;
        }

        #endregion Serviços que chamam ServicoIntegração
    }
}
