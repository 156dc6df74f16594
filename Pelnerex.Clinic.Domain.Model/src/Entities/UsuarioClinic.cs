/*
 * Clinic-side user aggregate holding profile data, contacts, record section templates, access
 * profile and insurer contracts, plus helpers that query or extend those lists. Senha and
 * CelularNumero carry NotMapped, so Entity Framework does not persist them. Activity is derived
 * from DataDesativacao, and professional status from the Tipo string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Pelnerex.Clinic.Domain.Model.Dto;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class UsuarioClinic : EntityBase, IAggregateRoot
    {
        [TamanhoString(100)]
        public string Tipo { get; set; }

        [Obrigatorio]
        public long UsuarioId { get; set; }

        [Obrigatorio]
        [TamanhoString(70)]
        public string Nome { get; set; }

        [TamanhoString(70)]
        [Email]
        public string Login { get; set; }

        [TamanhoString(70)]
        [NotMapped]
        public string Senha { get; set; }

        [TamanhoString(20)]
        [Telefone]
        [NotMapped]
        public string? CelularNumero { get; set; }

        [TamanhoString(50)]
        public string Cnes { get; set; }

        public DateTime? DataDesativacao { get; set; }

        [TamanhoString(150)]
        public string Endereco { get; set; }

        public IList<UsuarioClinicContato> Contatos { get; set; } = new List<UsuarioClinicContato>();

        public IList<UsuarioClinicSecaoProntuario> SecoesProntuario { get; set; } = new List<UsuarioClinicSecaoProntuario>();

        public PerfilAuth PerfilAuth { get; set; }

        public IList<ContratadoConvenio> Convenios { get; set; } = new List<ContratadoConvenio>();

        /// <summary>
        /// TemLogin and TemSenha treat null, empty and whitespace-only values alike as missing.
        /// </summary>
        public bool TemLogin => !string.IsNullOrWhiteSpace(Login);
        public bool TemSenha => !string.IsNullOrWhiteSpace(Senha);
        /// <summary>
        /// Any deactivation date at all, past or future, makes the user inactive.
        /// </summary>
        public bool Ativo => !DataDesativacao.HasValue;

        public UsuarioClinicContato AddContato(TipoContato tipoContato, string descricao)
        {
            if (Contatos == null)
                Contatos = new List<UsuarioClinicContato>();

            if (Contatos.FirstOrDefault(x => x.Descricao.ToLower() == descricao.ToLower()) != null)
                return null;

            var contato = new UsuarioClinicContato();
            // Sets the back-reference so the new contact points to its owning user as well as
            // sitting in its list.
            contato.UsuarioClinic = this;
            contato.TipoContato = tipoContato;
            contato.Descricao = descricao;
            Contatos.Add(contato);

            return contato;
        }

        public bool TemCelular() =>
            Contatos.FirstOrDefault(x => x.TipoContato == TipoContato.Celular) != null;

        public bool TemEmail() =>
            Contatos.FirstOrDefault(x => x.TipoContato == TipoContato.Email) != null;

        public bool IsProfissional()
        {
            // Exact, case-sensitive match, so "profissional" does not count.
            return Tipo == "Profissional";
        }

        public ContratadoConvenio ReturnContratadoConvenioByConvenioId(long convenioId)
        {
            // Returns the first contract whose insurer has this id, or null when none matches;
            // every contract must have its Convenio loaded.
            return Convenios.FirstOrDefault(x => x.Convenio.Id == convenioId);
        }
    }

    public class UsuarioClinicContato : EntityBase
    {
        public UsuarioClinic UsuarioClinic { get; set; }

        [Obrigatorio]
        public TipoContato TipoContato { get; set; }

        [Obrigatorio]
        [TamanhoString(100)]
        public string Descricao { get; set; }
    }
}
