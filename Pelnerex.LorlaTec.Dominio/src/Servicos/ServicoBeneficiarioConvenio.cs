/*
 * Looks up a beneficiary's plan cards and the plans they give access to, and handles the virtual
 * card's time-based codes. A card counts as valid when it has no expiry date, or when the expiry
 * date is today or later. Code checks go through the injected TOTP service, and every check is
 * recorded by the card log service. Activating a virtual card searches only within the plan id
 * returned by Convenio.RetornaIdConvenioDaldaren.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Totp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoBeneficiarioConvenio : ServicoCrud<BeneficiarioConvenio>
    {
        private readonly IServicoTotp _servicoTotp;
        private readonly ServicoCartaoVirtualLog _servicoCartaoVirtualLog;
        private readonly ServicoConsulta<UsuarioMed> _servicoUsuarioMed;
        private readonly ServicoConvenio _servicoConvenio;

        public ServicoBeneficiarioConvenio(IRepositorioHelper repositorioHelper, IServicoTotp servicoTotp,
            ServicoCartaoVirtualLog servicoCartaoVirtualLog, ServicoConsulta<UsuarioMed> servicoUsuarioMed, ServicoConvenio servicoConvenio)
          : base(repositorioHelper)
        {
            _servicoTotp = servicoTotp;
            _servicoCartaoVirtualLog = servicoCartaoVirtualLog;
            _servicoUsuarioMed = servicoUsuarioMed;
            _servicoConvenio = servicoConvenio;
        }

        /// <summary>
        /// Returns the first card matching both the number and the plan, or null when there is
        /// none.
        /// </summary>
        public BeneficiarioConvenio Retorna(string numeroCartao, long convenioId)
        {
            return Consulta(x => x.NumeroCartao == numeroCartao && x.Convenio.Id == convenioId).FirstOrDefault();
        }

        /// <summary>
        /// Builds the list of plans the beneficiary can use. The optional card number narrows the
        /// list, expired cards are dropped and repeated plans are merged by Distinct. For example,
        /// two valid cards of the same plan give one entry. The first plan of type Particular is
        /// then added at the end, if one exists.
        /// </summary>
        public List<Convenio> ConsultaConveniosAgrupados(long beneficiarioId, string numeroCartao)
        {
            List<BeneficiarioConvenio> beneficiarioConvenios = Consulta(x => x.Beneficiario.Id == beneficiarioId);

            if (!string.IsNullOrWhiteSpace(numeroCartao))
            {
                beneficiarioConvenios = beneficiarioConvenios
                    .Where(x => x.NumeroCartao == numeroCartao).ToList();
            }

            var convenios = beneficiarioConvenios
                .Where(x => x.ValidadeCartao == null || (x.ValidadeCartao >= DateTime.Now.Date))
                .Select(x => x.Convenio)
                .ToList()
                .Distinct()
                .ToList();

            var convenioParticular = _servicoConvenio.Consulta(x => x.TipoConvenio == ObjetosValor.TipoConvenio.Particular).FirstOrDefault();
            if (convenioParticular != null)
                convenios.Add(convenioParticular);

            return convenios;
        }

        public List<BeneficiarioConvenio> ConsultaCartoes(long beneficiarioId, long convenioId)
        {
            return Consulta(x => x.Beneficiario.Id == beneficiarioId && x.Convenio.Id == convenioId &&
                (x.ValidadeCartao == null || x.ValidadeCartao >= DateTime.Now.Date));
        }

        /// <summary>
        /// Returns null when no card has this number. When several cards share the number, an error
        /// message with the count is added, for example "Existem 2 cartões…", but the first card is
        /// still returned.
        /// </summary>
        public BeneficiarioConvenio RetornaCartao(string numeroCartao)
        {
            var cartoes = Consulta(x => x.NumeroCartao == numeroCartao);
            if (cartoes == null || !cartoes.Any())
                return null;

            if (cartoes.Count > 1)
                Mensagens.Add(new Exception("Existem " + cartoes.Count + 
                    " cartões cadastrados com o número: " + numeroCartao), HttpStatusCode.InternalServerError);

            return cartoes.FirstOrDefault();
        }

        public string GetTokenCartaoVirtual(string numeroCartao, out int remainingTime)
        {
            // The card number is the secret for the code. The values 30 and 6 match the first two
            // numbers passed to Verify below, so codes generated here can be checked there.
            return _servicoTotp.GetCode(numeroCartao, out remainingTime, 30, 6);
        }

		/// <summary>
		/// Every attempt, valid or not, is logged together with the contracted user, the card, the
		/// submitted code and the result. The log is written before the result is returned.
		/// </summary>
		public bool ValidaTokenCartaoVirtual(long contratadoId, long beneficiarioConvenioId, string tokenCartaoVirtual,
           string usuaioLogin, out long stepMatched)
		{
			var usuarioMed = _servicoUsuarioMed.Retorna(contratadoId);
			var beneficiarioConvenio = Retorna(beneficiarioConvenioId);
			var isValid = _servicoTotp.Verify(beneficiarioConvenio.NumeroCartao, tokenCartaoVirtual, out stepMatched, 30, 6, 4, 4);

            _servicoCartaoVirtualLog.Inclui(usuarioMed, beneficiarioConvenio, tokenCartaoVirtual, isValid, usuaioLogin);
            return isValid;
        }        

        /// <summary>
        /// Sets the virtual-card flag and saves it through the base Altera with the given login.
        /// Returns false with a message when no card with this number exists in that plan.
        /// </summary>
        public bool AtivarCartaoVirtual(string numeroCartao, string usuarioLogin)
        {
            var beneficiarioConvenio = Retorna(numeroCartao, Convenio.RetornaIdConvenioDaldaren());
            if (beneficiarioConvenio == null)
            {
                Mensagens.Add(new Exception("Cartão não encontrado!"), HttpStatusCode.InternalServerError);
                return false;
            }

            beneficiarioConvenio.CartaoVirtualAtivo = true;
            return Altera(beneficiarioConvenio, usuarioLogin);
        }
    }
}
