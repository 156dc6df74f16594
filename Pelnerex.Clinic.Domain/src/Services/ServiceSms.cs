/*
 * Builds the text of an appointment reminder SMS for one agenda entry. It loads the entry through
 * ServiceAgenda and fills tags for the patient name, the professional name and the appointment
 * time. It then asks ServiceTemplateAuth for the LembreteAgendamento SMS message, using the
 * contract and app ids taken from the current token.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Model.Enums;
using Pelnerex.SharedKernel.Auth.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Services;

public class ServiceSms
{
    #region Variables

    private readonly ITokenProvider _tokenProvider;
    private readonly ServiceAgenda _serviceAgenda;
    private readonly ServiceTemplateAuth _serviceTemplateAuth;

    #endregion
    #region  Constructors

    public ServiceSms(ServiceAgenda serviceAgenda, ServiceTemplateAuth serviceTemplateAuth, ITokenProvider tokenProvider)
    {
        _serviceAgenda = serviceAgenda;
        _serviceTemplateAuth = serviceTemplateAuth;
        _tokenProvider = tokenProvider;
    }

    #endregion
    #region Methods


    public async Task<string> GetTemplateSms(long agendaId)
    {
        var token  = await _tokenProvider.GetToken();
        var agenda = await _serviceAgenda.Get(agendaId);
        // Each tag key is replaced in the template by its value. The time tag joins Inicio
        // formatted as dd/MM/yy, the text " as ", and the culture's short time. For example, 5
        // March 2024 at 14:30 gives "05/03/24 as 14:30" under a culture with "/" dates and an
        // HH:mm time pattern.
        Dictionary<string,string> tags = new Dictionary<string, string>()
        {
            {"{nomePaciente}", agenda.Beneficiario.Nome},
            {"{nomeProfissional}", agenda.AgendaProfissional.Profissional.Nome},
            {"{horarioAgendamento}", agenda.Inicio.ToString("dd/MM/yy") + " as " + agenda.Inicio.ToShortTimeString()},
        };
        
        return await _serviceTemplateAuth.GetMessage(token.ContratoAuthId,
            token.AppAuthId,
            TipoTemplate.LembreteAgendamento,
            TipoNotificacao.Sms,
            tags,
            true);
    }
    #endregion
      
}
