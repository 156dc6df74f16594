/*
 * Translates a message word by word. Each space-separated token that matches a Traducao key
 * (case-insensitive, trimmed) is replaced by its text in the chosen language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;

namespace Pelnerex.SharedKernel.Domain.Model.Extensions
{
    public static class TraducaoExtensions
    {
        /// <summary>
        /// A null or empty list returns the input unchanged, even when the input is null. E.g.
        /// "validation.obrigatorio x" in PtBr gives "Obrigatório x".
        /// </summary>
        public static string Translate(this IList<Traducao> traducoes, string mensagemFull, Linguagem linguagem = Linguagem.PtBr)
        {
            if (traducoes == null || !traducoes.Any())
            {
                return mensagemFull;
            }

            if (mensagemFull == null)
            {
                return null;
            }

            var array = mensagemFull.Split(" ");
            var lista = new List<string>();

            foreach (var mensagem in array)
            {
                // When keys repeat, the first match wins. An entry with a null Mensagem throws.
                var traducao = traducoes.FirstOrDefault(x =>
                    x.Mensagem.ToLower().Trim() == mensagem.ToLower().Trim());

                lista.Add(traducao != null ? traducao.Traduzir(linguagem) : mensagem);
            }

            return string.Join(" ", lista);
        }
    }
}
