using System.Collections.Generic;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;
using System;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>
    /// Define uma Guia de um lote
    /// </summary>    
    public class GuiaLote : EntidadeBase
    {
        /// <summary>
        /// Glosas stays null until it is set or AddGlosa is called. TemGlosa keeps its default of
        /// false until then.
        /// </summary>
        public GuiaLote()
        {                       
        }
        
        /// <summary>
        /// Records one denial for this guide and marks it as denied. The description is not checked
        /// here; its limit of 200 characters is enforced by the attribute on GlosaGuiaLote.
        /// </summary>
        public void AddGlosa(string descricao)
        {
            if (Glosas == null)
            {
                // This assignment goes through the setter, which sets TemGlosa to false for the
                // empty list. The Add below is what turns it back to true.
                Glosas = new List<GlosaGuiaLote>();
            }

            var glosa = new GlosaGuiaLote
            {
                GuiaLote = this,
                Descricao = descricao,
                UltimaAlteracao = DateTime.Now
            };

            Glosas.Add(glosa);
            // Set by hand because adding straight to the list does not go through the Glosas
            // setter.
            TemGlosa = true;
        }

        private IList<GlosaGuiaLote> _glosas;
        /// <summary>
        /// Replacing the list recalculates TemGlosa. Adding or removing items on the current list
        /// does not, so TemGlosa only follows Glosas through this setter or AddGlosa.
        /// </summary>
        public IList<GlosaGuiaLote> Glosas
        {
            get => _glosas;
            set
            {
                _glosas = value;
                SetGlosas(value);
            }
        }
        /// <summary>
        /// TemGlosa is true only when the assigned list has at least one item.
        /// </summary>
        private void SetGlosas(IList<GlosaGuiaLote> value)
        {
            TemGlosa = value != null && value.Any();
        }

        /// <summary>
        /// Lote ao qual esta guia pertence
        /// </summary>
        [Obrigatorio]
        public virtual EnvioLote EnvioLote { get; set; }

        /// <summary>
        /// Número da Guia do Prestador (gerado pelo Prestador).
        /// </summary>
        [Obrigatorio]
        [TamanhoString(20)]
        public virtual string NumeroGuiaPrestador { get; set; }

        /// <summary>
        /// Número da Guia da Operadora (gerado pela Operadora)        
        /// </summary>
        [TamanhoString(20)]
        public virtual string NumeroGuiaOperadora { get; set; }

        /// <summary>
        /// Número da Carteira do Beneficiário da Guia. NumeroCartaoBeneficiario Operadora
        /// </summary>
        [Obrigatorio]
        [TamanhoString(50)]
        public virtual string NumeroCartaoBeneficiario { get; set; }

        /// <summary>
        /// Nome do Beneficiário atendido
        /// </summary>
        [TamanhoString(100)]
        [ExibirAuditoria()]
        public virtual string NomeBeneficiario { get; set; }

        /// <summary>
        /// Tem Glosa
        /// </summary>
        public virtual bool TemGlosa { get; set; }
    }
}
