/*
 * Looks up a beneficiary's open boletos without a login, using the card number, birth date and CPF
 * supplied by the caller. The card is first used to find the stored beneficiary within the
 * convênio from RetornaConvenioDaldaren. The CPF and birth date must then match that record before
 * the integration service is asked for open boletos. Each rejection or empty result returns an
 * empty list and appends a reason to Mensagens, so callers read that list to learn why nothing
 * came back.
 */
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Boleto;
using Pelnerex.LorlaTec.Dominio.Integracao;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ViewModels;
using System;
using System.Collections.Generic;
using System.Net;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoConsultaBoletoDemonstrativoIr
    {
        /// <summary>
        /// Collects the messages written by ConsultaBoletosAbertosSemLogin; nothing here clears it,
        /// so messages from earlier calls on the same instance stay in it.
        /// </summary>
        public List<Retorno> Mensagens;

        private readonly ServicoConvenio _servicoConvenio;
        private readonly IServicoIntegracao _servicoIntegracao;
        private readonly ServicoBeneficiario _servicoBeneficiario;

        public ServicoConsultaBoletoDemonstrativoIr(ServicoConvenio servicoConvenio, IServicoIntegracao servicoIntegracao, ServicoBeneficiario servicoBeneficiario)
        {
            _servicoConvenio = servicoConvenio;
            _servicoIntegracao = servicoIntegracao;
            _servicoBeneficiario = servicoBeneficiario;

            Mensagens = new List<Retorno>();
        }

        public IList<BoletoAberto> ConsultaBoletosAbertosSemLogin(string cartaoBeneficiario, string dataNasc, string cpf)
        {
            var dataDeNasc = new DateTime();

            // Fetched before any validation because its Id scopes the beneficiary lookup and the
            // whole object is passed to the boleto query.
            var convenio = _servicoConvenio.RetornaConvenioDaldaren();

            if (string.IsNullOrWhiteSpace(cartaoBeneficiario))
            {
                Mensagens.Add("Informe o número do cartao do beneficiário!");
                return new List<BoletoAberto>();
            }

            if (string.IsNullOrWhiteSpace(cpf))
            {
                Mensagens.Add("Informe o número do CPF do beneficiário!");
                return new List<BoletoAberto>();
            }

            try
            {
                // DateTime.Parse uses the current culture; null, empty or unparsable text throws,
                // and the catch turns that into the invalid-date message.
                dataDeNasc = DateTime.Parse(dataNasc);
            }
            catch (Exception)
            {
                Mensagens.Add("Data de Nascimento inválida!");
                return new List<BoletoAberto>();
            }

            // The lookup and the CPF comparison below use the values returned by RemoveMascara,
            // not the raw input, so the stored Cpf must match that form.
            cartaoBeneficiario = cartaoBeneficiario.RemoveMascara();
            cpf = cpf.RemoveMascara();
            var beneficiario = _servicoBeneficiario.RetornaDadosAtuaisBeneficiario(cartaoBeneficiario, convenio.Id);

            if (beneficiario == null)
            {
                Mensagens.Add("Beneficiário não encontrado!");
                return new List<BoletoAberto>();
            }

            // Both CPF and birth date must match. DateTime equality includes the time of day, so a
            // date-only string parsed to midnight matches only a stored midnight value.
            if (beneficiario.Cpf != cpf || beneficiario.DataNascimento != dataDeNasc)
            {
                Mensagens.Add("Data de Nascimento ou CPF de beneficiário inválidos!");
                return new List<BoletoAberto>();
            }


            // The second and third arguments are null and an empty string, so here only the card
            // and the convênio narrow the query.
            var boletos = _servicoIntegracao.ConsultaBoletosAbertos(cartaoBeneficiario, null, string.Empty, convenio);
            // Having no open boletos is recorded as a message paired with
            // HttpStatusCode.InternalServerError, and the caller still receives an empty list.
            if (boletos.Count == 0)
            {
                Mensagens.Add(new Exception("Não existem boletos em aberto!"), HttpStatusCode.InternalServerError);
                return new List<BoletoAberto>();
            }

            return boletos;
        }
    }
}
