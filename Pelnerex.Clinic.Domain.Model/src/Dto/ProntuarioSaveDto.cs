/*
 * Bundles everything saved from one medical-record session: the appointment, patient name and
 * date, the user profile, a local-storage timestamp, and the filled sections, attachments and
 * documents.
 */
using System;
using System.Collections.Generic;
using Pelnerex.Clinic.Domain.Model.Entities;

namespace Pelnerex.Clinic.Domain.Model.Dto
{
    public class ProntuarioSaveDto
    {
        public long AtendimentoId { get; set; }
        public string NomePaciente { get; set; }
        public DateTime DataAtendimento { get; set; }
        public long UsuarioPerfilAuthId { get; set; }
        public DateTime DataInclusaoLocalStorage { get; set; }

        /// <summary>
        /// Sections, attachments and documents all start as empty lists, so an empty save sends
        /// empty collections rather than null.
        /// </summary>
        public List<AtendimentoSecaoProntuario> Secoes { get; set; } =
            new List<AtendimentoSecaoProntuario>();

        public List<AnexoProntuarioDto> Anexos { get; set; } = new List<AnexoProntuarioDto>();
        
        public List<Documento> Documentos { get; set; } =
            new List<Documento>();
    }
}
