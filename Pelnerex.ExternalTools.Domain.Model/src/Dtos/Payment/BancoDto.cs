namespace Pelnerex.ExternalTools.Domain.Model.Dtos.Payment
{
    /// <summary>
    /// Classe de banco
    /// </summary>
    public class BancoDto
    {
        #region Construtores

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public BancoDto()
        {
        }

        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="codigo">Código do banco</param>
        /// <param name="nome">Nome do banco</param>
        public BancoDto(string codigo, string nome)
        {
            // Code and name are stored as given; the code is kept as a string, so any leading
            // zeros survive.
            Codigo = codigo;
            Nome = nome;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Código do banco
        /// </summary>
        public string Codigo { get; set; }

        /// <summary>
        /// Nome do banco
        /// </summary>
        public string Nome { get; set; }

        #endregion
    }
}
