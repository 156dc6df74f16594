/*
 * Value object for a glosa: a linked Glosa entity plus an externally reported code and text,
 * combined into one description line.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Validacoes;
using System;

namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    public class StatusGlosa : ObjetoValor<StatusGlosa>
    {
        public StatusGlosa() 
        {
            GlosaCodigoWs = null;
        }
        public Glosa Glosa { get; set; }
        public int? GlosaCodigoWs { get; set; }
        [TamanhoString(5000)]
        public string GlosaDescricaoWs { get; set; }

        public string DescricaoGlosaWsCompleta
        {
            get
            {
                if (!TemGlosa) return null;

                // Newlines become ". " and single quotes are removed; if the cleaned text is
                // blank, Glosa.Descricao is used instead.
                string descWs = GlosaDescricaoWs?.Replace(Environment.NewLine, ". ").Replace("'", String.Empty);

                if (string.IsNullOrWhiteSpace(descWs))
                    descWs = Glosa?.Descricao;

                // With code 1705 and a text of X and Y on two lines, the result is "1705 - X. Y".
                // A null code gives an empty prefix, so the result is " - X. Y".
                return GlosaCodigoWs.ToString() + " - " + descWs;
            }
        }

        public bool TemGlosa { get { return GlosaCodigoWs.HasValue || !String.IsNullOrWhiteSpace(GlosaDescricaoWs) || Glosa != null; } }
    }
}
