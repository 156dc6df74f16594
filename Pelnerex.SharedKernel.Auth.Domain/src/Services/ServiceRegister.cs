/*
 * Registers a customer for an app within one database transaction. It finds the client by document
 * number or creates one, then creates a contract or reopens an expired one, and finds the user by
 * login or creates one with a random password. It links the user to the contract's lowest-Id
 * profile and creates the contract's database before committing. After the commit it sends welcome
 * email and SMS and a support notice, and failures there are only reported. Any failure inside the
 * transaction rolls back, emails translated errors to support and is rethrown as
 * ValidatorException. A separate method posts a hashed Facebook Pixel registration event.
 */
namespace Pelnerex.SharedKernel.Auth.Domain.Services;

public class ServiceRegister(IHelperRepository helperRepository
    , ServiceClienteAuth serviceCliente
    , ServiceContratoAuth serviceContratoAuth
    , ServiceUsuarioAuth serviceUsuarioAuth
    , ITokenProvider tokenProvider
    , ServiceContratoHistoricoAuth serviceContratoHistoricoAuth
    , AppSettings appSettings
    , ITokenGenerator tokenGenerator
    , ServiceTraducao serviceTraducao
    , IProxyEmail proxyEmail
    , IProxySms proxySms)
{
    private readonly IHelperRepository _helperRepository = helperRepository;
    private readonly ServiceClienteAuth _serviceClienteAuth = serviceCliente;
    private readonly ServiceContratoAuth _serviceContratoAuth = serviceContratoAuth;
    private readonly ServiceUsuarioAuth _serviceUsuarioAuth = serviceUsuarioAuth;
    private readonly ITokenProvider _tokenProvider = tokenProvider;
    private readonly ServiceContratoHistoricoAuth _serviceContratoHistoricoAuth = serviceContratoHistoricoAuth;
    private readonly AppSettings _appSettings = appSettings;
    private readonly ITokenGenerator _tokenGenerator = tokenGenerator;
    private readonly ServiceTraducao _serviceTraducao = serviceTraducao;
    private readonly IProxyEmail _proxyEmail = proxyEmail;
    private readonly IProxySms _proxySms = proxySms;

    /// <summary>
    /// Collects outcome messages for the caller; Register adds a success entry only at its very end
    /// and no method here clears the list, so reusing one instance accumulates entries.
    /// </summary>
    public List<MessageDto> Messages { get; set; } = [];

    /// <summary>
    /// Returns the new user-profile link; the permission, user-count and history steps run only
    /// after a successful commit and sit outside any transaction or error email.
    /// </summary>
    public async Task<UsuarioPerfilAuth> Register(long appAuthId, RegisterRequest register)
    {
        // Declared before the try so the post-commit steps can use the contract; isNewContrato
        // decides whether a history entry is created.
        ContratoAuth? contrato = null;
        bool isNewContrato = false;
        using ISessionRepository session = _helperRepository.OpenSession(_tokenProvider.GetConnectionAuth());
        // Runs before the try, so an exception from loading the app or from ValidaSmtp leaves the
        // method directly, with no rollback and no error email, since ErroRegistrar needs appAuth.
        AppAuth appAuth = await session.GetRepository<AppAuth>().Get(appAuthId);
        EmailHelper.ValidaSmtp(appAuth.Smtp);
        IRepository<ClienteAuth> repoCliente = session.GetRepository<ClienteAuth>();
        IRepository<LogEntidade> repoLog = session.GetRepository<LogEntidade>();
        IRepository<PlanoAuth> repoPlano = session.GetRepository<PlanoAuth>();
        IRepository<ContratoAuth> repoContrato = session.GetRepository<ContratoAuth>();
        IRepository<UsuarioAuth> repoUsuario = session.GetRepository<UsuarioAuth>();
        IRepository<UsuarioPerfilAuth> repoUsuarioPerfil = session.GetRepository<UsuarioPerfilAuth>();
        UsuarioPerfilAuth usuarioPerfilAuth;
        try
        {
            // Every insert and update below shares this transaction until the commit after
            // CreateDatabase.
            session.StartTransaction();
            // Pesquisa o cliente
            ClienteAuth? cliente = await repoCliente.Get(x => x.CnpjCpf == register.CnpjCpf);

            // Se não encontrou o cliente, grava ele novo
            if (cliente == null)
            {
                // A missing client is built from the request and validated as an Add before
                // insert; a failed validation throws ValidatorException, caught below to roll
                // back.
                cliente = new ClienteAuth(register);
                cliente.AddInverseReferences();
                ValidatorResult validResult = await new ValidatorClienteAuth()
                {
                    Service = _serviceClienteAuth
                }.Validate(cliente
                    , ValidationTypes.Add);
                if (!validResult.IsValid)
                {
                    throw new ValidatorException(validResult.Errors);
                }

                cliente.DataInclusao = DateTime.Now;
                await repoCliente.Insert(cliente);
                LogEntidade? logCliente = _serviceContratoAuth.GeraLog(cliente, register.Login, TipoLog.Insert);
                // GeraLog may return null, in which case no log row is written; the same pattern
                // repeats for every entity.
                if (logCliente != null) await repoLog.Insert(logCliente);
            }

            // Pesquisa no repo o plano, caso venha nas configurações
            PlanoAuth? plano = null;
            // The plan is optional; without PlanoAuthId the contract is built with a null plan.
            if (register.PlanoAuthId.HasValue)
            {
                plano = await repoPlano.Get(register.PlanoAuthId.Value);
            }

            // Pesquia no repo o contrato
            contrato = await repoContrato.Get(x => x.AppAuth.Id == appAuth.Id && x.ClienteAuth.Id == cliente.Id);

            // Se nao achar o contrato, criar um novo e sair da validação de contrato
            if (contrato == null)
            {
                // Cria o contrato de acordo com a requisição
                contrato = new ContratoAuth(appAuth, cliente, register.Perfis, plano);
                contrato.AddInverseReferences();
                ValidatorResult validResult = await new ValidatorContratoAuth()
                {
                    Service = _serviceContratoAuth
                }.Validate(contrato
                    , ValidationTypes.Add);
                if (!validResult.IsValid)
                {
                    throw new ValidatorException(validResult.Errors);
                }

                // Only reached when no contract exists for this app and client pair.
                contrato.DataInclusao = DateTime.Now;
                await repoContrato.Insert(contrato);
                // Set only here, so a reopened contract gets no new history entry after commit.
                isNewContrato = true;
                LogEntidade? logContrato = _serviceContratoAuth.GeraLog(contrato, register.Login, TipoLog.Insert);
                if (logContrato != null) await repoLog.Insert(logContrato);
            }
            else
            {
                // se tiver achado, valida se o mesmo contrato já esta vigente
                if (!contrato.Periodo.Fim.HasValue
                    || contrato.Periodo.Fim > DateTime.Now)
                {
                    // An existing contract blocks registration when it is open-ended (Fim null) or
                    // ends later than now; one whose Fim was yesterday falls through and is
                    // reopened.
                    throw new ValidatorException("validation.contratoAuth.duplicado");
                }
                // reabre o contrato a partir de agora e tenta gravar, caso ocorra erro, o rollback volta tudo
                contrato.Periodo = new Periodo(DateTime.Now, null);
                // Reopening starts a fresh period now with no end, marks the status as
                // ModificadoPelaAdministracao and updates the same row rather than inserting.
                contrato.DataAlteracao = DateTime.Now;
                contrato.StatusContrato = StatusContratoAuth.ModificadoPelaAdministracao;
                await repoContrato.Update(contrato);
                LogEntidade? logContrato = _serviceContratoAuth.GeraLog(contrato, register.Login, TipoLog.Update);
                if (logContrato != null) await repoLog.Insert(logContrato);
            }

            // Mapeia o perfil Default pelo que foi enviado na requisição
            long perfilIdMin = contrato.Perfis.Min(x => x.Id);
            // The default profile is the contract's profile with the smallest Id, so Ids {7, 3, 9}
            // give 3; an empty Perfis makes Min throw, which the general catch turns into a
            // rollback with validation.registrar.error.
            PerfilAuth perfilDefault = contrato.Perfis.FirstOrDefault(x => x.Id == perfilIdMin)!;
            // Pesquisa o usuario na base
            UsuarioAuth? usuarioAuth = await repoUsuario.Get(x => x.Login.ToLower() == register.Login.ToLower());
            // Stays null when the user already exists (login matched case-insensitively);
            // BoasVindas uses that to pick the template and the {senha} tag.
            string? senha = null;
            if (usuarioAuth == null)
            {
                // Se nao achou, deve criar um novo
                // primeiro gera uma senha aleatoria com 6 caracteres
                senha = CryptoHelper.NewPasswordRandom(6);
                // The plain generated password is passed both to the user constructor and, later,
                // to the email and SMS tags.
                usuarioAuth = new UsuarioAuth(register, senha);
                usuarioAuth.AddInverseReferences();
                ValidatorResult validResult = await new ValidatorUsuarioAuth()
                {
                    Service = _serviceUsuarioAuth
                }.Validate(usuarioAuth
                    , ValidationTypes.Add);
                if (!validResult.IsValid)
                {
                    throw new ValidatorException(validResult.Errors);
                }

                usuarioAuth.DataInclusao = DateTime.Now;
                await repoUsuario.Insert(usuarioAuth);
                LogEntidade? logUsuario = _serviceContratoAuth.GeraLog(usuarioAuth, register.Login, TipoLog.Insert);
                if (logUsuario != null) await repoLog.Insert(logUsuario);
            }

            // Cria o relacionamento do usuario com o perfil
            usuarioPerfilAuth = new UsuarioPerfilAuth(usuarioAuth, perfilDefault);
            // Always inserted, even for an existing user, who thereby gains this contract's
            // default profile.
            await repoUsuarioPerfil.Insert(usuarioPerfilAuth);
            LogEntidade? logUsuarioPerfil = _serviceContratoAuth.GeraLog(usuarioPerfilAuth, register.Login, TipoLog.Insert);
            if (logUsuarioPerfil != null) await repoLog.Insert(logUsuarioPerfil);

            // Cria o database
            await _serviceContratoAuth.CreateDatabase(contrato);
            // Committed only after CreateDatabase returns, so an exception from database creation
            // rolls back every entity written above.
            session.CommitTransaction();
            try
            {
                // Runs after the commit in its own try; a failure here is emailed to support, but
                // the registration stands and Register carries on. senha may be null for an
                // existing user.
                BoasVindas(usuarioPerfilAuth, senha!);
            }
            catch (Exception exBoasVindas)
            {
                List<ValidatorError> errorsBoasVindas = [new ValidatorError("validation.registrar.error", exBoasVindas.Message)];
                await ErroRegistrar(appAuth, register, errorsBoasVindas);
            }
        }
        catch (ValidatorException ex)
        {
            // Rolls back, reports and rethrows a new exception with the same errors; if
            // ErroRegistrar itself throws, that exception escapes instead.
            session.RollBackTransaction();
            await ErroRegistrar(appAuth, register, ex.Errors);
            throw new ValidatorException(ex.Errors);
        }
        catch (SmtpException)
        {
            // An SmtpException from anywhere in the transaction is reported as the single error
            // key validation.emailInvalido.
            session.RollBackTransaction();
            List<ValidatorError> errors = [new ValidatorError("validation.emailInvalido")];
            await ErroRegistrar(appAuth, register, errors);
            throw new ValidatorException(errors);
        }
        catch (Exception ex)
        {
            session.RollBackTransaction();
            // Any other failure carries its exception message as the error detail.
            List<ValidatorError> errors = [new ValidatorError("validation.registrar.error", ex.Message)];
            await ErroRegistrar(appAuth, register, errors);
            throw new ValidatorException(errors);
        }
        // contrato is non-null here because every path that reaches this line assigned it;
        // exceptions from these three calls propagate unwrapped with the registration already
        // committed.
        await _serviceContratoAuth.AtualizarPermissoes(contrato!); // Atualiza as permissões dos Privilegios e Permissao, para deixar no padrão atual O que foi assinado no contrato
        await _serviceContratoAuth.AtualizarQuantidadeUsuariosPlano(contrato!.Id); // Atualiza a quantidade de usuarios No contrato, conforme foi inserido ou alterado
        // Caso seja um novo contrato, deve gerar um Historico para o contrato
        if (isNewContrato) await _serviceContratoHistoricoAuth.NovoContrato(contrato);
        // The success message is added only once all post-commit steps have finished.
        Messages.Add("validation.registrar.success", StatusMessage.Success);
        return usuarioPerfilAuth;
    }

    /// <summary>
    /// Sends the welcome email and SMS, then the support notice, all authorised by one token string
    /// signed with the app's Secret.
    /// </summary>
    private void BoasVindas(UsuarioPerfilAuth usuarioPerfilAuth, string senha)
    {
        // A null or blank password (existing user) selects EsqueNewUser, a generated one selects
        // BoasVindasNewUser; the SMS reuses the same template choice.
        TipoTemplate tipoEmail = string.IsNullOrWhiteSpace(senha)
            ? TipoTemplate.EsqueNewUser
            : TipoTemplate.BoasVindasNewUser;
        // This single token string is reused for the email, the SMS and the ContratoAtivo notice.
        Token tokenEmail = usuarioPerfilAuth.GetNewToken(43200);
        string tokenEmailString = _tokenGenerator.GerarTokenString(tokenEmail, usuarioPerfilAuth.PerfilAuth.ContratoAuth.AppAuth.Secret);
        Dictionary<string, string> tagsEmail = _appSettings.NewTagsWhithDefault(new()
        {
            { "{urlApp}", usuarioPerfilAuth.PerfilAuth.ContratoAuth.AppAuth.UrlApp },
            { "{nomeApp}", usuarioPerfilAuth.PerfilAuth.ContratoAuth.AppAuth.Nome },
            { "{nomeUsuario}", usuarioPerfilAuth.UsuarioAuth.Nome },
            { "{senha}", senha }
        });
        Email email = new(tipoEmail
            , $"Seja bem vindo ao {usuarioPerfilAuth.PerfilAuth.ContratoAuth.AppAuth.Nome}"
            , usuarioPerfilAuth.UsuarioAuth.Login
            , usuarioPerfilAuth.PerfilAuth.ContratoAuth.AppAuth.Smtp.UserName
            , tagsEmail
            , "Registrar");
        // The email is serialised to JSON and handed to the proxy together with the token and
        // settings.
        _proxyEmail.Send(tokenEmailString, _appSettings, TextJsonHelper.ToString(email));

        // The SMS only receives the {senha} tag on top of the defaults.
        Dictionary<string, string> tagsSms = _appSettings.NewTagsWhithDefault(new()
        {
            { "{senha}", senha }
        });
        Sms sms = new(usuarioPerfilAuth.UsuarioAuth.CelularNumero
            , usuarioPerfilAuth.PerfilAuth.ContratoAuth.AppAuth.Nome
            , nameof(Register)
            , null
            , tipoEmail
            , tagsSms);
        _proxySms.Send(tokenEmailString, _appSettings, TextJsonHelper.ToString(sms));

        // Sent last, so an exception from the email or SMS send skips the support notice.
        ContratoAtivo(usuarioPerfilAuth, tokenEmailString);
    }

    /// <summary>
    /// Emails the app's support address with the error messages, three blank lines and the indented
    /// JSON of the request.
    /// </summary>
    private async Task ErroRegistrar(AppAuth appAuth, RegisterRequest register, List<ValidatorError> erros)
    {
        JsonSerializerOptions jsonOptions = TextJsonHelper.GetOptionsDefault();
        jsonOptions.WriteIndented = true;
        string registerJson = TextJsonHelper.ToString(register, jsonOptions);
        // Awaited before ErrorMessage is read, so the email carries whatever TraduzirAuth leaves
        // in the errors.
        await _serviceTraducao.TraduzirAuth(erros);
        List<string> erroString = erros.Select(x => x.ErrorMessage).ToList();
        StringBuilder erro = new();
        erro.AppendLine(erroString.ToString(Environment.NewLine));
        erro.AppendLine(string.Empty);
        erro.AppendLine(string.Empty);
        erro.AppendLine(string.Empty);
        erro.AppendLine(registerJson);
        // The token comes from the app itself, as no user exists at this point, and is signed with
        // the app's Secret.
        Token tokenEmail = appAuth.GetNewToken();
        string tokenEmailString = _tokenGenerator.GerarTokenString(tokenEmail, appAuth.Secret);
        Dictionary<string, string> tagsEmail = _appSettings.NewTagsWhithDefault(new()
        {
            { "{erro}", erro.ToString() }
        });
        Email email = new(TipoTemplate.Erro
            , $"[{appAuth.Nome}] Erro ao Registrar"
            , appAuth.EmailSuporte
            , appAuth.Smtp.UserName
            , tagsEmail
            , "Registrar");
        _proxyEmail.Send(tokenEmailString, _appSettings, TextJsonHelper.ToString(email));
    }


    /// <summary>
    /// Builds a support notice listing user, app, contract and plan details and sends it with the
    /// NovoContrato template; it runs for every successful registration, including reopened
    /// contracts and existing users.
    /// </summary>
    private void ContratoAtivo(UsuarioPerfilAuth usuarioPerfilAuth, string tokenString)
    {
        StringBuilder msg = new();
        // Each detail line ends with this tag, and pairs of bare tags separate the user, app,
        // contract and plan sections.
        string brTag = "<br />";
        msg.AppendLine($"Usuário ID: {usuarioPerfilAuth.UsuarioAuth.Id}{brTag}");
        msg.AppendLine($"Usuário Nome: {usuarioPerfilAuth.UsuarioAuth.Nome}{brTag}");
        msg.AppendLine($"Usuário Login: {usuarioPerfilAuth.UsuarioAuth.Login}{brTag}");
        msg.AppendLine($"Usuário Celular: {usuarioPerfilAuth.UsuarioAuth.CelularNumero}{brTag}");
        msg.AppendLine(brTag);
        msg.AppendLine(brTag);
        msg.AppendLine($"APP ID: {usuarioPerfilAuth.PerfilAuth.ContratoAuth.AppAuth.Id}{brTag}");
        msg.AppendLine($"APP Nome: {usuarioPerfilAuth.PerfilAuth.ContratoAuth.AppAuth.Nome}{brTag}");
        msg.AppendLine(brTag);
        msg.AppendLine(brTag);
        msg.AppendLine($"Contrato ID: {usuarioPerfilAuth.PerfilAuth.ContratoAuth.Id}{brTag}");
        msg.AppendLine($"Contrato Início: {usuarioPerfilAuth.PerfilAuth.ContratoAuth.Periodo.Inicio}{brTag}");
        msg.AppendLine($"Contrato Fim: {usuarioPerfilAuth.PerfilAuth.ContratoAuth.Periodo.Fim}{brTag}");
        msg.AppendLine($"Plano ID: {usuarioPerfilAuth.PerfilAuth.ContratoAuth.PlanoAuth.Id}{brTag}");
        msg.AppendLine($"Plano Descrição: {usuarioPerfilAuth.PerfilAuth.ContratoAuth.PlanoAuth.Descricao}{brTag}");
        msg.AppendLine(brTag);
        msg.AppendLine(brTag);
        string emailSuporte = usuarioPerfilAuth.PerfilAuth.ContratoAuth.AppAuth.EmailSuporte;
        Dictionary<string, string> tagsEmail = _appSettings.NewTagsWhithDefault(new()
        {
            { "{novoContrato}", msg.ToString() }
        });
        Email email = new(TipoTemplate.NovoContrato
            , $"{usuarioPerfilAuth.PerfilAuth.ContratoAuth.AppAuth.Nome}: Contrato Ativo"
            , emailSuporte
            , usuarioPerfilAuth.PerfilAuth.ContratoAuth.AppAuth.Smtp.UserName
            , tagsEmail
            , "Registrar");
        // Uses the token string produced in BoasVindas rather than creating a new one.
        _proxyEmail.Send(tokenString, _appSettings, TextJsonHelper.ToString(email));
    }

    /// <summary>
    /// Sends one CompleteRegistration event with the customer data hashed; it uses the appSettings
    /// argument rather than the injected field, and any failure is emailed to support, never
    /// rethrown.
    /// </summary>
    public async Task SendFacebookPixelTrackingRegister(RegisterRequest register, AppAuth appAuth, AppSettings appSettings, FacebookSettings facebookSettings)
    {
        try
        {
            FacebookPixelRequest facebookPixelRequest = new()
            {
                Data =
                [
                    new()
                    {
                        // Every user_data field is a SHA-256 hash with dashes stripped, so a
                        // string like "AB-CD" becomes "ABCD"; the country is always the hash of
                        // "BR".
                        action_source = "website"
                        , event_name = "CompleteRegistration"
                        , event_time = Convert.ToInt32(DateTime.Now.Subtract(DateTime.UnixEpoch).TotalSeconds)
                        , user_data = new FacebookPixelUserData()
                        {
                            Country = CryptoHelper.ComputeHashSha256("BR").Replace("-", "")
                            , Ct = CryptoHelper.ComputeHashSha256(register.Endereco?.Municipio!).Replace("-", "")
                            , St = CryptoHelper.ComputeHashSha256(register.Endereco?.Uf!).Replace("-", "")
                            , Fn = CryptoHelper.ComputeHashSha256(register.Usuario).Replace("-", "")
                            , Em = CryptoHelper.ComputeHashSha256(register.Login).Replace("-", "")
                            , Ph = CryptoHelper.ComputeHashSha256(register.CelularNumero).Replace("-", "")
                        }
                    }
                ]
            };
            // The response is discarded; only an exception counts as a failure.
            _ = await ProxyFacebook.SendTrackingPixel(TextJsonHelper.ToString(facebookPixelRequest), facebookSettings);
        }
        catch (Exception ex)
        {
            // As in ErroRegistrar, the token comes from the app and is signed with its Secret.
            Token tokenEmail = appAuth.GetNewToken();
            string tokenEmailString = _tokenGenerator.GerarTokenString(tokenEmail, appAuth.Secret);
            StringBuilder erro = new();
            erro.AppendLine("Retorno Facebook Pixel:");
            erro.AppendLine(ex.Message);
            erro.AppendLine(string.Empty);
            erro.AppendLine($"JSON representando a solicitação de registro {appAuth.Nome}");
            // The request JSON is written with default options, unlike the indented form in
            // ErroRegistrar.
            erro.AppendLine(TextJsonHelper.ToString(register));
            Dictionary<string, string> tagsEmail = appSettings.NewTagsWhithDefault(new()
            {
                { "{erro}", erro.ToString() }
            });
            Email email = new(TipoTemplate.Erro
                , $"Falha ao rastrear conversao {appAuth.Nome}"
                , appAuth.EmailSuporte
                , appAuth.Smtp.UserName
                , tagsEmail
                , "Registrar");
            _proxyEmail.Send(tokenEmailString, appSettings, TextJsonHelper.ToString(email));
        }

    }
}
