/*
 * Checks the PTU V9000 entity classes against XmlSerializer. Every type whose name ends in WS,
 * found in a PtuV namespace other than PtuV9200, must build a serializer. A sample authorization
 * request must also survive XmlToObject followed by ToXmlString, with only namespace declarations
 * allowed to differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Fenbetec.Dominio.Extensoes;
using Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9000;
using Xunit;

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Tests
{
    public class PtuXmlTests
    {
        /// <summary>
        /// Scans the assembly that holds pedidoAutorizacaoWS and gives each matching root type's
        /// full name as a separate theory case. PtuV9200 types are left out by the last condition.
        /// </summary>
        public static IEnumerable<object[]> RaizesWs() =>
            typeof(pedidoAutorizacaoWS).Assembly.GetTypes()
                .Where(t => t.Name.EndsWith("WS") && t.Namespace.Contains(".Entidades.PtuV") && !t.Namespace.EndsWith("PtuV9200"))
                .Select(t => new object[] { t.FullName });

        [Theory]
        [MemberData(nameof(RaizesWs))]
        public void Toda_raiz_WS_monta_um_XmlSerializer(string tipo)
        {
            // The XmlSerializer constructor throws when a type cannot be mapped, so the test
            // passes simply by building it.
            new XmlSerializer(typeof(pedidoAutorizacaoWS).Assembly.GetType(tipo));
        }

        // codigoTransacao sits in a copied type (ct_cabecalhoTransacao), cdFinalidade is a raw-text st_*.
        private const string PedidoAutorizacao = @"<pedidoAutorizacaoWS xmlns=""http://ptu.daldaren.coop.br/schemas/V90_00"">
  <cabecalhoTransacao><codigoTransacao>00600</codigoTransacao><codigoDaldarenPrestadora>32</codigoDaldarenPrestadora><codigoDaldarenOrigemBeneficiario>15</codigoDaldarenOrigemBeneficiario></cabecalhoTransacao>
  <pedidoAutorizacao>
    <numeroTransacaoPrestadora>123</numeroTransacaoPrestadora><idUrgenciaEmergencia>N</idUrgenciaEmergencia><idRN>N</idRN><idLiminar>N</idLiminar>
    <tipoEtapaAutorizacao>1</tipoEtapaAutorizacao><dataSolicitacao>2024-05-02</dataSolicitacao><tipoGuia>1</tipoGuia><tpAcomodacao>A</tpAcomodacao>
    <dadosAnexoRadio><estadTumor>2</estadTumor><cdFinalidade>7</cdFinalidade><dtPrevAdmin>2024-05-10</dtPrevAdmin></dadosAnexoRadio>
  </pedidoAutorizacao>
</pedidoAutorizacaoWS>";

        [Fact]
        public void PedidoAutorizacao_V9000_atravessa_XmlToObject_e_ToXmlString_sem_perder_campos()
        {
            var pedido = PedidoAutorizacao.XmlToObject<pedidoAutorizacaoWS>();

            // The raw-text st_* value must keep its content after parsing.
            Assert.Equal("7", pedido.pedidoAutorizacao.dadosAnexoRadio.cdFinalidade.Value);
            Assert.Equal(Normaliza(PedidoAutorizacao), Normaliza(pedido.ToXmlString()));
        }

        private static string Normaliza(string xml)
        {
            var raiz = XElement.Parse(xml);
            // Only the root's namespace declaration attributes are removed. Element names keep
            // their namespace, so the comparison still fails if any element or value differs.
            raiz.Attributes().Where(a => a.IsNamespaceDeclaration).Remove();
            return raiz.ToString();
        }
    }
}
