/*
 * Records an appointment request that arrives with a contract token and can notify the care unit
 * by email. Solicitar finds the contract from the request's token and issues a fresh token from
 * it, which selects the database connection. It attaches the consultation exam, validates the
 * request as an insert, then saves the request and its log entry in one transaction. If the
 * request has an email address, it then builds a template email and sends it through IProxyEmail,
 * signed with the app's secret.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.ExternalTools.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Model.Enums;
using Pelnerex.SharedKernel.Auth.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.Model.Interfaces;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Proxies;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Services;

/// <summary>
/// Servico da entidade <see cref="SolicitacaoAgendamento"/>
/// </summary>
public class ServiceSolicitacaoAgendamento : ServiceCrud<SolicitacaoAgendamento>
{
    #region Constructors

    private readonly AppSettings _appSettings;
    private readonly ServiceContratoAuth _serviceContratoAuth;
    private readonly ServiceAppAuth _serviceAppAuth;
    private readonly ITokenGenerator _tokenGenerator;
    private readonly IProxyEmail _proxyEmail;
    
    /// <summary>
    /// Construtor da classe
    /// </summary>
    /// <param name="helperRepository"></param>
    /// <param name="validator"></param>
    /// <param name="appSettings"></param>
    /// <param name="tokenProvider"></param>
    /// <param name="tokenGenerator"></param>
    /// <param name="serviceContratoAuth"></param>
    /// <param name="serviceAppAuth"></param>
    /// <param name="proxyEmail"></param>
    public ServiceSolicitacaoAgendamento(IHelperRepository helperRepository,
                                         ValidatorSolicitacaoAgendamento validator,
                                         ServiceAppAuth serviceAppAuth,
                                         ServiceContratoAuth serviceContratoAuth,
                                         AppSettings appSettings,
                                         ITokenProvider tokenProvider,
                                         ITokenGenerator tokenGenerator,
                                         IProxyEmail proxyEmail)
        : base(helperRepository, validator, appSettings, tokenProvider)
    {
        // Links the validator back to this service before any validation runs.
        validator.Service = this;
        _serviceContratoAuth = serviceContratoAuth;
        _appSettings = appSettings;
        _tokenGenerator = tokenGenerator;
        _serviceAppAuth = serviceAppAuth;
        _proxyEmail = proxyEmail;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Metodo para solicitar um agendamento
    /// </summary>
    /// <param name="solicitacaoAgendamento"></param>
    /// <returns></returns>
    public async Task Solicitar(SolicitacaoAgendamento solicitacaoAgendamento)
    {
        // The contract comes from the request's TokenContrato value, not from the current user's
        // token. All later database work uses that contract's connection.
        var contratoAuth = await _serviceContratoAuth.Get(x => x.TokenUrl == solicitacaoAgendamento.TokenContrato);

        // This token selects the connection here. Later it is signed with the app secret to
        // authorize the email request.
        var token = contratoAuth.GetNewToken(60);
        var connection = TokenProvider.GetConnection(token);

        using var session = HelperRepository.OpenSession(connection);

        // Attaches an exam whose Consulta flag is true before validation, so the validator sees
        // the request with its exam set.
        var exame = await session.GetQueryRepository<Exame>().Get(x => x.Consulta);
        solicitacaoAgendamento.Exame = exame;
        solicitacaoAgendamento.AddInverseReferences();

        // If validation fails, the method throws with the validation errors, and nothing is
        // written.
        var validation = await Validator.Validate(solicitacaoAgendamento, ValidationTypes.Insert);
        if (!validation.IsValid)
            throw new SharedKernel.Domain.Model.Validation.ValidatorException(validation.Errors);

        var repoSolicitacao = session.GetRepository<SolicitacaoAgendamento>();
        var repoLog = session.GetRepository<LogEntidade>();
        
        // Both inserts commit together or not at all. On any exception both are rolled back and
        // the error is rethrown as a ValidatorException that carries only the message. If GeraLog
        // returns null, only the request is saved.
        try
        {
            session.StartTransaction();
            await repoSolicitacao.Insert(solicitacaoAgendamento);
            var log = GeraLog(solicitacaoAgendamento, Token?.Login, TipoLog.Insert);
            if(log != null)
                await repoLog.Insert(log);
            session.CommitTransaction();
        }
        catch (Exception ex)
        {
            session.RollBackTransaction();
            throw new SharedKernel.Domain.Model.Validation.ValidatorException(ex.Message);
        }

        // The email is sent only after the commit, so a mail problem cannot undo the saved
        // request. Without an address the method ends here.
        if (string.IsNullOrWhiteSpace(solicitacaoAgendamento.Email))
            return;


        // Picks a saved unit, one with Id greater than zero, as both the sender and the copy
        // recipient.
        var unidadeAtendimento = await session.GetQueryRepository<UnidadeAtendimento>().Get(x => x.Id > 0);

        var appAuth = await _serviceAppAuth.Get(_appSettings.Id);
        var smtp = appAuth.Smtp;

        smtp.Remetente.Nome = unidadeAtendimento.Nome;
 
        var emailDestino = string.IsNullOrWhiteSpace(solicitacaoAgendamento.Email) ? unidadeAtendimento.Email : solicitacaoAgendamento.Email;
        // The unit is copied unless it is already the recipient. For example, with patient a@x and
        // unit b@y, the mail goes to a@x with a copy to b@y. If both addresses are b@y, no copy is
        // added.
        var emailComCopia = emailDestino == unidadeAtendimento.Email ? null : unidadeAtendimento.Email;
        smtp.Remetente.Email = unidadeAtendimento.Email;
           
        var tags = new Dictionary<string, string>() {
                { "{nomePaciente}", solicitacaoAgendamento.NomeBeneficiario },
                { "{urlApp}", appAuth.UrlApp },
                { "{nomeApp}", appAuth.Nome }
            };
        tags = _appSettings.NewTagsWhithDefault(tags);

        // The subject names the professional. The entity name and the request Id, read after the
        // insert, are passed along with the email.
        var email = new ExternalTools.Domain.Model.Entities.Email(TipoTemplate.SolicitacaoAgendamento,
                                                "Solicitação de Agendamento com o(a) Profissional " + solicitacaoAgendamento.AgendaProfissional.Profissional.Nome,
                                                 emailDestino,
                                                 unidadeAtendimento.Nome,
                                                 tags,
                                                nameof(SolicitacaoAgendamento),
                                                solicitacaoAgendamento.Id,
                                                emailComCopia);
        var tokenString = _tokenGenerator.GerarTokenString(token, appAuth.Secret);
        // The email is serialized to JSON and handed to the proxy, authorized by the signed token
        // string.
        _proxyEmail.Send(tokenString, _appSettings, TextJsonHelper.ToString(email));
    }

    #endregion
}
