/*
 * Checks how many units of a procedure an authorized SP/SADT guide still offers for execution.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Xunit;

namespace Pelnerex.LorlaTec.Dominio.Tests
{
    public class GuiaSpSadtTests
    {
        [Fact]
        public void ProcedimentoAutorizadoSemGlosaFicaDisponivelParaExecucao()
        {
            var guia = new GuiaSpSadt();
            guia.StatusGuia.StatusSolicitacao = StatusSolicitacao.Autorizado;
            var procedimento = new Procedimento { Codigo = "40301630", TabelaProcedimento = new TabelaProcedimento { Codigo = 22 } };
            // Both the solicited and the authorized quantity are 3, and nothing has been executed
            // yet. Looking up table code 22 and this procedure code should therefore give back all
            // 3.
            guia.AddProcedimentoSolicitado(procedimento, 3, 3);

            Assert.Equal(3, guia.QuantidadeDisponivelParaExecucao(22, "40301630"));
        }
    }
}
