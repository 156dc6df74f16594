/*
 * Produces an eligibility receipt PDF for a stored eligibility record, once the given contracted
 * party and agreement are confirmed to be linked. The method checks the link first, then the
 * record, recording a message and returning false at the first miss, and otherwise returns the PDF
 * service's result.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Pdf;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System.Collections.Generic;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    /// <summary>
    /// Servico Xml Elegibilidade.
    /// </summary>
    public class ServicoXmlElegibilidade : ServicoCrud<XmlElegibilidade>
    {
        public ServicoXmlElegibilidade(IRepositorioHelper repositorioHelper, ServicoConsulta<ContratadoConvenio> servicoContratadoConvenio, IServicoPdf servicoPdf) : base(repositorioHelper)
        {
            _servicoContratadoConvenio = servicoContratadoConvenio;
            _servicoPdf = servicoPdf;
        }

        /// <summary>
        /// Gerar PDF Comprovante Elegibilidade.
        /// </summary>
        public bool GerarComprovanteElegibilidadePdf(long xmlElegibilidadeId, long contratadoId, long convenioId, out byte[] pdfByteArray, out string sequencialTransacao)
        {
            // Reset per call so messages describe only this attempt; early failures leave a null
            // array and empty sequence.
            _mensagens = new List<string>();
            pdfByteArray = null;
            sequencialTransacao = string.Empty;

            // The link must match both ids; FirstOrDefault takes the first if several match and
            // gives null if none.
            var contratadoConvenio = _servicoContratadoConvenio.Consulta(x => x.Contratado.Id == contratadoId && x.Convenio.Id == convenioId).FirstOrDefault();

            if (contratadoConvenio == null)
            {
                _mensagens.Add("Contratado/Convênio inválido!");
                return false;
            }

            var xmlElegibilidade = Retorna(xmlElegibilidadeId);

            if (xmlElegibilidade == null)
            {
                _mensagens.Add("Elegibilidade não encontrada!");
                return false;
            }

            // The byte array, sequence number and success flag all come from the PDF service.
            return _servicoPdf.GerarComprovanteElegibilidadePdf(xmlElegibilidade, contratadoConvenio, out pdfByteArray, out sequencialTransacao);
        }

        #region Atributos

        private readonly ServicoConsulta<ContratadoConvenio> _servicoContratadoConvenio;

        private IList<string> _mensagens;

        private IServicoPdf _servicoPdf;

        #endregion
    }
}
