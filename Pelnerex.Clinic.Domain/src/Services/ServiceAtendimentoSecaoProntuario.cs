using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Interfaces;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceAtendimentoSecaoProntuario : ServiceCrud<AtendimentoSecaoProntuario>
    {
        private readonly ServiceUsuarioClinicSecaoProntuario _serviceUsuarioClinicSecaoProntuario;

        public ServiceAtendimentoSecaoProntuario(ServiceUsuarioClinicSecaoProntuario serviceUsuarioClinicSecaoProntuario, IHelperRepository helperRepository, ValidatorAtendimentoSecaoProntuario validator, AppSettings appSettings, ITokenProvider tokenProvider) : base(helperRepository, validator, appSettings, tokenProvider)
        {

            // The validator gets this service so that its checks query through the same
            // connection.
            validator.Service = this;
            _serviceUsuarioClinicSecaoProntuario = serviceUsuarioClinicSecaoProntuario;
        }

        /// <summary>
        /// Builds unsaved record sections from the professional's template, ordered by Ordenacao.
        /// Each copy keeps the template section's Id, so callers must not treat that Id as an
        /// existing AtendimentoSecaoProntuario.
        /// </summary>
        public async Task<List<AtendimentoSecaoProntuario>> GetSecoesAtendimentoProfissionalByProfissional(long profissionalId)
        {
            List<AtendimentoSecaoProntuario> secoesAtendimento = new List<AtendimentoSecaoProntuario>();
            // A professional with no template sections gets an empty list, not null.
            foreach (var secao in (await _serviceUsuarioClinicSecaoProntuario.GetAll(x => x.UsuarioClinic.Id == profissionalId)).OrderBy(x => x.Ordenacao).ToList())
            {
                AtendimentoSecaoProntuario atendimentoSecaoProntuario = new AtendimentoSecaoProntuario
                {
                    Id = secao.Id,
                    Descricao = secao.Descricao,
                    Ordenacao = secao.Ordenacao,
                };
                // The template's question list is replaced by a sorted copy, so the loaded
                // template entity is changed as a side effect. Questions come out in Ordenacao
                // order; ties keep their stored order.
                secao.Perguntas = secao.Perguntas.OrderBy(x => x.Ordenacao).ToList();
                foreach (var pergunta in secao.Perguntas)
                    atendimentoSecaoProntuario.Perguntas.Add(new AtendimentoSecaoPergunta
                    {
                        AtendimentoSecaoProntuario = atendimentoSecaoProntuario,
                        Descricao = pergunta.Descricao,
                        TipoRespostaProntuario = pergunta.TipoRespostaProntuario,
                        TipoRespostaProntuarioConfiguracao = pergunta.TipoRespostaProntuarioConfiguracao,
                        Ordenacao = pergunta.Ordenacao
                    });

                secoesAtendimento.Add(atendimentoSecaoProntuario);
            }
            return secoesAtendimento;
        }


    }
}
