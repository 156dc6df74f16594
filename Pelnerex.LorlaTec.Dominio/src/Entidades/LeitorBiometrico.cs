using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>
    /// Leitor Biométrico
    /// </summary>        
    public class LeitorBiometrico : EntidadeBase, IAggregateRoot
    {
        /// <summary>
        /// Biometric reader as set up in the system. Both its name and its SignalR port are marked
        /// as unique, so two readers cannot share a port.
        /// </summary>
        public LeitorBiometrico()
        {            
        }

        /// <summary>
        /// Nome a ser exibido no sistema
        /// </summary>
        [Obrigatorio]
        [Unico(false)]
        [TamanhoString(100)]
        [ExibirAuditoria()]
        public virtual string Descricao { get; set; }

        /// <summary>
        /// Porta utilizada pelo signalr que faz a comunicação do sistema
        /// com o Leitor Biométrico. 
        /// Obs: Alterar apenas em casos onde a porta possa estar ocupada
        /// </summary>
        [Obrigatorio]
        [Unico(false)]
        public virtual int PortaSignalr { get; set; }
    }
}
