/*
 * One option of a multiple-choice question and whether it is ticked.
 */
namespace Pelnerex.Clinic.Domain.Model.Dto
{
    public class MultiCheckDto
    {
        public string Opcao { get; set; }
        public bool Resposta { get; set; }
    }
}
