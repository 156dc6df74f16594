using System.Collections.Generic;
using System;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>
    /// Define um Laudo
    /// </summary>    
    public class Laudo : EntidadeBase, IAggregateRoot
    {
        /// <summary>
        /// A new report always starts as Cadastrado with an empty responsible list, so
        /// AtualizaStatusLaudo can call Responsaveis.Any() without a null check.
        /// </summary>
        public Laudo()
        {
            StatusLaudo = StatusLaudo.Cadastrado;
            Responsaveis = new List<LaudoResponsavel>();
        }

        /// <summary>
        /// Report tied to a specific exam. The visit is taken from the exam, so
        /// atendimentoClinicaExame must not be null or this constructor throws. Creation and
        /// last-change times use local server time.
        /// </summary>
        public Laudo(AtendimentoClinicaExame atendimentoClinicaExame, LaudoTemplate laudoTemplate, DateTime dataPrevisaoEntrega, string laudoHtml, IList<LaudoResponsavel> responsaveis, string descricao)
        {
            AtendimentoClinicaExame = atendimentoClinicaExame;   
            // Keeps AtendimentoClinica, which is required, in step with the exam's own visit.
            AtendimentoClinica = atendimentoClinicaExame.AtendimentoClinica;   
            CriadoEm = DateTime.Now;
            UltimaAlteracao = DateTime.Now;
            StatusLaudo = StatusLaudo.Cadastrado;
            DataPrevisaoEntrega = dataPrevisaoEntrega;            
            Html = laudoHtml;
            LaudoTemplate = laudoTemplate;
            // The given list is stored as is, not copied. A null list makes AtualizaStatusLaudo
            // throw.
            Responsaveis = responsaveis;
            Descricao = descricao;
        }

        /// <summary>
        /// Report for a whole visit with no specific exam. GetTitulo then falls back to Descricao.
        /// </summary>
        public Laudo(AtendimentoClinica atendimentoClinica, DateTime dataPrevisaoEntrega, string laudoHtml, IList<LaudoResponsavel> responsaveis, string descricao, LaudoTemplate laudoTemplate)
        {
            AtendimentoClinica = atendimentoClinica;               
            CriadoEm = DateTime.Now;
            UltimaAlteracao = DateTime.Now;
            StatusLaudo = StatusLaudo.Cadastrado;
            DataPrevisaoEntrega = dataPrevisaoEntrega;            
            Html = laudoHtml;
            Responsaveis = responsaveis;
            Descricao = descricao;
            LaudoTemplate = laudoTemplate;
        }

        /// <summary>
        /// Works the status out again from the current data. Each later check overrides the earlier
        /// ones, so the precedence is Entregue &gt; Laudado &gt; Digitado &gt; Cancelado &gt;
        /// Cadastrado. For example, a cancelled exam whose report was already typed ends up as
        /// Digitado.
        /// </summary>
        public void AtualizaStatusLaudo(bool exameCancelado)
        {
            StatusLaudo = StatusLaudo.Cadastrado;
            if (exameCancelado)
            {
                StatusLaudo = StatusLaudo.Cancelado;
            }
            if (DataDigitacao != null)
            {
                StatusLaudo = StatusLaudo.Digitado;
            }
            // Having any responsible signer is enough to count as Laudado. Responsaveis must not
            // be null here.
            if (Responsaveis.Any())
            {
                StatusLaudo = StatusLaudo.Laudado;
            }
            if (DataEntrega != null)
            {
                StatusLaudo = StatusLaudo.Entregue;
            }
        }

        /// <summary>
        /// Title shown for the report: the exam's description when the report is tied to an exam,
        /// otherwise the free Descricao. Exame must be loaded when AtendimentoClinicaExame is set.
        /// </summary>
        public string GetTitulo()
        {
            if (AtendimentoClinicaExame == null)
                return Descricao;
            return AtendimentoClinicaExame.Exame.Descricao;
        }

        /// <summary>
        /// Status do Laudo
        /// </summary>
        [Obrigatorio]
        public virtual StatusLaudo StatusLaudo { get; set; }

        /// <summary>
        /// Atendimento ao qual este laudo pertence
        /// </summary>
        [Obrigatorio]
        public virtual AtendimentoClinica AtendimentoClinica { get; set; }

        /// <summary>
        /// Atendimento Exame envolvido
        /// </summary>        
        public virtual AtendimentoClinicaExame AtendimentoClinicaExame { get; set; }

        /// <summary>
        /// Data prevista para a entrega do laudo
        /// </summary>
        [Obrigatorio]
        public virtual DateTime DataPrevisaoEntrega { get; set; }

        /// <summary>
        /// Usuário que digitou o laudo
        /// </summary>        
        public virtual UsuarioMed UsuarioDigitacao { get; set; }

        /// <summary>
        /// Data em que foi digitado o laudo
        /// </summary>        
        public virtual DateTime? DataDigitacao { get; set; }

        /// <summary>
        /// Usuário que fez a entrega do laudo
        /// </summary>        
        public virtual UsuarioMed UsuarioEntrega { get; set; }

        /// <summary>
        /// Data em que foi entregue o laudo
        /// </summary>        
        public virtual DateTime? DataEntrega { get; set; }

        /// <summary>
        /// Laudo completo formato HTML
        /// </summary>        
        [NaoSerializarOData]
        public virtual string Html { get; set; }        

        /// <summary>
        /// Template 
        /// </summary>        
        public virtual LaudoTemplate LaudoTemplate { get; set; }

        /// <summary>
        /// Médicos Responsáveis pelo Laudo
        /// </summary>        
        public virtual IList<LaudoResponsavel> Responsaveis { get; set; }

        /// <summary>
        /// Descrição do laudo previamente cadastrado para importação
        /// </summary>
        [TamanhoString(250)]
        [ExibirAuditoria]
        public virtual string Descricao { get; set; }
    }
}
