/*
 * Pairs one option text with a checked flag for multi-check answers.
 */
namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class MultiCheckViewModel
    {
        public string Opcao { get; set; }
        public bool Resposta { get; set; }
    }
}
