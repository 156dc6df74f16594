/*
 * Read-only host figures for memory, CPU, disk, processor count, Rx and Tx, plus an Atualizar
 * method.
 */
namespace Fenbetec.Dominio.Util
{
    public interface IHardware
    {
        long MemoriaRamTotal { get; }
        long MemoriaRamDisponivel { get; }
        float UsoCpu { get; }
        long DiscoLivre { get; }
        long TotalDisco { get; }
        short Processadores { get; }
        long Rx { get; }
        long Tx { get; }

        void Atualizar();
    }
}
