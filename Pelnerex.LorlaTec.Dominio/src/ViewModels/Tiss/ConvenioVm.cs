/*
 * Holds an insurer's Ans registration, TISS version and web-service base address, and builds the
 * endpoint for each TISS operation from them. Every public Retorna…Url method passes the version
 * to the private RetornaUrlWebServiceTiss and appends a fixed .asmx file name, so
 * UrlWebServiceTiss must be set before any of them is called.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Extensoes;
using System;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.ViewModels.Tiss
{
    public class ConvenioVm
    {
        public string RetornaUrlTissSolicitacaoProcedimento(VersaoTiss versaoTiss)
        {
            return RetornaUrlWebServiceTiss(versaoTiss) + "/tissSolicitacaoProcedimento.asmx";
        }

        public string RetornaUrlTissVerificaElegibilidade(VersaoTiss versaoTiss)
        {
            return RetornaUrlWebServiceTiss(versaoTiss) + "/tissVerificaElegibilidade.asmx";
        }

        public string RetornaUrlTissCancelaGuia(VersaoTiss versaoTiss)
        {
            return RetornaUrlWebServiceTiss(versaoTiss) + "/tissCancelaGuia.asmx";
        }

        public string RetornaUrlTissLoteGuias(VersaoTiss versaoTiss)
        {
            return RetornaUrlWebServiceTiss(versaoTiss) + "/tissLoteGuias.asmx";
        }

        public string RetornaUrlTissSolicitacaoStatusAutorizacao(VersaoTiss versaoTiss)
        {
            return RetornaUrlWebServiceTiss(versaoTiss) + "/tissSolicitacaoStatusAutorizacao.asmx";
        }

        public string RetornaUrlTissSolicitacaoStatusProtocolo(VersaoTiss versaoTiss)
        {
            return RetornaUrlWebServiceTiss(versaoTiss) + "/tissSolicitacaoStatusProtocolo.asmx";
        }

        public string RetornaUrlTissSolicitacaoDemonstrativoRetorno(VersaoTiss versaoTiss)
        {
            return RetornaUrlWebServiceTiss(versaoTiss) + "/tissSolicitacaoDemonstrativoRetorno.asmx";
        }

        public string RetornaVersaoNaoHomologada()
        {
            // Reads the VersaoTiss property rather than a parameter and formats its description
            // into the message.
            return $" A versão TISS {((Enum)VersaoTiss).GetDescription()} ainda não foi homologada!";
        }

        private string RetornaUrlWebServiceTiss(VersaoTiss versaoTiss)
        {
            // The check lowercases the base first, so a base containing localhost in any letter
            // case is returned with no version segment. For example, a local base b gives b +
            // /tissLoteGuias.asmx.
            if (UrlWebServiceTiss.ToLower().Contains("localhost"))
            {
                return UrlWebServiceTiss;
            }
            // Otherwise the enum's integer value is embedded. A version whose integer is 3, with
            // base b, yields b/Tiss3Ws, and the public caller then appends a file name such as
            // /tissCancelaGuia.asmx.
            return UrlWebServiceTiss + "/Tiss" + (int)versaoTiss + "Ws";
        }

        public string NumeroRegistroAns { get; set; }
        public VersaoTiss? VersaoTiss { get; set; }
        public string UrlWebServiceTiss { get; set; }
    }
}
