/*
 * Checks that a TISS procedure request built from a clinical visit leaves out the executing
 * contractor when the visit has none.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ViewModels.Tiss.WS;
using Xunit;

namespace Pelnerex.LorlaTec.Dominio.Tests
{
    public class SolicitacaoProcedimentoVmTests
    {
        [Fact]
        public void AtendimentoSemExecutanteMontaSolicitacaoSemExecutante()
        {
            var convenio = new Convenio { Id = 1, Nome = "Plano" };
            // The visit sets the beneficiary, the card with its agreement, and the requesting
            // professional with council, number and state. It leaves the executing contractor
            // unset.
            var atendimento = new AtendimentoClinica
            {
                Beneficiario = new Beneficiario { Nome = "Maria Souza" },
                BeneficiarioConvenio = new BeneficiarioConvenio { Convenio = convenio, NumeroCartao = "00320000000001" },
                ProfissionalSolicitante = new Profissional("Ana Lima", "1001", convenio)
                {
                    ConselhoProfissional = new ConselhoProfissional { Codigo = 6 },
                    NumeroConselhoProfissional = "12345",
                    UfConselho = new Uf { Codigo = 35 }
                }
            };

            var solicitacao = new SolicitacaoProcedimentoVm(atendimento, "1", "usuario");

            // Expected to be null, not an empty object.
            Assert.Null(solicitacao.ContratadoExecutante);
        }
    }
}
