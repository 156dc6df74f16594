/*
 * Builds the data for a TISS authorization-status request from a clinic visit, then checks that
 * data for required values. The constructor copies insurer, beneficiary and requesting-contractor
 * fields out of the AtendimentoClinica object graph into nested view models. It also stores the
 * transaction sequence number and user login that are passed in. IsValid reads only these
 * properties, so it judges their current values, including any change made through the public
 * setters after construction.
 */
using System.Collections.Generic;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;

namespace Pelnerex.LorlaTec.Dominio.ViewModels.Tiss.WS
{
    public class SolicitacaoStatusAutorizacaoVm
    {
        /// <summary>
        /// Expects every link in each navigation chain to be non-null, because each chain is
        /// dereferenced directly, such as atendimentoClinica.BeneficiarioConvenio.Convenio.
        /// atendimentoRn defaults to false when omitted.
        /// </summary>
        public SolicitacaoStatusAutorizacaoVm(AtendimentoClinica atendimentoClinica, string numeroSequencialTransacao, string usuarioLogin,
            bool atendimentoRn = false)
        {
            Convenio = new ConvenioVm
            {
                NumeroRegistroAns = atendimentoClinica.BeneficiarioConvenio.Convenio.RegistroAns,
                VersaoTiss = atendimentoClinica.BeneficiarioConvenio.Convenio.VersaoTiss,
                UrlWebServiceTiss = atendimentoClinica.BeneficiarioConvenio.Convenio.UrlWebServiceTiss
            };
            Beneficiario = new BeneficiarioVm
            {
                Nome = atendimentoClinica.Beneficiario.Nome,
                NumeroCartao = atendimentoClinica.BeneficiarioConvenio.NumeroCartao,
                NumeroCns = atendimentoClinica.Beneficiario.NumeroCns,
                AtendimentoRn = atendimentoRn
            };
            // Picks the professional's contract with this beneficiary's insurer by insurer Id, so
            // the code at the operator comes from that specific contract.
            var contratadoConvenio = atendimentoClinica.ProfissionalSolicitante.GetContratadoConvenio(atendimentoClinica.BeneficiarioConvenio.Convenio.Id);
            ContratadoSolicitante = new ContratadoVm
            {
                Nome = contratadoConvenio.Contratado.Nome,
                CodigoNaOperadora = contratadoConvenio.CodigoNaOperadora,
                Cnes = contratadoConvenio.Contratado.Cnes,
                Cnpj = contratadoConvenio.Contratado.IsPrestador()
                    ? ((Prestador) contratadoConvenio.Contratado).Cnpj
                    : null,
                Cpf = contratadoConvenio.Contratado.IsProfissional()
                    ? ((Profissional) contratadoConvenio.Contratado).Cpf
                    : null
            };
            NumeroGuiaPrestador = atendimentoClinica.NumeroGuiaPrestador;
            NumeroSequencialTransacao = numeroSequencialTransacao;
            UsuarioLogin = usuarioLogin;
        }

        public ConvenioVm Convenio { get; set; }
        public BeneficiarioVm Beneficiario { get; set; }
        public ContratadoVm ContratadoSolicitante { get; set; }
        public string NumeroGuiaPrestador { get; set; }
        public string NumeroSequencialTransacao { get; set; }
        public string UsuarioLogin { get; set; }

        /// <summary>
        /// Runs every check instead of stopping at the first failure, so one call returns all
        /// problems at once. For example, a null Convenio plus a blank NumeroGuiaPrestador yields
        /// two messages and false.
        /// </summary>
        public bool IsValid(out List<string> mensagens)
        {
            mensagens = new List<string>();
            // The inner field checks run only when the object exists, so a null Convenio produces
            // one message, not four.
            if (Convenio == null)
            {
                mensagens.Add("Convênio não encontrado!");
            }
            else
            {
                if (string.IsNullOrWhiteSpace(Convenio.NumeroRegistroAns))
                {
                    mensagens.Add("Convênio sem o número de registro na ANS!");
                }

                // Only null counts as missing here, unlike the whitespace test used for the text
                // fields.
                if (Convenio.VersaoTiss == null)
                {
                    mensagens.Add("Convênio sem definição da versão TISS!");
                }

                if (string.IsNullOrWhiteSpace(Convenio.UrlWebServiceTiss))
                {
                    mensagens.Add("Convênio sem o endereço do WebService TISS!");
                }
            }
            if (Beneficiario == null)
            {
                mensagens.Add("Beneficiário não encontrado!");
            }
            else
            {
                if (string.IsNullOrWhiteSpace(Beneficiario.Nome))
                {
                    mensagens.Add("Beneficiário sem o nome!");
                }

                if (string.IsNullOrWhiteSpace(Beneficiario.NumeroCartao))
                {
                    mensagens.Add("Beneficiário sem o número do cartão!");
                }
            }
            if (ContratadoSolicitante == null)
            {
                mensagens.Add("Contratado solicitante não encontrado!");
            }
            else
            {
                if (string.IsNullOrWhiteSpace(ContratadoSolicitante.Nome))
                {
                    mensagens.Add("Contratado solicitante sem o nome!");
                }

                // The contractor needs only one identifier, so this fails only when the operator
                // code, CNPJ and CPF are all blank.
                if (
                    string.IsNullOrWhiteSpace(ContratadoSolicitante.CodigoNaOperadora) &&
                    string.IsNullOrWhiteSpace(ContratadoSolicitante.Cnpj) &&
                    string.IsNullOrWhiteSpace(ContratadoSolicitante.Cpf)
                    )
                {
                    mensagens.Add("Contratado solicitante sem código da operadora, ou CNPJ, ou CPF");
                }
            }

            if (string.IsNullOrWhiteSpace(NumeroGuiaPrestador))
            {
                mensagens.Add("Número de guia prestador é obrigatório!");
            }

            if (string.IsNullOrWhiteSpace(NumeroSequencialTransacao))
            {
                mensagens.Add("Número sequencial de transação é obrigatório!");
            }

            // True only when no message was added.
            return !mensagens.Any();
        }
    }
}
