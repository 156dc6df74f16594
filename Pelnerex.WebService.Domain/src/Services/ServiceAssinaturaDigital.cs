using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Pelnerex.WebService.Domain.Services
{
    public class ServiceAssinaturaDigital
    {
        public List<MessageService> Messages { get; set; }

        public ServiceAssinaturaDigital()
        {
            Messages = new List<MessageService>();
        }

        public XmlDocument XmlDocAssinado { get; private set; }

        public string XmlStringAssinado => XmlDocAssinado.OuterXml;

        /// <summary>
        /// Assina uma string contendo um XML Assinando a
        /// tag identificada por IdAssinatura.
        /// </summary>
        public bool Assinar(string xmlString, string refUri, X509Certificate2 cert, bool tagSignatureInterna = false)
        {
            if (cert == null)
            {
                Messages.AddError("Problemas no certificado digital");
                return false;
            }
                

            try
            {
                XmlDocument doc = new XmlDocument
                {
                    PreserveWhitespace = false
                };

                try
                {
                    doc.LoadXml(xmlString);

                    // Matching is by element name, not by Id attribute; zero matches fails before
                    // anything is signed.
                    if (doc.GetElementsByTagName(refUri).Count == 0)
                    {
                        Messages.AddError("A tag de assinatura " + refUri.Trim() + " inexiste");
                        return false;
                    }
                    var contexttags = doc.GetElementsByTagName(refUri);
                    foreach (XmlNode tagAssinatura in contexttags)
                    {
                        try
                        {
                            // Cria objeto SignedXml e faz a atribuição da chave privada nele
                            SignedXml signedXml = new SignedXml(doc) { SigningKey = cert.PrivateKey };

                            // Informa o método de cálculo de assinatura
                            signedXml.SignedInfo.SignatureMethod = "http://www.w3.org/2000/09/xmldsig#rsa-sha1";

                            // Cria a referencia através do atributo ID ou Id
                            Reference reference = new Reference() { DigestMethod = "http://www.w3.org/2000/09/xmldsig#sha1" };
                            // The reference Uri comes from an attribute named exactly "Id";
                            // without one the Uri stays unset.
                            if (tagAssinatura != null && tagAssinatura.Attributes != null)
                                foreach (XmlAttribute attr in tagAssinatura.Attributes)
                                {
                                    if (attr.Name == "Id")
                                        reference.Uri = "#" + attr.InnerText;
                                }

                            // Define a transformacao para URI de forma a cancelar a URI do objeto raiz no calculo da assinatura.
                            XmlDsigEnvelopedSignatureTransform envelopedTSignature = new XmlDsigEnvelopedSignatureTransform();
                            // The enveloped transform leaves the Signature element out of the
                            // digest, so appending it inside the signed content does not change
                            // the hash.
                            reference.AddTransform(envelopedTSignature);

                            // Define a transformacao para a assinatura digital para o padrao C14 (http://www.w3.org/TR/2001/REC-xml-c14n-20010315)
                            XmlDsigC14NTransform c14NTransform = new XmlDsigC14NTransform();
                            reference.AddTransform(c14NTransform);

                            signedXml.AddReference(reference);

                            KeyInfo keyInfo = new KeyInfo();
                            keyInfo.AddClause(new KeyInfoX509Data(cert));

                            signedXml.KeyInfo = keyInfo;

                            // Cria uma assinatura a partir da privatekey
                            signedXml.ComputeSignature();

                            // Captura o xml da tag assinatura
                            XmlElement xmlDigitalSignature = signedXml.GetXml();

                            // By default the signature goes to the parent as a sibling of the
                            // signed element; with tagSignatureInterna it goes inside the element.
                            if (tagAssinatura != null)
                            {
                                XmlNode insertIn = tagSignatureInterna ? tagAssinatura : tagAssinatura.ParentNode;

                                //irá encerrar neste ponto quando o no atual for nulo
                                if (insertIn != null)
                                {
                                    //  Injeta a assiantura no Nó pai do Id selecionado
                                    XmlNode cloneSignature = doc.ImportNode(xmlDigitalSignature, true);
                                    // The signature XML is imported into doc before it is
                                    // appended, as AppendChild needs a node owned by the same
                                    // document.
                                    insertIn.AppendChild(cloneSignature);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The first element that fails to sign stops the loop; signatures
                            // already appended stay in doc, but XmlDocAssinado is not set.
                            Messages.AddError("Erro: Ao assinar o documento - " + ex.Message);
                            return false;
                        }
                    }

                    XmlDocAssinado = new XmlDocument
                    {
                        PreserveWhitespace = false
                    };

                    // XmlDocAssinado is set only after every element is signed, so
                    // XmlStringAssinado throws if no call has succeeded yet.
                    XmlDocAssinado = doc;
                }
                catch (Exception ex)
                {
                    Messages.AddError("Erro: XML mal formado - " + ex.Message);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Messages.AddError("Erro: Problema ao acessar o certificado digital" + ex.Message);
                return false;
            }

            return true;
        }
    }
}
