/*
 * Domain entity for one question inside an AtendimentoSecaoProntuario, holding its text, order,
 * answer type, answer text and optional Altura, Peso, Imc and Sc values. The answer-type
 * configuration and the answer are both stored as semicolon-separated strings. Two read-only
 * properties parse them: one into a raw option array, the other into MultiCheckViewModel items
 * that pair each option with a parsed boolean answer.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Validacoes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class AtendimentoSecaoPergunta : Fenbetec.Dominio.Entidades.EntidadeBase, IAggregateRoot
    {
        public AtendimentoSecaoPergunta() : base()
        {

        }

        /// <summary>
        /// Returns null rather than an empty array when the configuration is null or empty; "A;B"
        /// gives ["A","B"].
        /// </summary>
        public string[] TipoRespostaProntuarioConfiguracaoArray
        {
            get
            {
                if (!string.IsNullOrEmpty(TipoRespostaProntuarioConfiguracao))
                    return TipoRespostaProntuarioConfiguracao.Split(';');
                else
                    return null;
            }
        }

        public List<MultiCheckViewModel> TipoRespostaProntuarioConfiguracaoMultiCheck
        {
            get
            {
                if (TipoRespostaProntuario == TipoRespostaProntuario.MultiCheck)
                {
                    var listaMultiCheck = new List<MultiCheckViewModel>();
                    foreach (var multiCheck in TipoRespostaProntuarioConfiguracao.Split(';'))
                    {
                        listaMultiCheck.Add(new MultiCheckViewModel()
                        {
                            Opcao = multiCheck,
                            Resposta = false
                        });
                    }

                    // With no stored answer, every option comes back unchecked.
                    if (Resposta == null)
                        return listaMultiCheck;

                    var arrayResposta = Resposta.Split(';');
                    // Answers are matched to options by position. An entry that is not a boolean
                    // string, or an index past the last option, throws and is swallowed, leaving
                    // that option false. Example: configuration "A;B;C" and Resposta "true;x" give
                    // A true, B false, C false.
                    for (int i = 0; i < arrayResposta.Length; i++)
                    {
                        try
                        {
                            listaMultiCheck[i].Resposta = Convert.ToBoolean(arrayResposta[i]);
                        }
                        catch (Exception) { }
                    }
                    return listaMultiCheck;
                }
                else
                    return new List<MultiCheckViewModel>();
            }
        }

        [Obrigatorio]
        [NaoSerializarOData]
        public AtendimentoSecaoProntuario AtendimentoSecaoProntuario { get; set; }

        [Obrigatorio]
        public TipoRespostaProntuario TipoRespostaProntuario { get; set; }

        [TamanhoString(1000)]
        public string TipoRespostaProntuarioConfiguracao { get; set; }

        [Obrigatorio]
        [TamanhoString(1000)]
        public string Descricao { get; set; }

        [TamanhoString(50000)]
        [ExibirAuditoria]
        public string Resposta { get; set; }

        [Obrigatorio]
        public int Ordenacao { get; set; }

        public decimal? Altura { get; set; }

        public decimal? Peso { get; set; }

        public decimal? Imc { get; set; }

        public decimal? Sc { get; set; }
    }
}
