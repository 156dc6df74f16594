/*
 * One price band of a plan, valid for user counts from the minimum to the maximum inclusive, as
 * GetFaixaValor compares them.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Entities
{
    public class PlanoFaixaAuth : EntityBase
    {        
        public PlanoAuth PlanoAuth { get; set; }
        
        public int QuantidadeMinimaUsuario { get; set; }
        
        public int QuantidadeMaximaUsuario { get; set; }
        
        public decimal ValorFaixa { get; set;}        
    }
}
