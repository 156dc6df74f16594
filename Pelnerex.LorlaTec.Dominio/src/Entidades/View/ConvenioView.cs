/*
 * View entity for a plan: name, ANS registry, operator code and integration system. TemIntegracao
 * is true whenever that enum's underlying value is not zero.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;

namespace Pelnerex.LorlaTec.Dominio.Entidades.View
{
    public class ConvenioView : Fenbetec.Dominio.Entidades.EntidadeBase
    {
        public string Nome { get; set; }
        public string RegistroAns { get; set; }
        public string CodigoDaOperadora { get; set; }
        public SistemaIntegracao SistemaIntegracao { get; set; }
        public bool TemIntegracao { get { return this.SistemaIntegracao != 0; } }
    }
}
