/*
 * Outcome of an SMS send: the control id, a numeric status, a details text and the subscriber
 * data.
 */
namespace Fenbetec.Dominio.ObjetosValor
{
    public class RetornoSms
    {
        public long IdControle { get; set; }
        public short Status { get; set; }
        public string Detalhes { get; set; }
        public DadosAssinanteSms DadosAssinanteSms { get; set; }
    }
}
