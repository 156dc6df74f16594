namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    using Pelnerex.LorlaTec.Dominio.ObjetosValor;
    using Fenbetec.Auth.Dominio.Entidades;
    using Fenbetec.Dominio.Agregacoes;
    using Fenbetec.Dominio.Entidades;
    using Fenbetec.Dominio.Validacoes;

    /// <summary>
    /// Entidade que referencia um Secretária dos médicos
    /// </summary>
    public class Secretaria : UsuarioMed, IAggregateRoot
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        public Secretaria()
        {
        }
        
        /// <summary>
        /// Perfil Secretária
        /// </summary>
        public Perfil Perfil { get; set; }
    }
}
