using System.ComponentModel;

namespace Pelnerex.SharedKernel.Domain.NFSe
{
    /// <summary>
    /// State of a batch, set by LoteNfsDto.CheckStatus.
    /// </summary>
    public enum StatusLoteNfs
    {
        [Description("NFS-e enviada")]
        NfseFoiEnviada = 1,

        [Description("NFS-e emitida com sucesso")]
        NfseEmitidaComSucesso = 2,
    }
}
