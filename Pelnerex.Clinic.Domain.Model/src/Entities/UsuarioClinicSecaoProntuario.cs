/*
 * Defines the record-section templates a clinic user owns and the questions in each section, each
 * with an answer type, an optional configuration string and a sort order. Option-based questions
 * turn their configuration into a checklist of choices.
 */
using System.Collections.Generic;
using Pelnerex.Clinic.Domain.Model.Dto;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class UsuarioClinicSecaoProntuario : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        [TamanhoString(100)]
        public string Descricao { get; set; }

        [Obrigatorio]
        public UsuarioClinic UsuarioClinic { get; set; }

        [Obrigatorio]
        public int Ordenacao { get; set; }

        public IList<UsuarioClinicSecaoProntuarioPergunta> Perguntas { get; set; } = new List<UsuarioClinicSecaoProntuarioPergunta>();
    }

    public class UsuarioClinicSecaoProntuarioPergunta : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        public UsuarioClinicSecaoProntuario UsuarioClinicSecaoProntuario { get; set; }

        [Obrigatorio]
        public TipoRespostaProntuario TipoRespostaProntuario { get; set; }

        [TamanhoString(1000)]
        public string TipoRespostaProntuarioConfiguracao { get; set; }

        [Obrigatorio]
        [TamanhoString(1000)]
        public string Descricao { get; set; }

        [Obrigatorio]
        public int Ordenacao { get; set; }

        /// <summary>
        /// Only MultiCheck, Radio and DropList questions produce options; other types, or a null
        /// configuration, give an empty list. The configuration is split on ';' without trimming,
        /// so "Sim;Não" gives two options, "Sim" and "Não", both unticked. A new list is built on
        /// every read.
        /// </summary>
        public List<MultiCheckDto> TipoRespostaProntuarioConfiguracaoMultiCheck
        {
            get
            {
                if (TipoRespostaProntuario != TipoRespostaProntuario.MultiCheck &&
                    TipoRespostaProntuario != TipoRespostaProntuario.Radio &&
                    TipoRespostaProntuario != TipoRespostaProntuario.DropList)
                    return new List<MultiCheckDto>();

                var opcoes = new List<MultiCheckDto>();
                if (TipoRespostaProntuarioConfiguracao != null)
                {
                    foreach (var opcao in TipoRespostaProntuarioConfiguracao.Split(';'))
                        opcoes.Add(new MultiCheckDto { Opcao = opcao, Resposta = false });
                }

                return opcoes;
            }
        }
    }
}
