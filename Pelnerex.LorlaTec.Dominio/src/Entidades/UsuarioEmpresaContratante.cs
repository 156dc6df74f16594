using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Attributes = Fenbetec.Dominio.Validacoes.AttributeListCollection;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    /// <summary>    
    /// Entidades que definem as empresas contratantes dos beneficiários. 
    /// Algumas operadoras necessitam apenas destes dados para realizar faturamento e liberação de guias.
    /// </summary>
    public class UsuarioEmpresaContratante : EntidadeBase
    {
        /// <summary>
        /// Links a company user to one contracting employer. Both sides are required, and the user
        /// side is kept out of OData output to avoid a back-reference.
        /// </summary>
        public UsuarioEmpresaContratante()
        {
        }

        /// <summary>
        /// Beneficiário que possui empregos lançados no sistema
        /// </summary>        
        [Obrigatorio]
        [NaoSerializarOData]
        public virtual UsuarioEmpresa UsuarioEmpresa { get; set; }

        /// <summary>
        /// Empresa que o beneficiário trabalha.
        /// </summary>
        [Obrigatorio]
        public virtual EmpresaContratante EmpresaContratante { get; set; }
    }
}
