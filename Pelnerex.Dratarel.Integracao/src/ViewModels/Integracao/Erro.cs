/*
 * Error element that replies carry in place of their data.
 */
namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao
{
    public class Erro
    {
        public string Codigo { get; set; }
        public string Descricao { get; set; }

        /// <summary>
        /// Joins code and description, e.g. "12 - Falha". A null part renders as empty.
        /// </summary>
        public string DescricaoCompleta() => $"{Codigo} - {Descricao}";
    }
}
