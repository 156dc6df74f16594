using System.Collections.Generic;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Validacoes;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>
    /// Define um Envio de guias em lote para o convênio
    /// </summary>    
    public class EnvioLote : EntidadeBase, IAggregateRoot
    {        
        /// <summary>
        /// Starts with an empty list so code can add guides without a null check on Guias.
        /// </summary>
        public EnvioLote()
        {
            Guias = new List<GuiaLote>();
        }        

        /// <summary>
        /// Colour name used to display the batch status. It is the enum description in lower case,
        /// so a change to a StatusColor description changes this value. Any status not listed falls
        /// back to Nenhum.
        /// </summary>
        public string StatusEnvioLoteColor
        {
            get
            {
                switch (StatusEnvioLote)
                {
                    // NaoEnviado and Removido both map to red, so the colour alone cannot tell
                    // these two states apart.
                    case StatusEnvioLote.NaoEnviado:
                        return StatusColor.Vermelho.GetDescription().ToLower();
                    case StatusEnvioLote.EmAnalise:
                        return StatusColor.Azul.GetDescription().ToLower();
                    case StatusEnvioLote.Rejeitado:
                        return StatusColor.Laranja.GetDescription().ToLower();
                    case StatusEnvioLote.Processado:
                        return StatusColor.Verde.GetDescription().ToLower();
                    case StatusEnvioLote.Removido:
                        return StatusColor.Vermelho.GetDescription().ToLower();
                    default:
                        return StatusColor.Nenhum.GetDescription().ToLower();
                }
            }
        }

        /// <summary>
        /// Contratado que enviou as guias
        /// </summary>
        [Obrigatorio]
        public virtual UsuarioMed Contratado { get; set; }

        /// <summary>
        /// Número de identificação do lote no sistema
        /// </summary>
        [Obrigatorio]
        [TamanhoString(20)]
        public virtual string NumeroLote { get; set; }

        /// <summary>
        /// Número de identificação do lote para o convênio
        /// </summary>
        [TamanhoString(20)]
        public virtual string NumeroProtocolo { get; set; }

        /// <summary>
        /// Status do envio do lote
        /// </summary>
        [Obrigatorio]
        public virtual StatusEnvioLote StatusEnvioLote { get; set; }

        /// <summary>
        /// Versão do TISS utilizado para a geração do arquivo
        /// </summary>
        [Obrigatorio]
        public virtual VersaoTiss VersaoTiss { get; set; }        

        /// <summary>
        /// Descrição de uma glosa caso tenha sido rejeitado
        /// </summary>
        [TamanhoString(200)]
        [ExibirAuditoria()]
        public virtual string DescricaoGlosa { get; set; }

        /// <summary>
        /// Define o nome do arquivo a ser enviado.
        /// </summary>        
        [Obrigatorio]
        [TamanhoString(100)]
        public virtual string NomeArquivo { get; set; }

        /// <summary>
        /// Define o arquivo xml a ser enviado.        
        /// </summary>
        [Obrigatorio]
        [NaoSerializarOData]
        public virtual byte[] ArquivoEnvio { get; set; }

        /// <summary>
        /// Define o arquivo xml de retorno do convênio.
        /// </summary>
        [NaoSerializarOData]
        public virtual byte[] ArquivoRetorno { get; set; }

        /// <summary>
        /// Guias do convênio.
        /// </summary>
        [NaoSerializarOData]
        public virtual IList<GuiaLote> Guias { get; set; }
    }
}
