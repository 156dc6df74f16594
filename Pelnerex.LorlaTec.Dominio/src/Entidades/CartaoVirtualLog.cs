using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>
    /// Define o histórico dos acessos por QRCode no portal de beneficiario
    /// </summary>        
    public class CartaoVirtualLog : EntidadeBase, IAggregateRoot
    {        
        /// <summary>
        /// Log entry for one check of a beneficiary's virtual card by QR code.
        /// </summary>
        public CartaoVirtualLog()
        {            
        }

        /// <summary>
        /// The beneficiary is taken from beneficiarioConvenio, so that argument must not be null.
        /// Compativel stores the validity result given by the caller and is not worked out here.
        /// </summary>
        public CartaoVirtualLog(UsuarioMed contratado, BeneficiarioConvenio beneficiarioConvenio, string token, bool tokenIsValid)
        {
            UsuarioMed = contratado;
            Beneficiario = beneficiarioConvenio.Beneficiario;
            Token = token;
            Compativel = tokenIsValid;
        }

        /// <summary>
        /// Beneficiário que apresentou o cartão virtual.
        /// </summary>        
        [Obrigatorio]
        public virtual Beneficiario Beneficiario { get; set; }

        /// <summary>
        /// Usuário que validou o cartão virtual.
        /// </summary>        
        [Obrigatorio]
        public virtual UsuarioMed UsuarioMed { get; set; }

        /// <summary>
        /// Caso seja uma liberação forçada, a justificativa do profissional será armazenada neste campo
        /// </summary>
        [TamanhoString(100)]
        [ExibirAuditoria()]
        public virtual string Motivo { get; set; }

        /// <summary>
        /// Define se o token apresentado é válido
        /// </summary>
        public virtual bool? Compativel { get; set; }

        /// <summary>
        /// Token that was presented, stored as received and limited to 100 characters.
        /// </summary>
        [TamanhoString(100)]
        public virtual string Token { get; set; }
    }
}
