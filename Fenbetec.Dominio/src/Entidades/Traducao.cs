/*
 * A message key with optional texts for three languages, where Traduzir picks the text for a
 * language and falls back to the key.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Validacoes;

namespace Fenbetec.Dominio.Entidades
{
    public class Traducao : EntidadeBase, IAggregateRoot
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

        public string Traduzir(Linguagem linguagem)
        {
            // Only null falls back to Mensagem, so an empty translation is returned as it stands.
            // Any language outside the three cases also gives Mensagem.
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
    }
}
