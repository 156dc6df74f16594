/*
 * Builds a guide-cancellation request from an AtendimentoClinica and checks it before use. The
 * constructor copies the insurer's TISS settings into a ConvenioVm. It then finds the requesting
 * professional's ContratadoConvenio for that insurer, flattens it into a ContratadoVm, and copies
 * the guide numbers and caller-supplied values. IsValid checks the resulting properties and
 * reports every problem in one pass.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ViewModels.Tiss;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.ViewModels.Tiss.WS
{
    public class CancelaGuiaVm
    {
        /// <summary>
        /// tipoGuia defaults to 1 when omitted. BeneficiarioConvenio with its Convenio, and
        /// ProfissionalSolicitante, must be loaded on atendimentoClinica because each is
        /// dereferenced here.
        /// </summary>
        public CancelaGuiaVm(AtendimentoClinica atendimentoClinica, string numeroSequencialTransacao, string usuarioLogin, int tipoGuia = 1)
        {
            Convenio = new ConvenioVm()
            {
                NumeroRegistroAns = atendimentoClinica.BeneficiarioConvenio.Convenio.RegistroAns,
                VersaoTiss = atendimentoClinica.BeneficiarioConvenio.Convenio.VersaoTiss,
                UrlWebServiceTiss = atendimentoClinica.BeneficiarioConvenio.Convenio.UrlWebServiceTiss
            };
            // The lookup uses the insurer's Id, so the code and identifiers below are those the
            // requesting professional holds with this specific insurer.
            var contratadoConvenio = atendimentoClinica.ProfissionalSolicitante.GetContratadoConvenio(atendimentoClinica.BeneficiarioConvenio.Convenio.Id);

            // Cnpj is filled only for a Prestador and Cpf only for a Profissional; otherwise each
            // is null, which IsValid treats as blank.
            ContratadoSolicitante = new ContratadoVm()
            {
                Nome = contratadoConvenio.Contratado.Nome,
                CodigoNaOperadora = contratadoConvenio.CodigoNaOperadora,
                Cnes = contratadoConvenio.Contratado.Cnes,
                Cnpj = contratadoConvenio.Contratado.IsPrestador() ? (contratadoConvenio.Contratado as Prestador).Cnpj : null,
                Cpf = contratadoConvenio.Contratado.IsProfissional() ? (contratadoConvenio.Contratado as Profissional).Cpf : null
            };

            NumeroGuiaPrestador = atendimentoClinica.NumeroGuiaPrestador;
            NumeroSequencialTransacao = numeroSequencialTransacao;
            NumeroGuiaOperadora = atendimentoClinica.NumeroGuiaOperadora;
            TipoGuia = tipoGuia;
            UsuarioLogin = usuarioLogin;
        }

        /// <summary>
        /// Every check runs regardless of earlier failures, so mensagens lists all problems, not
        /// just the first.
        /// </summary>
        public bool IsValid(out List<String> mensagens)
        {
            mensagens = new List<string>();

            // The constructor always assigns Convenio and ContratadoSolicitante, so these null
            // checks matter only when a caller has reassigned them afterwards.
            if (Convenio == null)
            {
                mensagens.Add("Convênio não encontrado!");
            }
            else
            {
                if (String.IsNullOrWhiteSpace(Convenio.NumeroRegistroAns))
                {
                    mensagens.Add("Convênio sem o número de registro na ANS!");
                }

                if (!Convenio.VersaoTiss.HasValue)
                {
                    mensagens.Add("Convênio sem definição da versão TISS!");
                }

                if (String.IsNullOrWhiteSpace(Convenio.UrlWebServiceTiss))
                {
                    mensagens.Add("Convênio sem o endereço do WebService TISS!");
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

                // Fails only when all three identifiers are blank, so any one of them is enough.
                // For example, a Profissional with no operator code but a Cpf passes.
                if (String.IsNullOrWhiteSpace(ContratadoSolicitante.CodigoNaOperadora) && String.IsNullOrWhiteSpace(ContratadoSolicitante.Cnpj) && String.IsNullOrWhiteSpace(ContratadoSolicitante.Cpf))
                {
                    mensagens.Add("Contratado solicitante sem código da operadora, ou CNPJ, ou CPF");
                }
            }
            if (String.IsNullOrWhiteSpace(NumeroGuiaPrestador))
            {
                mensagens.Add("Número de guia prestador é obrigatório!");
            }

            if (String.IsNullOrWhiteSpace(NumeroSequencialTransacao))
            {
                mensagens.Add("Número sequencial de transação é obrigatório!");
            }

            // Returns true exactly when no message was added. NumeroGuiaOperadora, TipoGuia and
            // UsuarioLogin are not checked.
            return !mensagens.Any();
        }

        public ConvenioVm Convenio { get; set; }
        public BeneficiarioVm Beneficiario { get; set; }
        public ContratadoVm ContratadoSolicitante { get; set; }
        public string NumeroGuiaPrestador { get; set; }
        public string NumeroSequencialTransacao { get; set; }
        public string NumeroGuiaOperadora { get; set; }
        public Int32 TipoGuia { get; set; }
        public string UsuarioLogin { get; set; }
    }
}
