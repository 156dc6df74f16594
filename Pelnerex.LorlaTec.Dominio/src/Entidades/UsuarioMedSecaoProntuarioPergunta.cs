/*
 * Defines one question of a UsuarioMedSecaoProntuario, with an answer type, a configuration string
 * and an Ordenacao position. For choice-type answers, the configuration holds semicolon-separated
 * options. TipoRespostaProntuarioConfiguracaoMultiCheck expands these options into
 * MultiCheckViewModel items with Resposta false.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class UsuarioMedSecaoProntuarioPergunta : EntidadeBase, IAggregateRoot
    {
        public UsuarioMedSecaoProntuarioPergunta()
        {
        }

        public List<MultiCheckViewModel> TipoRespostaProntuarioConfiguracaoMultiCheck
        {
            get
            {
                // Only MultiCheck, Radio and DropList yield options. Every other answer type, and
                // a null configuration, yields an empty list. A new list is built on each read, so
                // edits to a returned list are not kept.
                if (TipoRespostaProntuario == TipoRespostaProntuario.MultiCheck || TipoRespostaProntuario == TipoRespostaProntuario.Radio || TipoRespostaProntuario == TipoRespostaProntuario.DropList)
                {
                    List<MultiCheckViewModel> opcoesMultiCheck = new List<MultiCheckViewModel>();

                    if (TipoRespostaProntuarioConfiguracao != null)
                    {
                        // Split keeps empty entries. "Sim;Não" gives two options, "A;;B" gives
                        // three with an empty middle one, and an empty string gives one empty
                        // option.
                        string[] opcoes = TipoRespostaProntuarioConfiguracao.Split(';');
                        foreach (var item in opcoes)
                        {
                            opcoesMultiCheck.Add(new MultiCheckViewModel
                            {
                                Opcao = item,
                                Resposta = false
                            });
                        }
                    }

                    return opcoesMultiCheck;
                }

                return new List<MultiCheckViewModel>();
            }
        }

        #region Propriedades
        [Obrigatorio]
        [NaoSerializarOData]
        public UsuarioMedSecaoProntuario UsuarioMedSecaoProntuario { get; set; }
        [Obrigatorio]
        public TipoRespostaProntuario TipoRespostaProntuario { get; set; }
        [TamanhoString(1000)]
        public string TipoRespostaProntuarioConfiguracao { get; set; }
        [Obrigatorio]
        [TamanhoString(1000)]
        [ExibirAuditoria]
        public string Descricao { get; set; }
        [Obrigatorio]
        public int Ordenacao { get; set; }
        #endregion
    }
}
