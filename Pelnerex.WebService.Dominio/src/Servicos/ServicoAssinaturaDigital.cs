/*
 * Signs every element with a given tag name in an XML string using an X.509 certificate, producing
 * enveloped XML-DSig signatures. Assinar loads the document and builds one SignedXml per matching
 * element, referencing it by its Id attribute when present. Each signature is appended either
 * inside the element or to its parent. Failures return false and add text to Mensagens, which
 * accumulates across calls. On success XmlDocAssinado holds the signed document.
 */
using System.Collections.Generic;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Pelnerex.WebService.Dominio.Servicos
{
    public class ServicoAssinaturaDigital
    {
        public IList<string> Mensagens { get; set; }

        public ServicoAssinaturaDigital()
        {
            Mensagens = new List<string>();
        }

        public XmlDocument XmlDocAssinado { get; private set; }
        /// <summary>
        /// Valid only after Assinar returns true; until then XmlDocAssinado is null and reading
        /// this throws.
        /// </summary>
        public string XmlStringAssinado { get => XmlDocAssinado.OuterXml; }

        public bool Assinar(string xmlString, string refUri, X509Certificate2 cert, bool tagSignatureInterna = false)
        {
            if (cert == null)
            {
                Mensagens.Add("Problemas no certificado digital");
                return false;
            }

            try
            {
                var doc = new XmlDocument {PreserveWhitespace = false};

                //Carrega o XML
                try
                {
                    doc.LoadXml(xmlString);

                    // Matched against qualified element names, not a URI; every element with that
                    // name is signed, in document order.
                    XmlNodeList lstAssinar = doc.GetElementsByTagName(refUri);

                    if (lstAssinar.Count == 0)
                    {
                        Mensagens.Add($"A tag de assinatura {refUri.Trim()} inexiste");
                        return false;
                    }

                    //Assinar cada URI encontrada no documento
                    foreach (XmlNode tagAssinatura in lstAssinar)
                    {
                        try
                        {
                            // A fresh SignedXml per element gives each signature a single
                            // reference; since all share doc, later signatures are computed over
                            // the document as already modified by earlier ones.
                            var signedXml = new SignedXml(doc) { SigningKey = cert.PrivateKey };

                            var reference = new Reference();
                            if (tagAssinatura?.Attributes != null)
                                foreach (XmlAttribute attr in tagAssinatura.Attributes)
                                    if (attr.Name == "Id")
                                        reference.Uri = "#" + attr.InnerText;

                            // The enveloped transform leaves the Signature element out of the
                            // digest, so appending it inside the signed element does not break the
                            // signature; C14N then canonicalizes the content.
                            var env = new XmlDsigEnvelopedSignatureTransform();
                            reference.AddTransform(env);
                            var c14 = new XmlDsigC14NTransform();
                            reference.AddTransform(c14);

                            signedXml.AddReference(reference);

                            var keyInfo = new KeyInfo();
                            keyInfo.AddClause(new KeyInfoX509Data(cert));
                            signedXml.KeyInfo = keyInfo;

                            signedXml.ComputeSignature();

                            var xmlDigitalSignature = signedXml.GetXml();
                            if (tagAssinatura != null)
                            {
                                // True nests the signature as the element's last child; false
                                // appends it as the last child of the parent, after the element's
                                // siblings.
                                var tagNode = tagSignatureInterna ? tagAssinatura : tagAssinatura.ParentNode;
                                if (tagNode != null)
                                {
                                    //Adiciona a tag da assinatura no node
                                    var nodeToAppend = doc.ImportNode(xmlDigitalSignature, true);
                                    tagNode.AppendChild(nodeToAppend);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The first failing element stops the loop; signatures already
                            // appended remain only in the local doc, and XmlDocAssinado is left
                            // unchanged.
                            Mensagens.Add("Erro: Ao assinar o documento - " + ex.Message);
                            return false;
                        }
                    }

                    //Cria o XML ASSINADO
                    XmlDocAssinado = new XmlDocument();
                    XmlDocAssinado = doc;
                }
                catch (Exception ex)
                {
                    Mensagens.Add("Erro: XML mal formado - " + ex.Message);
                    return false;
                }

            }
            catch (Exception ex)
            {
                Mensagens.Add("Erro: Problema ao acessar o certificado digital" + ex.Message);
                return false;
            }

            return true;
        }
    }
}
