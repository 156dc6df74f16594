/*
 * One question in a visit's record section holds its answer type, option configuration, answer
 * text, order, and for height and weight questions the derived Imc and Sc. Options and multi-check
 * answers are stored as semicolon-separated strings that the read-only properties split and pair
 * by position. CalcularImcSc must run after Altura and Peso are set, and TemResposta reads its
 * result.
 */
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Pelnerex.Clinic.Domain.Model.Dto;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class AtendimentoSecaoPergunta : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        public AtendimentoSecaoProntuario AtendimentoSecaoProntuario { get; set; }
        [Obrigatorio]
        public TipoRespostaProntuario TipoRespostaProntuario { get; set; }

        [TamanhoString(1000)]
        public string TipoRespostaProntuarioConfiguracao { get; set; }

        [Obrigatorio]
        [TamanhoString(1000)]
        public string Descricao { get; set; }

        [TamanhoString(50000)]
        public string Resposta { get; set; }

        [Obrigatorio]
        public int Ordenacao { get; set; }

        public decimal? Altura { get; set; }
        public decimal? Peso { get; set; }
        public decimal? Imc { get; set; }
        public decimal? Sc { get; set; }
        public string CidAuxiliar { get; set; }

        public AtendimentoSecaoPergunta()
        {
        }

        /// <summary>
        /// Splits the configuration on semicolons, so "a;b" gives two options. A null or empty
        /// configuration returns null, not an empty array.
        /// </summary>
        public string[] TipoRespostaProntuarioConfiguracaoArray
        {
            get
            {
                if (!string.IsNullOrEmpty(TipoRespostaProntuarioConfiguracao))
                {
                    return TipoRespostaProntuarioConfiguracao.Split(';');
                }
                return null;
            }
        }


        /// <summary>
        /// For MultiCheck questions, the configuration must be non-null. Answers pair with options
        /// by position: with options "A;B;C" and answer "true;;false", A is true while B and C are
        /// false. An entry that fails to convert, or any entry beyond the option count, throws
        /// inside the try and is ignored, leaving that option false.
        /// </summary>
        public List<MultiCheckDto> TipoRespostaProntuarioConfiguracaoMultiCheck
        {
            get
            {
                if (TipoRespostaProntuario == TipoRespostaProntuario.MultiCheck)
                {
                    var multiCheckDtos = new List<MultiCheckDto>();
                    var respostas = TipoRespostaProntuarioConfiguracao.Split(';');

                    foreach (var item in respostas)
                    {
                        multiCheckDtos.Add(new MultiCheckDto { Opcao = item, Resposta = false });
                    }

                    if (Resposta == null)
                    {
                        return multiCheckDtos;
                    }

                    var respostaSeparada = Resposta.Split(';');
                    for(var i = 0; i < respostaSeparada.Length; i++)
                    {
                        try
                        {
                            multiCheckDtos[i].Resposta = Convert.ToBoolean(respostaSeparada[i]);
                        }
                        catch(Exception)
                        {
                        }

                    }
                    return multiCheckDtos;
                }

                return new List<MultiCheckDto>();
            }
        }

        /// <summary>
        /// Altura is squared as given for Imc but multiplied by 100 for Sc. With Altura 1.70 and
        /// Peso 70, Imc is 70 / 2.89 = 24.22 and Sc is 1.81. A zero Altura throws
        /// DivideByZeroException from the decimal division.
        /// </summary>
        public void CalcularImcSc()
        {
            if (Altura != null && Peso != null)
            {
                Imc = Peso / (Altura * Altura);
                Imc = Math.Round(Imc.Value, 2, MidpointRounding.AwayFromZero);

                Sc = (decimal?)(0.007184 * Math.Pow((double)Altura.Value * 100, 0.725) * Math.Pow((double)Peso.Value, 0.425));
                Sc = Math.Round(Sc.Value, 2, MidpointRounding.AwayFromZero);
            }
            else
            {
                Imc = null;
                Sc = null;
            }
        }

        /// <summary>
        /// The checks run in order. Any question in an Anexo section counts as answered. An ImcSc
        /// question counts only once Imc has been computed. Arquivo counts even without text. Every
        /// other type needs a Resposta that is not blank.
        /// </summary>
        public bool TemResposta()
        {
            if (AtendimentoSecaoProntuario?.TipoProntuario == TipoProntuario.Anexo)
            {
                return true;
            }
            if (TipoRespostaProntuario == TipoRespostaProntuario.ImcSc)
            {
                if (Imc != null)
                {
                    return true;
                }
                return false;
            }
            if (string.IsNullOrWhiteSpace(Resposta) && TipoRespostaProntuario != TipoRespostaProntuario.Arquivo)
            {
                return false;
            }
            return true;
        }
    }
}
