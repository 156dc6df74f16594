/*
 * Loads and saves a contracted clinic user's record configuration, which is a list of sections,
 * each holding questions. Reading returns the user's sections sorted by Ordenacao. If the user has
 * no sections, reading hands off to the section service's default configuration instead. Saving
 * links the incoming sections and questions back to the user. It then persists through the
 * Prestador or Profissional service, depending on the user's runtime type. SetConnection hands one
 * token to all four injected services.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.SharedKernel.Domain.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceProntuario
    {
        private readonly ServiceUsuarioClinic<UsuarioClinic> _serviceUsuarioClinic;
        private readonly ServiceUsuarioClinicSecaoProntuario _serviceUsuarioClinicSecaoProntuario;
        private readonly ServicePrestador _servicoPrestador;
        private readonly ServiceProfissional _serviceProfissional;

        public ServiceProntuario(
            ServiceUsuarioClinic<UsuarioClinic> servicoUsuarioClinic,
            ServiceUsuarioClinicSecaoProntuario servicoUsuarioClinicSecaoProntuario,
            ServicePrestador servicoPrestador,
            ServiceProfissional serviceProfissional)
        {
            _serviceUsuarioClinic = servicoUsuarioClinic;
            _serviceUsuarioClinicSecaoProntuario = servicoUsuarioClinicSecaoProntuario;
            _servicoPrestador = servicoPrestador;
            _serviceProfissional = serviceProfissional;
        }

        public async Task<List<UsuarioClinicSecaoProntuario>> GetProntuarioUsuarioClinic(long contratadoId)
        {
            var contratado = await _serviceUsuarioClinic.Get(contratadoId);

            // With no sections, the default configuration's result is returned as is, without the
            // sorting below.
            if (contratado.SecoesProntuario.Count == 0)
            {
                return await _serviceUsuarioClinicSecaoProntuario.SetProntuarioConfiguracaoDefault(contratado);
            }

            // Ordena as seções
            contratado.SecoesProntuario = contratado.SecoesProntuario.OrderBy(x => x.Ordenacao).ToList();
            foreach (var secoesProntuario in contratado.SecoesProntuario)
            {
                // Clears each returned section's link back to the user object it was loaded with.
                secoesProntuario.UsuarioClinic = null;
                // Ordena as perguntas dentro das seções
                secoesProntuario.Perguntas = secoesProntuario.Perguntas.OrderBy(x => x.Ordenacao).ToList();
            }

            // ToList returns a new list holding the same section objects.
            return contratado.SecoesProntuario.ToList();
        }

        public async Task SalvarProntuarioConfiguracao(List<UsuarioClinicSecaoProntuario> secoes, long contratadoId)
        {
            var usuarioClinicContratado = await _serviceUsuarioClinic.Get(contratadoId);

            // A missing user stops the save before any section is touched.
            if (usuarioClinicContratado == null)
                throw new ValidatorException("Contratado não pode ser nulo");

            //Seta o contratado para cada prontuário e pergunta
            foreach (var secao in secoes)
            {
                // Each section and each question is pointed back to its owner, so the update sees
                // the whole graph linked to this user.
                secao.UsuarioClinic = usuarioClinicContratado;

                foreach (var prontuario in secao.Perguntas)
                {
                    prontuario.UsuarioClinicSecaoProntuario = secao;
                }
            }

            // The incoming list replaces the user's whole section list rather than merging with
            // it.
            usuarioClinicContratado.SecoesProntuario = secoes;

            if (usuarioClinicContratado is Prestador prestador)
            {
                await _servicoPrestador.Update(prestador);
            }
            else
            {
                // Any user that is not a Prestador is cast to Profissional; a user of another type
                // makes this cast throw InvalidCastException.
                await _serviceProfissional.Update((Profissional)usuarioClinicContratado);
            }
        }

        public void SetConnection(Token token)
        {
            // Every service used here, including the Prestador and Profissional services used
            // for saving, is given the token.
            _serviceUsuarioClinic.SetConnection(token);
            _serviceUsuarioClinicSecaoProntuario.SetConnection(token);
            _servicoPrestador.SetConnection(token);
            _serviceProfissional.SetConnection(token);
        }
    }
}
