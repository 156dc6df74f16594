/*
 * Reads header data from a TISS XML string with XmlDocument, matching element names in any
 * namespace, and compares the provider identification with an expected value. Nothing is thrown to
 * the caller. Each method returns null or false and appends a Portuguese message to Mensagens,
 * which keeps growing across calls on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Pelnerex.Ans.Tiss.Dominio.Servicos
{
    public class ServicoTiss
    {
        public List<string> Mensagens { get; set; }

        public ServicoTiss()
        {
            Mensagens = new List<string>();
        }

        /// <summary>
        /// Returns the version as digits only, so "4.01.00" becomes 40100. It falls back to a
        /// "Padrao" element when there is no "versaoPadrao". Non-numeric text makes Convert.ToInt32
        /// throw, and the catch turns that into null.
        /// </summary>
        public int? GetVersaoTiss(string xml)
        {
            try
            {
                var xDoc = new XmlDocument();
                xDoc.LoadXml(xml);

                var xmlNodeList = xDoc.GetElementsByTagName("versaoPadrao", "*");
                if (xmlNodeList.Count > 0)
                {
                    return Convert.ToInt32(xmlNodeList[0].InnerText.Replace(".", ""));
                }

                xmlNodeList = xDoc.GetElementsByTagName("Padrao", "*");
                if (xmlNodeList.Count > 0)
                {
                    return Convert.ToInt32(xmlNodeList[0].InnerText.Replace(".", ""));
                }

                Mensagens.Add("Versão TISS não encontrada!");

                return null;
            }
            catch (Exception ex)
            {
                Mensagens.Add("Versão TISS não encontrada! " + ex.Message);
                return null;
            }
        }

        public string GetIdentificacaoPrestador(string xml)
        {
            try
            {
                var xDoc = new XmlDocument();
                xDoc.LoadXml(xml);
                var xmlNodeList = xDoc.GetElementsByTagName("identificacaoPrestador", "*");
                if (xmlNodeList.Count > 0)
                {
                    // Takes the first child of the first match. An element with no child leaves
                    // FirstChild null, and the resulting exception lands in the catch below.
                    return xmlNodeList[0].FirstChild.InnerText;
                }

                Mensagens.Add("Prestador não encontrado!");
                return null;
            }
            catch (Exception ex)
            {
                Mensagens.Add("Prestador não encontrado! " + ex.Message);
                return null;
            }
        }

        public bool ValidaIdentificacaoPrestador(string xml, string identificacao)
        {
            // The lookup runs on a separate instance, so its messages stay there and only the
            // mismatch message below reaches this Mensagens. A blank expected value returns false
            // with no message.
            var servico = new ServicoTiss();
            var identificacaoArquivo = servico.GetIdentificacaoPrestador(xml);

            if (string.IsNullOrWhiteSpace(identificacao)) { return false; }
            if (identificacaoArquivo == identificacao) { return true; }

            Mensagens.Add("Prestador não identificado!");
            return false;
        }
    }
}
