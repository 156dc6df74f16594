namespace Pelnerex.ExternalTools.Domain.Model.Dtos.Payment
{
    /// <summary>
    /// Classe de área de negócio
    /// </summary>
    public class AreaNegocioDto
    {
        #region Construtores

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public AreaNegocioDto()
        {
        }

        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="codigo">Codigo da area de negócio</param>
        /// <param name="descricao">Descrição</param>
        public AreaNegocioDto(string codigo, string descricao)
        {
            // Plain pair of code and description as returned by the payment gateway; no validation
            // is done here.
            Codigo = codigo;
            Descricao = descricao;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Codigo da area de negócio
        /// </summary>
        public string Codigo { get; set; }

        /// <summary>
        /// Descrição da área de negócio
        /// </summary>
        public string Descricao { get; set; }

        #endregion
    }
}
