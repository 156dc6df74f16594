/*
 * View entity for a procedure: code, description, a synonym with its metaphone string, and an
 * active flag.
 */
namespace Pelnerex.LorlaTec.Dominio.Entidades.View
{
    public class ProcedimentoView : Fenbetec.Dominio.Entidades.EntidadeBase
    {
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public string Sinonimo { get; set; }
        public string SinonimoMetaphone { get; set; }
        public bool Ativo { get; set; }
    }
}
