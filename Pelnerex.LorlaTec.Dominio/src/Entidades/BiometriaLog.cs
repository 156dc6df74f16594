using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>
    /// Define o histórico das biometrias
    /// </summary>        
    public class BiometriaLog : EntidadeBase, IAggregateRoot
    {        
        /// <summary>
        /// Log entry for one biometric attempt. Compativel is recomputed whenever Confianca or
        /// ConfiancaConsiderada is set.
        /// </summary>
        public BiometriaLog()
        {            
        }

        /// <summary>
        /// The argument is not read. The result always comes from the two stored values, so the
        /// order in which they are set does not matter. If either value is null, the lifted &lt;=
        /// gives false, so Compativel becomes false, never null. For example, threshold 0.80 with
        /// confidence 0.85 gives true, and with 0.79 gives false.
        /// </summary>
        public void SetCompativel(object arg)
        {
            Compativel = ConfiancaConsiderada <= Confianca;
        }

        /// <summary>
        /// Tipo biometria utilizada neste login do beneficiário
        /// </summary>
        [Obrigatorio]
        public virtual TipoBiometria TipoBiometria { get; set; }

        /// <summary>
        /// Beneficiário que empregou esta biometria.
        /// </summary>        
        [Obrigatorio]
        public virtual Beneficiario Beneficiario { get; set; }

        /// <summary>
        /// Identificador da face detectada
        /// </summary>
        [TamanhoString(100)]
        public virtual string FaceDetectadaId { get; set; }

        /// <summary>
        /// Base64 da face
        /// </summary>
        [ExibirAuditoria()]
        [NaoSerializarOData]
        public virtual string FaceDetectadaImagem { get; set; }

        /// <summary>
        /// Usuário que empregou esta biometria.
        /// </summary>        
        [Obrigatorio]
        public virtual UsuarioMed Contratado { get; set; }

        /// <summary>
        /// Usuário que empregou esta biometria.
        /// </summary>        
        public virtual UsuarioMed Usuario { get; set; }

        /// <summary>
        /// Define se a biometria coletada é compatível 
        /// </summary>
        public virtual bool? Compativel { get; set; }

        /// <summary>
        /// Define a confiança da biometria
        /// </summary>
        private decimal? _confianca;

        /// <summary>
        /// Setting the confidence recalculates Compativel against the current threshold.
        /// </summary>
        public virtual decimal? Confianca
        {
            get => _confianca;
            set
            {
                _confianca = value;
                SetCompativel(value);
            }
        }

        private decimal? _confiancaConsiderada;

        /// <summary>
        /// Define a confiança mínima considerada para a biometria
        /// </summary>
        public virtual decimal? ConfiancaConsiderada
        {
            get => _confiancaConsiderada;
            set
            {
                _confiancaConsiderada = value;
                SetCompativel(value);
            }
        }

        /// <summary>
        /// Plain id of the stored biometric record, kept without a navigation property.
        /// </summary>
        public virtual long? BeneficiarioBiometriaId { get; set; }

        /// <summary>
        /// Caso seja uma liberação forçada, a justificativa do profissional será armazenada neste campo
        /// </summary>
        [TamanhoString(5000)]
        [NaoSerializarOData]
        public virtual string Justificativa { get; set; }

        /// <summary>
        /// Tipo de Log gravado no sistema
        /// </summary>
        [Obrigatorio]
        public virtual TipoLogBiometria TipoLogBiometria { get; set; }

    }
}
