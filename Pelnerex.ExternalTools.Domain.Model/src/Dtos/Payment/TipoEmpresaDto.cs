namespace Pelnerex.ExternalTools.Domain.Model.Dtos.Payment
{
    /// <summary>
    /// Classe de tipo de empresa
    /// </summary>
    public class TipoEmpresaDto
    {
        #region Construtores

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public TipoEmpresaDto()
        {
        }

        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="codigo">Codigo do tipo da empresa</param>
        /// <param name="sigla">Sigla do do tipo da empresa (Se não preenchido, usa ele mesmo do Código)</param>
        public TipoEmpresaDto(string codigo, string sigla = null)
        {
            Codigo = codigo;
            // Null, empty or whitespace sigla falls back to the code, e.g. ("LTDA") gives Sigla
            // "LTDA"; only a non-blank sigla is kept.
            if (string.IsNullOrWhiteSpace(sigla))
            {
                Sigla = codigo;
            }
            else
            {
                Sigla = sigla;
            }
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Codigo do tipo da empresa
        /// </summary>
        public string Codigo { get; set; }

        /// <summary>
        /// Siga do tipo da empresa
        /// </summary>
        public string Sigla { get; set; }

        #endregion
    }
}
