namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    using Pelnerex.LorlaTec.Dominio.ObjetosValor;
    using Fenbetec.Dominio.Agregacoes;
    using Fenbetec.Dominio.Entidades;
    using Fenbetec.Dominio.Validacoes;
    using System;
    using System.Collections.Generic;


    /// <summary>
    /// Entidade que representa uma mensagem enviada aos usuários médicos.
    /// </summary>
    public class Mensagem : EntidadeBase, IAggregateRoot
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        public Mensagem()
        {
            Importante = false;
            Anexo = false;
        }

        /// <summary>
        /// <see cref="TipoMensagem"/>
        /// </summary>
        [Obrigatorio]
        public TipoMensagem TipoMensagem { get; set; }

        /// <summary>
        /// Remetente da mensagem
        /// </summary>
        [Obrigatorio]
        [TamanhoString(100)]
        public string Remetente { get; set; }

        /// <summary>
        /// Assunto da mensagem. Texto que resume o conteúdo da mensagem
        /// </summary>
        [Obrigatorio]
        [TamanhoString(200)]
        public string Assunto { get; set; }

        /// <summary>
        /// Descrição da mensagem
        /// </summary>
        [Obrigatorio]
        [TamanhoString(5000)]
        [NaoSerializarOData]
        public string Descricao { get; set; }

        /// <summary>
        /// Data limite para que a mensagem seja visualizada pelos destinatários
        /// </summary>
        public DateTime? DataValidade { get; set; }

        /// <summary>
        /// Indica se a mensagem é importante.
        /// </summary>
        public bool Importante { get; set; }

        /// <summary>
        /// Indica se a mensagem é enviada para todos os usários médicos
        /// </summary>
        public bool TodosUsuarios { get; set; }

        /// <summary>
        /// Indica se a mensagem possui anexo ou não
        /// </summary>
        public bool Anexo { get; set; }

        /// <summary>
        /// Lista de destinatários da mensagem
        /// </summary>
        [NaoSerializarOData]
        public IList<MensagemDestinatario> Destinatarios { get; set; }
    }
}
