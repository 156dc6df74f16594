/*
 * Translation entry keyed by a message key (Mensagem) that holds text in three languages. Its
 * lookup falls back to the key when the text for a language is missing. A fixed in-code list
 * supplies a few entries that carry only Portuguese text.
 */
using System.Collections.Generic;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.SharedKernel.Domain.Model.Entities
{
    public class Traducao : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        [TamanhoString(200)]
        public string Mensagem { get; set; }

        [TamanhoString(400)]
        public string PtBr { get; set; }

        [TamanhoString(400)]
        public string EnUs { get; set; }

        [TamanhoString(400)]
        public string EsAl { get; set; }

        /// <summary>
        /// Returns the text for the given language, or Mensagem when that text is null. An empty
        /// string is returned as it is, not replaced. Any enum value not listed here also gets
        /// Mensagem.
        /// </summary>
        public string Traduzir(Linguagem linguagem)
        {
            switch (linguagem)
            {
                case Linguagem.EnUs:
                    return EnUs ?? Mensagem;
                case Linguagem.EsAl:
                    return EsAl ?? Mensagem;
                case Linguagem.PtBr:
                    return PtBr ?? Mensagem;
                default:
                    return Mensagem;
            }
        }
        
        /// <summary>
        /// Builds a new list on every call, so callers may change it. Only PtBr is set on these
        /// entries, so Traduzir for EnUs or EsAl returns the key itself.
        /// </summary>
        public static List<Traducao> GetTranslatesOffline()
        {
            return new List<Traducao>
            {
                new Traducao { Mensagem = "data.placeholderDefault", PtBr = "Selecione..." },
                new Traducao { Mensagem = "validation.obrigatorio", PtBr = "Obrigatório" },
                new Traducao { Mensagem = "validation.recaptcha.encodedResponse.naoInformado", PtBr = "Recaptcha response não informado" },
                new Traducao { Mensagem = "validation.recaptcha.encodedResponse.invalido", PtBr = "Recaptcha inválido" },
                new Traducao { Mensagem = "validation.usuarioPerfilAuth.semPerfil", PtBr = "Usuário sem perfil cadastrado" },
            };
        }
    }
}
