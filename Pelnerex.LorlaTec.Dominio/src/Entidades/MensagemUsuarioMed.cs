namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    using Fenbetec.Dominio.Agregacoes;
    using Fenbetec.Dominio.Entidades;
    using Fenbetec.Dominio.Validacoes;
    using System;

    /// <summary>
    /// Links one message to one medical user and records that user's read and delete dates.
    /// </summary>
    public class MensagemUsuarioMed : EntidadeBase, IAggregateRoot
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        public MensagemUsuarioMed()
        {
        }

        /// <summary>
        /// Mensagem recebida pelo usuário
        /// </summary>
        [Obrigatorio]
        public Mensagem Mensagem { get; set; }

        /// <summary>
        /// The user who receives the message. A null DataLeitura means it is still unread.
        /// </summary>
        [Obrigatorio]
        public UsuarioMed UsuarioMed { get; set; }

        /// <summary>
        /// Data da leitura da mensagem. Null enquanto não lida 
        /// </summary>
        public DateTime? DataLeitura { get; set; }

        /// <summary>
        /// Data que o usuário excluiu a mensagem
        /// </summary>
        public DateTime? DataExclusao { get; set; }
    }
}
