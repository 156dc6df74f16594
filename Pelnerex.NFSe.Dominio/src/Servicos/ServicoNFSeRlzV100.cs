/*
 * Builds and sends SOAP RPC-encoded requests for the gravaNota and listarNotas operations in the
 * urn:server.issqn namespace. Each public method deserializes the caller's XML into its params
 * type and serializes it back. It then renames the root to "params", tags it with an xsi:type and
 * wraps it in an operation element placed in the Body of a freshly built envelope. The result of
 * SoapRequest from the base class is returned. GetResponse reads the reply as ISO-8859-1 text into
 * ResponseEnvelope.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Linq;
using static Pelnerex.NFSe.Dominio.Entidades.Rlz.NFSeRlzV100;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;

namespace Pelnerex.NFSe.Dominio.Servicos
{
    public class ServicoNFSeRlzV100 : ServicoSoap
    {
        #region Campos Privados

        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        private static readonly XNamespace Xsd = "http://www.w3.org/2001/XMLSchema";
        private static readonly XNamespace Soapenv = "http://schemas.xmlsoap.org/soap/envelope/";
        /// <summary>
        /// Namespace of the operation elements; its urn prefix, declared on the envelope, also
        /// resolves the xsi:type values set on params.
        /// </summary>
        private static readonly XNamespace Urn = "urn:server.issqn";
        private static readonly XNamespace Soapenc = "http://schemas.xmlsoap.org/soap/encoding/";

        #endregion


        #region Métodos Públicos

        /// <summary>
        /// Envia uma NFSe para gravação.
        /// </summary>
        /// <param name="uri">endereço do servidor que será acessado.</param>
        /// <param name="xmlDados">texto contendo os dados da NFSe.</param>
        /// <returns>true caso tenha sido feito o envio sem a ocorrência de erros, false caso contrário.</returns>
        public bool GravaNota(string uri, string xmlDados)
        {
            paramsGravaNota paramsGravaNota;
            try
            {
                // Round-tripping through paramsGravaNota means input that does not deserialize
                // into that type is rejected here, before any request is sent.
                paramsGravaNota = xmlDados.XmlToObject<paramsGravaNota>();
            }
            catch (Exception exc)
            {
                // Only this deserialization step is guarded; the message goes to Mensagens and no
                // request is made.
                Mensagens.Add("Erro na serialização do xml: " + exc.Message);
                return false;
            }

            var xmlParams = paramsGravaNota.ToXmlOmitXmlDeclaration(true, true, true);
            var paramsElement = XElement.Parse(xmlParams);

            // The serialized root carries the type's own name, so it is renamed to the unqualified
            // part name params, in no namespace.
            paramsElement.Name = "params";
            paramsElement.Add(new XAttribute(Xsi + "type", "urn:paramsGravaNota"));

            // encodingStyle marks the operation's content as SOAP-encoded, matching the xsi:type
            // annotation on params.
            var gravaNotaElement = new XElement(Urn + "gravaNota",
                new XAttribute(Soapenv + "encodingStyle", "http://schemas.xmlsoap.org/soap/encoding/")
            );
            gravaNotaElement.Add(paramsElement);

            var envelope = GerarEnvelopeGravaNota();

            // The envelope was just built with a Body, so Root and Body are found and the
            // null-conditional operators do not skip the add.
            var bodyNode = envelope.Root?.Element(Soapenv + "Body");

            bodyNode?.Add(gravaNotaElement);

            return SoapRequest(uri, envelope);
        }

        /// <summary>
        /// Envia pedido de listagem de notas.
        /// </summary>
        /// <param name="uri">endereço do servidor que será acessado.</param>
        /// <param name="xmlDados">texto contendo os dados da consulta.</param>
        /// <returns>true caso tenha sido feito o envio sem a ocorrência de erros, false caso contrário.</returns>
        public bool ListarNota(string uri, string xmlDados)
        {
            paramsListarNotas paramsListarNotas;
            try
            {
                paramsListarNotas = xmlDados.XmlToObject<paramsListarNotas>();
            }
            catch (Exception exc)
            {
                Mensagens.Add("Erro na serialização do xml: " + exc.Message);
                return false;
            }

            var xmlParams = paramsListarNotas.ToXmlOmitXmlDeclaration(true, true, true);
            var paramsElement = XElement.Parse(xmlParams);

            paramsElement.Name = "params";
            // Same steps as GravaNota, with the type name urn:paramsListarNotas and the
            // listarNotas operation.
            paramsElement.Add(new XAttribute(Xsi + "type", "urn:paramsListarNotas"));

            var listarNotasElement = new XElement(Urn + "listarNotas",
                new XAttribute(Soapenv + "encodingStyle", "http://schemas.xmlsoap.org/soap/encoding/")
            );
            listarNotasElement.Add(paramsElement);

            var envelope = GerarEnvelopeListarNotas();

            var bodyNode = envelope.Root?.Element(Soapenv + "Body");

            bodyNode?.Add(listarNotasElement);

            return SoapRequest(uri, envelope);
        }

        #endregion


        /// <summary>
        /// Envelope with empty Header and Body; the public method fills the Body, so it must be
        /// created fresh per request.
        /// </summary>
        private static XDocument GerarEnvelopeGravaNota()
        {
            return new XDocument(
                new XElement(Soapenv + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "xsi", Xsi),
                    new XAttribute(XNamespace.Xmlns + "xsd", Xsd),
                    new XAttribute(XNamespace.Xmlns + "soapenv", Soapenv),
                    new XAttribute(XNamespace.Xmlns + "urn", Urn),
                    new XAttribute(XNamespace.Xmlns + "soapenc", Soapenc),
                    new XElement(Soapenv + "Header"),
                    new XElement(Soapenv + "Body")));
        }

        /// <summary>
        /// Same envelope as GerarEnvelopeGravaNota except that the soapenc prefix is not declared.
        /// </summary>
        private static XDocument GerarEnvelopeListarNotas()
        {
            return new XDocument(
                new XElement(Soapenv + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "xsi", Xsi),
                    new XAttribute(XNamespace.Xmlns + "xsd", Xsd),
                    new XAttribute(XNamespace.Xmlns + "soapenv", Soapenv),
                    new XAttribute(XNamespace.Xmlns + "urn", Urn),
                    new XElement(Soapenv + "Header"),
                    new XElement(Soapenv + "Body")));
        }

        public override bool GetResponse(Encoding encoding, HttpWebRequest webRequest)
        {
            // The encoding argument is overwritten, so whatever the caller passes, the reply is
            // always decoded as ISO-8859-1.
            encoding = Encoding.GetEncoding("ISO-8859-1");

            // Exceptions from GetResponse, such as a WebException on an HTTP error status, are not
            // caught here and reach the caller.
            using (var response = webRequest.GetResponse())
            {
                using (var streamReader = new StreamReader(response.GetResponseStream(), encoding))
                {
                    ResponseEnvelope = streamReader.ReadToEnd();
                    // True means only that a body was read; the reply content itself is not
                    // checked here.
                    return true;
                }
            }
        }
    }
}
