/*
 * Builds a TISS procedure authorisation request from a clinic attendance and checks it before it
 * is sent. The full constructor copies the insurer, beneficiary, requesting contract and
 * professional, one requested-procedure line per exam, and the executant into flat view-model
 * objects. Every contract and procedure lookup is keyed on the attendance's insurer id. IsValid
 * then reads those properties and gathers one Portuguese message per missing field. The two share
 * state only through the public settable properties, so a caller may fill or change them between
 * construction and validation.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.ViewModels.Tiss;
using System.Collections.Generic;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.ViewModels.Tiss.WS
{
    /// <summary>
    /// Procedure authorisation request, filled from a clinic attendance and checked by IsValid
    /// before sending.
    /// </summary>
    public class SolicitacaoProcedimentoVm
    {
        /// <summary>
        /// The empty constructor still creates the list, so IsValid can call Any on it without a
        /// null check.
        /// </summary>
        public SolicitacaoProcedimentoVm()
        {
            // An object filled by hand starts with an empty list, and an empty list passes
            // validation because IsValid does not require at least one procedure.
            ProcedimentosSolicitados = new List<ProcedimentoSolicitadoVm>();
        }

        /// <summary>
        /// Defaults are elective care, no clinical indication and no newborn care.
        /// </summary>
        public SolicitacaoProcedimentoVm(AtendimentoClinica atendimentoClinica, string numeroSequencialTransacao, string usuarioLogin, CaraterAtendimento caraterAtendimento = CaraterAtendimento.Eletiva, string indicacaoclinica = null, bool atendimentoRn = false)
        {
            // The registration, TISS version and web service URL are copied as they are, so a
            // missing value surfaces as an IsValid message rather than an error here.
            Convenio = new ConvenioVm() 
            { 
                NumeroRegistroAns = atendimentoClinica.BeneficiarioConvenio.Convenio.RegistroAns,
                VersaoTiss = atendimentoClinica.BeneficiarioConvenio.Convenio.VersaoTiss,
                UrlWebServiceTiss = atendimentoClinica.BeneficiarioConvenio.Convenio.UrlWebServiceTiss
            };

            // Name and NumeroCns come from the beneficiary, while the card number comes from the
            // beneficiary-insurer link; the atendimentoRn argument is stored on the beneficiary,
            // not on the request.
            Beneficiario = new BeneficiarioVm() 
            { 
                Nome = atendimentoClinica.Beneficiario.Nome, 
                NumeroCartao = atendimentoClinica.BeneficiarioConvenio.NumeroCartao,
                NumeroCns = atendimentoClinica.Beneficiario.NumeroCns,
                AtendimentoRn = atendimentoRn
            };
            // The lines below dereference the contract without a null check, so a professional
            // with no contract for this insurer fails here.
            var contratadoConvenio = atendimentoClinica.ProfissionalSolicitante.GetContratadoConvenio(atendimentoClinica.BeneficiarioConvenio.Convenio.Id);

            // Cnpj is taken only when IsPrestador holds and Cpf only when IsProfissional holds;
            // when neither holds, both stay null and IsValid then depends on CodigoNaOperadora
            // alone.
            ContratadoSolicitante = new ContratadoVm() 
            {
                Nome = contratadoConvenio.Contratado.Nome,
                CodigoNaOperadora = contratadoConvenio.CodigoNaOperadora,
                Cnes = contratadoConvenio.Contratado.Cnes,
                Cnpj = contratadoConvenio.Contratado.IsPrestador() ?  (contratadoConvenio.Contratado as Prestador).Cnpj : null,
                Cpf = contratadoConvenio.Contratado.IsProfissional() ? (contratadoConvenio.Contratado as Profissional).Cpf : null
            };

            // ConselhoProfissional and UfConselhoProfissional are always created on this path, so
            // their null checks in IsValid can only fail for objects filled by hand.
            ProfissionalSolicitante = new ProfissionalVm()
            {
                Nome = atendimentoClinica.ProfissionalSolicitante.Nome,
                ConselhoProfissional = new ConselhoProfissionalVm()
                {
                    Codigo = atendimentoClinica.ProfissionalSolicitante.ConselhoProfissional.Codigo
                },
                NumeroConselhoProfissional = atendimentoClinica.ProfissionalSolicitante.NumeroConselhoProfissional,
                UfConselhoProfissional = new UfVm()
                {
                    Codigo = atendimentoClinica.ProfissionalSolicitante.UfConselho.Codigo
                }                                
            };          

            // The CBO is optional here; without it the Cbo property stays null and IsValid reports
            // it.
            var profissionalCbo = atendimentoClinica.ProfissionalSolicitante.GetProfissionalCbo();
            if(profissionalCbo != null)
            {
                ProfissionalSolicitante.Cbo = new CboVm()
                {
                    Codigo = profissionalCbo.Cbo.Codigo
                };
            }
            // The provider guide number comes from the attendance, and IsValid rejects it when it
            // is blank or whitespace.
            NumeroGuiaPrestador = atendimentoClinica.NumeroGuiaPrestador;
            // The transaction number is supplied by the caller rather than generated here.
            NumeroSequencialTransacao = numeroSequencialTransacao;
            // Care character and clinical indication pass through unchecked, and IsValid never
            // looks at either.
            CaraterAtendimento = caraterAtendimento;
            IndicacaoClinica = indicacaoclinica;
            // The list is created again here because this constructor does not chain to the
            // parameterless one.
            ProcedimentosSolicitados = new List<ProcedimentoSolicitadoVm>();

            // One line per exam, kept in the same order.
            foreach (var exame in atendimentoClinica.Exames)
            {
                // The exam is resolved against the attendance's insurer id, so the same exam can
                // map to a different procedure, or to none, under another insurer.
                var exameProcedimento = exame.Exame.GetExameProcedimento(atendimentoClinica.BeneficiarioConvenio.Convenio.Id);
                ProcedimentoSolicitadoVm procedimentoSolicitadoVm;
                // An exam with no procedure for this insurer still gets an empty line with no
                // procedure, quantity or id, so IsValid can report it rather than drop it.
                if (exameProcedimento == null)
                {
                    
                    procedimentoSolicitadoVm = new ProcedimentoSolicitadoVm();
                    
                }
                else
                {
                    // IdEntidade records the exam's id, not the procedure's; QuantidadeSolicitada
                    // is also taken from the exam.
                    procedimentoSolicitadoVm = new ProcedimentoSolicitadoVm
                    {
                        Procedimento = new ProcedimentoVm()
                        {
                            Codigo = exameProcedimento.Procedimento.Codigo,
                            Descricao = exameProcedimento.Procedimento.Descricao,
                            TabelaProcedimento = new TabelaProcedimentoVm()
                            {
                                Codigo = exameProcedimento.Procedimento.TabelaProcedimento.Codigo
                            }
                        },
                        QuantidadeSolicitada = exame.QuantidadeSolicitada,
                        IdEntidade = exame.Id
                    };                    
                }
                // Both branches add a line, so the list length equals the exam count: three exams
                // with one unmapped give three lines, one of them empty.
                ProcedimentosSolicitados.Add(procedimentoSolicitadoVm);
            }

            // Stays null when the attendance has no executant or when the lookup returns null, and
            // in either case ContratadoExecutante ends up null.
            ContratadoConvenio contratadoExecutante = null;
            // The executant's contract lookup depends on its concrete type; any type other than
            // Profissional is cast to Prestador.
            if (atendimentoClinica.ContratadoExecutante is Profissional)
            {
                // Both branches use the same insurer id as the requester lookup.
                contratadoExecutante = (atendimentoClinica.ContratadoExecutante as Profissional).GetContratadoConvenio(atendimentoClinica.BeneficiarioConvenio.Convenio.Id);
            }
            else if (atendimentoClinica.ContratadoExecutante != null)
            {
                contratadoExecutante = (atendimentoClinica.ContratadoExecutante as Prestador).GetContratadoConvenio(atendimentoClinica.BeneficiarioConvenio.Convenio.Id);
            }
            // Unlike the requester, the executant gets no Cnpj or Cpf.
            ContratadoExecutante = contratadoExecutante == null ? null : new ContratadoVm()
            {
                Nome = contratadoExecutante.Contratado.Nome,
                CodigoNaOperadora = contratadoExecutante.CodigoNaOperadora,
                Cnes = contratadoExecutante.Contratado.Cnes
            };

            // The login is stored without any check.
            UsuarioLogin = usuarioLogin;
        }

        /// <summary>
        /// Collects every problem instead of stopping at the first one; true only when the list
        /// stays empty.
        /// </summary>
        public bool IsValid(out List<string> mensagens)
        {
            // A new list on every call, so messages from an earlier call never carry over.
            mensagens = new List<string>();

            // Only a hand-filled object can reach this branch, because the full constructor always
            // assigns Convenio.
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

                // VersaoTiss is nullable, so only a missing value fails and any version number
                // passes.
                if (!Convenio.VersaoTiss.HasValue)
                {
                    mensagens.Add("Convênio sem definição da versão TISS!");
                }

                if (string.IsNullOrWhiteSpace(Convenio.UrlWebServiceTiss))
                {
                    mensagens.Add("Convênio sem o endereço do WebService TISS!");
                }

            }

            // Only the name and card number are required; NumeroCns and AtendimentoRn may be
            // empty.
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
                // The name is required in addition to an identifier, so a blank name fails even
                // when a code, Cnpj or Cpf is present.
                if (string.IsNullOrWhiteSpace(ContratadoSolicitante.Nome))
                {
                    mensagens.Add("Contratado solicitante sem o nome!");
                }

                // Any one identifier is enough; the message appears only when all three are blank.
                if (string.IsNullOrWhiteSpace(ContratadoSolicitante.CodigoNaOperadora) && string.IsNullOrWhiteSpace(ContratadoSolicitante.Cnpj) && string.IsNullOrWhiteSpace(ContratadoSolicitante.Cpf))
                {
                    mensagens.Add("Contratado solicitante sem código da operadora, ou CNPJ, ou CPF");
                }
            }

            // The council checks test presence only; a council or state object whose Codigo is
            // empty still passes.
            if (ProfissionalSolicitante == null)
            {
                mensagens.Add("Profissional solicitante não encontrado!");
            }
            else
            {
                if (ProfissionalSolicitante.ConselhoProfissional == null)
                {
                    mensagens.Add("Profissional solicitante sem o conselho profissional!");
                }

                if (string.IsNullOrWhiteSpace(ProfissionalSolicitante.NumeroConselhoProfissional))
                {
                    mensagens.Add("Profissional solicitante sem o número do conselho profissional!");
                }

                if (ProfissionalSolicitante.UfConselhoProfissional == null)
                {
                    mensagens.Add("Profissional solicitante sem a UF do conselho profissional!");
                }

                // Together with the council number, this is the professional check that a
                // constructed object can actually fail.
                if (ProfissionalSolicitante.Cbo == null)
                {
                    mensagens.Add("Profissional solicitante sem CBO!");
                }
            }

            // Blank, empty and whitespace-only guide numbers are all rejected the same way.
            if (string.IsNullOrWhiteSpace(NumeroGuiaPrestador))
            {
                mensagens.Add("Número de guia prestador é obrigatório!");
            }

            if (string.IsNullOrWhiteSpace(NumeroSequencialTransacao))
            {
                mensagens.Add("Número sequencial de transação é obrigatório!");
            }

            // Catches the empty lines made for exams that have no procedure for this insurer.
            if(ProcedimentosSolicitados.Any(x => x.Procedimento == null))
            {
                // The message is added once no matter how many exams lack a procedure: two
                // unmapped exams still produce a single message.
                mensagens.Add("Exame sem procedimento/convenio relacionado!");
            }

            // The executant is checked only when present, and then both its insurer code and name
            // are required.
            if (ContratadoExecutante != null)
            {
                // Only the insurer code is accepted for the executant, because no Cnpj or Cpf
                // fallback exists on this side.
                if (string.IsNullOrWhiteSpace(ContratadoExecutante.CodigoNaOperadora))
                {
                    mensagens.Add("Contratado executante sem código da operadora!");
                }
                if (string.IsNullOrWhiteSpace(ContratadoExecutante.Nome))
                {
                    mensagens.Add("Contratado executante sem nome!");
                }
            }      

            // For example, a constructed request with no CBO and one unmapped exam returns false
            // with two messages.
            return !mensagens.Any();
        }
        
        public ConvenioVm Convenio { get; set; }
        public BeneficiarioVm Beneficiario { get; set; }
        public ContratadoVm ContratadoSolicitante { get; set; }
        /// <summary>
        /// Holds the council, state and CBO codes that IsValid inspects; the constructor fills it
        /// from the attendance's requesting professional.
        /// </summary>
        public ProfissionalVm ProfissionalSolicitante { get; set; }
        public string NumeroGuiaPrestador { get; set; }
        public string NumeroSequencialTransacao { get; set; }
        public CaraterAtendimento CaraterAtendimento { get; set; }
        public string IndicacaoClinica { get; set; }
        /// <summary>
        /// The constructor leaves one entry per exam, in exam order, including empty entries for
        /// unmapped exams.
        /// </summary>
        public IList<ProcedimentoSolicitadoVm> ProcedimentosSolicitados { get; set; }
        /// <summary>
        /// A null value means there is no executant, and IsValid accepts that without a message.
        /// </summary>
        public ContratadoVm ContratadoExecutante { get; set; }
        public string UsuarioLogin { get; set; }
    }
}
