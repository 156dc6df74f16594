/*
 * A summary of a contracted provider: id, name and type text. Each boolean switches one behaviour
 * on or off, such as typing a card number, biometrics, or syncing external guides.
 */
namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class ContratadoViewModel
    {
        public long Id { get; set; }

        public string Nome { get; set; }

        public string Tipo { get; set; }

        public bool PodeDigitarNumeroCartao { get; set; }

        public bool BiometriaDesabilitada { get; set; }

        public bool LiberarExecucaoTodosProcedimentos { get; set; }

        public bool UtilizarProfissionalExecutante { get; set; }

        public bool PodeSincronizarGuiasExternas { get; set; }

        public bool PermiteLiberarValidacaoBiometria { get; set; }
    }
}
