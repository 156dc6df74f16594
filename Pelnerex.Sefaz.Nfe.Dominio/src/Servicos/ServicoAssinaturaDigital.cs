/*
 * Signs XML documents with XML-DSig using the private key of an X.509 certificate. The document is
 * parsed, each element with the requested tag name gets an enveloped signature that references its
 * Id attribute, and the resulting Signature element is inserted into the document. Assinar signs
 * every matching element and places each signature under that element's parent, while
 * AssinarTagUnica accepts exactly one match. Both return false on failure and add a text to
 * Mensagens, which only grows across calls on the same instance. On success the signed document is
 * kept in XmlDocAssinado and serialized by XmlStringAssinado, so those are read only after a call
 * returned true.
 */
using System;
    using System.Collections.Generic;
    using System.Security.Cryptography.Xml;
    using System.Security.Cryptography.X509Certificates;
    using System.Xml;

    namespace Pelnerex.Sefaz.Nfe.Dominio.Servicos
    {
        /// <summary>
        /// Serviço de assinatura digital de documentos XML
        /// </summary>
        public class ServicoAssinaturaDigital
        {

            /// <summary>
            /// Mensagens sobre o processo de assinatura
            /// </summary>
            public IList<string> Mensagens { get; set; }

            /// <summary>
            /// Construtor
            /// </summary>
            public ServicoAssinaturaDigital()
            {
                // The list starts empty and the signing methods only append to it, never clear it,
                // so messages from earlier calls remain.
                Mensagens = new List<string>();
            }

            /// <summary>
            /// XML assinado a ser lido por consumidor
            /// </summary>
            public XmlDocument XmlDocAssinado { get; private set; }

            /// <summary>
            /// XML assinado a ser lido por consumidor em formato
            /// de String.
            /// </summary>
            public string XmlStringAssinado
            {
                // Meaningful only once a signing call has succeeded: before that XmlDocAssinado is
                // null and this getter throws NullReferenceException, and after a failed call it
                // still returns the result of the last successful call.
                get { return XmlDocAssinado.OuterXml; }
            }

            /// <summary>
            /// Assinatura digital de um documento XML no padrão RSA segundo o certificado A1 digital
            /// </summary>
            /// <param name="xmlString">Documento XML (string) a ser atribuido a assinatura digital</param>
            /// <param name="refUri">Id da tag de referencia de transito de dados</param>
            /// <param name="cert">certificado digital a ser usado</param>
            public bool Assinar(string xmlString, string refUri, X509Certificate2 cert)
            {
                // A null certificate is rejected before any parsing, with a message and false.
                if (cert == null)
                {
                    Mensagens.Add("Problemas no certificado digital");
                    return false;
                }

                try
                {
                    // With whitespace not preserved, insignificant whitespace between elements is
                    // dropped on load and so does not enter the digests or the output.
                    var doc = new XmlDocument { PreserveWhitespace = false };

                    try
                    {
                        doc.LoadXml(xmlString);

                        // Matching is by element name as written in the document and is
                        // case-sensitive; for example refUri "infNFe" finds every infNFe element.
                        // No match ends the call with false.
                        if (doc.GetElementsByTagName(refUri).Count == 0)
                        {
                            Mensagens.Add("A tag de assinatura " + refUri.Trim() + " inexiste");
                            return false;
                        }

                        // Each match gets its own SignedXml over the whole document and its own
                        // Signature element; a batch with two infNFe elements ends up with two
                        // signatures, one under each element's parent.
                        foreach (XmlNode item in doc.GetElementsByTagName(refUri))
                        {
                            try
                            {
                                var signedXml = new SignedXml(doc)
                                {
                                    SigningKey = cert.PrivateKey
                                };

                                var reference = new Reference();

                                if (item != null && item.Attributes != null)
                                {
                                    foreach (XmlAttribute itemAttr in item.Attributes)
                                    {
                                        // The reference points at the element through a
                                        // same-document URI built from its Id attribute, so
                                        // Id="NFe123" gives "#NFe123". The name comparison is
                                        // case-sensitive, so an attribute named "id" is not used.
                                        if (itemAttr.Name == "Id")
                                        {
                                            reference.Uri = "#" + itemAttr.InnerText;
                                        }
                                    }
                                }

                                // The enveloped-signature transform keeps the Signature element
                                // out of the digest, which is needed because it is inserted inside
                                // the signed document; C14N without comments then normalizes the
                                // content before hashing.
                                var transform = new XmlDsigEnvelopedSignatureTransform();
                                reference.AddTransform(transform);

                                var xmlDsigC14NTransform = new XmlDsigC14NTransform();
                                reference.AddTransform(xmlDsigC14NTransform);

                                signedXml.AddReference(reference);

                                // The signer's certificate is embedded in KeyInfo as X509Data, so
                                // a verifier can take the public key from the signature itself.
                                var keyInfo = new KeyInfo();
                                keyInfo.AddClause(new KeyInfoX509Data(cert));

                                signedXml.KeyInfo = keyInfo;
                                // Computes the digest of the referenced content and signs
                                // SignedInfo with SigningKey; exceptions raised here, such as for
                                // an unusable private key, are caught by the handler below.
                                signedXml.ComputeSignature();

                                // pega a representacao do objeto assinado e salva no xml
                                var xmlDigitalSignature = signedXml.GetXml();

                                if (item != null)
                                {
                                    // The imported Signature is appended as the last child of the
                                    // signed element's parent, making it a sibling of that element
                                    // rather than a child.
                                    var node = item.ParentNode;
                                    if (node != null)
                                        node.AppendChild(doc.ImportNode(xmlDigitalSignature, true));
                                }
                            }
                            catch (Exception err)
                            {
                                // A failure on any one element ends the call; signatures already
                                // appended for earlier elements stay in doc, but doc is not
                                // published, so XmlDocAssinado keeps its previous value.
                                Mensagens.Add("Erro: Ao assinar o documento - " + err.Message);
                                return false;
                            }
                        }

                        XmlDocAssinado = new XmlDocument { PreserveWhitespace = false };
                        // The document is published only after every match was signed.
                        XmlDocAssinado = doc;
                    }
                    catch (Exception err)
                    {
                        // Any exception from loading or searching the document that the
                        // per-element handler did not catch lands here and is reported as
                        // malformed XML.
                        Mensagens.Add("Erro: XML mal formado - " + err.Message);
                        return false;
                    }

                }
                catch (Exception err)
                {
                    // Reached only by exceptions thrown outside the inner try, since the inner
                    // handlers catch everything from loading onward.
                    Mensagens.Add("Erro: Problema ao acessar o certificado digital" + err.Message);
                    return false;
                }
                // True means every matching element was signed and XmlDocAssinado holds the
                // result.
                return true;
            }
            /// <summary>
            /// Assinatura digital de um documento XML no padrão RSA segundo o certificado A1 digital
            /// </summary>
            /// <param name="xmlString">Documento XML (string) a ser atribuido a assinatura digital</param>
            /// <param name="refUri">Id da tag de referencia de transito de dados</param>
            /// <param name="cert">certificado digital a ser usado</param>
            public bool AssinarTagUnica(string xmlString, string refUri, X509Certificate2 cert)
            {
                // Same checks and signature construction as Assinar, but the tag must occur
                // exactly once and the Signature element may be placed elsewhere.
                if (cert == null)
                {
                    Mensagens.Add("Problemas no certificado digital");
                    return false;
                }

                try
                {
                    var doc = new XmlDocument { PreserveWhitespace = false };

                    try
                    {
                        doc.LoadXml(xmlString);

                        // GetElementsByTagName returns a live list; its count is taken here,
                        // before the document is changed.
                        XmlNodeList elements = doc.GetElementsByTagName(refUri);
                        int count = elements.Count;

                        if (count == 0)
                        {
                            Mensagens.Add("A tag de assinatura " + refUri.Trim() + " inexiste");
                            return false;
                        }

                        // Two or more matches are rejected instead of signing one of them; a batch
                        // with two infNFe elements fails here with "não é unica".
                        if (count > 1)
                        {
                            Mensagens.Add("A tag de assinatura " + refUri.Trim() + " não é unica");
                            return false;
                        }

                        try
                        {
                            var signedXml = new SignedXml(doc)
                            {
                                SigningKey = cert.PrivateKey
                            };

                            var reference = new Reference();

                            // Queries again for the element counted above; the document is
                            // unchanged in between, so this is the same single element.
                            XmlNode node = doc.GetElementsByTagName(refUri).Item(0);
                            if (node != null && node.Attributes != null)
                            {
                                foreach (XmlAttribute itemAttr in node.Attributes)
                                {
                                    if (itemAttr.Name == "Id")
                                    {
                                        // As in Assinar, the Id value becomes the reference URI,
                                        // for example "#ID1".
                                        reference.Uri = "#" + itemAttr.InnerText;
                                    }
                                }
                            }

                            // Same transform order as Assinar: the enveloped signature first, then
                            // C14N.
                            var transform = new XmlDsigEnvelopedSignatureTransform();
                            reference.AddTransform(transform);
                            var xmlDsigC14NTransform = new XmlDsigC14NTransform();
                            reference.AddTransform(xmlDsigC14NTransform);
                            signedXml.AddReference(reference);
                            var keyInfo = new KeyInfo();
                            keyInfo.AddClause(new KeyInfoX509Data(cert));
                            signedXml.KeyInfo = keyInfo;
                            signedXml.ComputeSignature();

                            // GetXml builds the Signature element in a separate XmlDocument, which
                            // is why it is imported into doc before either append below.
                            var xmlDigitalSignature = signedXml.GetXml();

                            // The signature is attached to the NFe element when exactly one NFe
                            // element exists; otherwise it is appended to the parent of refUri.
                            XmlNodeList nodeNFE = doc.GetElementsByTagName("NFe");
                            // If neither target exists, the signature cannot be appended and the
                            // method reports the failure and returns false.
                            if (nodeNFE.Count == 1)
                                nodeNFE[0].AppendChild(doc.ImportNode(xmlDigitalSignature, true));
                            else if (node != null && node.ParentNode != null)
                                node.ParentNode.AppendChild(doc.ImportNode(xmlDigitalSignature, true));
                            else
                            {
                                Mensagens.Add("Erro: Ao assinar o documento - a tag " + refUri.Trim() + " não possui elemento pai");
                                return false;
                            }

                            XmlDocAssinado = new XmlDocument { PreserveWhitespace = false };
                            // As in Assinar, the signed document is published only on success.
                            XmlDocAssinado = doc;
                        }
                        catch (Exception err)
                        {
                            // Covers key, digest and signature errors as well as failures while
                            // appending the Signature.
                            Mensagens.Add("Erro: Ao assinar o documento - " + err.Message);
                            return false;
                        }
                    }
                    catch (Exception err)
                    {
                        Mensagens.Add("Erro: XML mal formado - " + err.Message);
                        return false;
                    }

                }
                catch (Exception err)
                {
                    Mensagens.Add("Erro: Problema ao acessar o certificado digital" + err.Message);
                    return false;
                }
                return true;
            }
        }
    }
