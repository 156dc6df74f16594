/*
 * Request to send one SMS: a control id, the phone number, the message text and the subscriber
 * data it concerns.
 */
namespace Fenbetec.Dominio.ObjetosValor
{
    public class ParamsSms
    {
        public long IdControle { get; set; }
        public string Celular { get; set; }
        public string Mensagem { get; set; }
        public DadosAssinanteSms DadosAssinanteSms { get; set; }
    }
}
