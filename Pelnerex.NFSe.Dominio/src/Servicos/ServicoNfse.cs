/*
 * Routes NFS-e operations to one of three provider services based on the request's
 * TipoEmissorNfse. Each method switches on that value, calls the matching provider, points
 * Mensagens at that provider's message list and returns its boolean result. Types without a case
 * get a "não homologado" message and false. Only reception and cancellation handle SigissV200,
 * while both lot queries handle just GinfesV301 and SimplissV125.
 */
using System.Collections.Generic;
using Fenbetec.Dominio.NFSe;

namespace Pelnerex.NFSe.Dominio.Servicos
{
    /// <summary>
    /// The three provider instances are created once in the constructor and reused for every call
    /// on this object.
    /// </summary>
    public class ServicoNfse: IServicoNfse
    {
        private readonly ServicoNFsGinfesV301 _servicoNFsGinfesV301;
        private readonly ServicoNFSeSigissV200 _servicoNfSeSigissV200;
        private readonly ServicoNFSeSimplissV125 _servicoNfSeSimplissV125;
        public ServicoNfse()
        {
            _servicoNFsGinfesV301 = new ServicoNFsGinfesV301();
            _servicoNfSeSigissV200 = new ServicoNFSeSigissV200();
            _servicoNfSeSimplissV125 = new ServicoNFSeSimplissV125();
            // Starts as an empty list so the default branches can add a message even before any
            // provider has run.
            Mensagens = new List<string>();
        }

        /// <summary>
        /// After a provider call this is that provider's own list, not a copy. A later
        /// default-branch message is therefore appended to that provider's list.
        /// </summary>
        public IList<string> Mensagens { get; set; }

        public bool RecepcionarLoteRps(LoteNfsViewModel loteNfsViewModel)
        {
            switch (loteNfsViewModel.TipoEmissorNfse)
            {
                case TipoEmissorNfse.GinfesV301:
                    var retornoGinfesV301 = _servicoNFsGinfesV301.RecepcionarLoteRps(loteNfsViewModel);
                    Mensagens = _servicoNFsGinfesV301.Mensagens;
                    return retornoGinfesV301;
                case TipoEmissorNfse.SigissV200:
                    // For Sigiss, lot reception is handled by GerarNotaFiscal.
                    var retornoSigissV200 = _servicoNfSeSigissV200.GerarNotaFiscal(loteNfsViewModel);
                    Mensagens = _servicoNfSeSigissV200.Mensagens;
                    return retornoSigissV200;
                case TipoEmissorNfse.SimplissV125:
                    var retornoSimplissV125 = _servicoNfSeSimplissV125.RecepcionarLoteRps(loteNfsViewModel);
                    Mensagens = _servicoNfSeSimplissV125.Mensagens;
                    return retornoSimplissV125;
                default:
                    Mensagens.Add("Tipo de Emissor não homologado!");
                    return false;
            }
        }

        public bool ConsultarLoteRps(LoteNfsViewModel loteNfsViewModel)
        {
            // There is no SigissV200 case here, so a Sigiss lot ends in the default branch and
            // returns false.
            switch (loteNfsViewModel.TipoEmissorNfse)
            {
                case TipoEmissorNfse.GinfesV301:
                    var retornoGinfesV301 = _servicoNFsGinfesV301.ConsultarLoteRps(loteNfsViewModel);
                    Mensagens = _servicoNFsGinfesV301.Mensagens;
                    return retornoGinfesV301;
                case TipoEmissorNfse.SimplissV125:
                    var retornoSimplissV125 = _servicoNfSeSimplissV125.ConsultarLoteRps(loteNfsViewModel);
                    Mensagens = _servicoNfSeSimplissV125.Mensagens;
                    return retornoSimplissV125;
                default:
                    Mensagens.Add("Tipo de Emissor não homologado!");
                    return false;
            }
        }

        public bool ConsultarSituacaoLoteRps(LoteNfsViewModel loteNfsViewModel)
        {
            // Same routing as ConsultarLoteRps: GinfesV301 and SimplissV125 only.
            switch (loteNfsViewModel.TipoEmissorNfse)
            {
                case TipoEmissorNfse.GinfesV301:
                    var retornoGinfesV301 = _servicoNFsGinfesV301.ConsultarSituacaoLoteRps(loteNfsViewModel);
                    Mensagens = _servicoNFsGinfesV301.Mensagens;
                    return retornoGinfesV301;
                case TipoEmissorNfse.SimplissV125:
                    var retornoSimplissV125 = _servicoNfSeSimplissV125.ConsultarSituacaoLoteRps(loteNfsViewModel);
                    Mensagens = _servicoNfSeSimplissV125.Mensagens;
                    return retornoSimplissV125;
                default:
                    Mensagens.Add("Tipo de Emissor não homologado!");
                    return false;
            }
        }

        public bool CancelarNfse(LoteNfsRpsViewModel rps)
        {
            // The emitter type is read from the nested LoteNfsViewModel, so a null there throws
            // before any branch runs.
            switch (rps.LoteNfsViewModel.TipoEmissorNfse)
            {
                case TipoEmissorNfse.GinfesV301:
                    var retornoGinfesV301 = _servicoNFsGinfesV301.CancelarNFSe(rps);
                    Mensagens = _servicoNFsGinfesV301.Mensagens;
                    return retornoGinfesV301;
                case TipoEmissorNfse.SigissV200:
                    // For Sigiss, cancellation is handled by CancelarNotaFiscal.
                    var retornoSigissV200 = _servicoNfSeSigissV200.CancelarNotaFiscal(rps);
                    Mensagens = _servicoNfSeSigissV200.Mensagens;
                    return retornoSigissV200;
                case TipoEmissorNfse.SimplissV125:
                    var retornoSimplissV125 = _servicoNfSeSimplissV125.CancelarNFSe(rps);
                    Mensagens = _servicoNfSeSimplissV125.Mensagens;
                    return retornoSimplissV125;
                default:
                    Mensagens.Add("Tipo de Emissor não homologado!");
                    return false;
            }
        }
    }
}
