/*
 * Models a clinical attendance. The parameterless constructor sets defaults for a new record. The
 * second constructor builds one from an AtendimentoClinica and wraps its billing data in a new
 * GuiaConsulta. StatusColor and StatusAtendimento both let the Retorno flag override the guide and
 * otherwise fall back to the guide's StatusGuia. Assigning Finalizado keeps DataFinalizacao in
 * step, stamping or clearing it on every assignment.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Validacoes;
using System;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class Atendimento : EntidadeBase, IAggregateRoot, IRetorno
    {
        private bool _finalizado;

        public Atendimento()
        {
            Retorno = false;
            // Assigning through the property rather than the field runs SetFinalizado, so a new
            // attendance starts with DataFinalizacao null.
            Finalizado = false;
            DataAtendimento = DateTime.Now;
            CaraterAtendimento = CaraterAtendimento.Eletiva;
            TipoAtendimento = TipoAtendimento.Consulta;
        }

        /// <summary>
        /// Only Id and DataAtendimento are copied onto this object. The parameterless constructor
        /// is not chained, so Retorno, Finalizado, CaraterAtendimento and TipoAtendimento keep
        /// their type defaults.
        /// </summary>
        public Atendimento(AtendimentoClinica atendimentoClinica)
        {
            Id = atendimentoClinica.Id;
            DataAtendimento = atendimentoClinica.DataAtendimento;

            // ContratadoConvenio is the executing contractor's first convenio whose Id matches the
            // visit's Convenio, or null when none matches. A missing TipoConsulta falls back to
            // PrimeiraConsulta, and a missing IndicacaoAcidente falls back to NaoAcidente.
            GuiaConsulta = new GuiaConsulta
            {
                Beneficiario = atendimentoClinica.Beneficiario,
                BeneficiarioConvenio = atendimentoClinica.BeneficiarioConvenio,
                ContratadoConvenio = atendimentoClinica.ContratadoExecutante.Convenios.FirstOrDefault(x => x.Convenio.Id == atendimentoClinica.Convenio?.Id),
                ProfissionalExecutante = atendimentoClinica.ProfissionalExecutante,
                CboProfissionalExecutante = atendimentoClinica.CboProfissionalExecutante,
                AtendimentoRn = atendimentoClinica.AtendimentoRn,
                TipoConsulta = atendimentoClinica.TipoConsulta.GetValueOrDefault(TipoConsulta.PrimeiraConsulta),
                IndicacaoAcidente = atendimentoClinica.IndicacaoAcidente.GetValueOrDefault(IndicacaoAcidente.NaoAcidente),
                Procedimento = atendimentoClinica.RetornaConsulta(),
                NumeroGuiaPrestador = atendimentoClinica.NumeroGuiaPrestador,
                NumeroGuiaOperadora = atendimentoClinica.NumeroGuiaOperadora
            };
        }

        #region Propriedades

        public GuiaConsulta GuiaConsulta { get; set; }

        [Obrigatorio]
        [ExibirAuditoria]
        public DateTime DataAtendimento { get; set; }

        public bool Retorno { get; set; }

        public CaraterAtendimento CaraterAtendimento { get; set; }

        public TipoAtendimento TipoAtendimento { get; set; }

        [TamanhoString(500)]
        public string IndicacaoClinica { get; set; }

        public string StatusColor
        {
            get
            {
                // A return visit always shows the lowercased Laranja description, whatever the
                // guide status is.
                if (Retorno)
                    return ObjetosValor.StatusColor.Laranja.GetDescription().ToLower();

                // Null when no guide is attached.
                return GuiaConsulta?.StatusGuia.Color;
            }
        }

        public StatusIntegracao? StatusAtendimento
        {
            get
            {
                if (Retorno)
                    return StatusIntegracao.Retorno;

                return GuiaConsulta?.StatusGuia.StatusIntegracao;
            }
        }

        public bool Finalizado
        {
            get => _finalizado;
            // Each assignment of true re-stamps DataFinalizacao with the current local time, even
            // if it was already true, and false clears it.
            set
            {
                _finalizado = value;
                SetFinalizado(value);
            }
        }

        public DateTime? DataFinalizacao { get; set; }

        private void SetFinalizado(bool value)
        {
            _finalizado = value;
            if (_finalizado)
                DataFinalizacao = DateTime.Now;
            else
                DataFinalizacao = null;
        }

        [TamanhoString(5000)]
        [NaoSerializarOData]
        public string Receituario { get; set; }
        #endregion
    }
}
