/*
 * Carries an attached file's bytes and name, the clinic visit and the prontuário question it
 * belongs to, and the answer text.
 */
namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class AnexoProntuarioViewModel
    {
        public long AtendimentoClinicaId { get; set; }
        public byte[] Arquivo { get; set; }
        public string NomeArquivo { get; set; }
        public long AtendimentoSecaoPerguntaId { get; set; }
        public string Resposta { get; set; }
    }
}
