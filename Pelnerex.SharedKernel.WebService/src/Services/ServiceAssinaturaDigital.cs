using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Extensions;

namespace Pelnerex.SharedKernel.WebService.Services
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
		/// Signs every element whose tag name equals refUri, appending an enveloped signature to
		/// each; returns false and adds a message on the first failure, leaving XmlDocAssinado
		/// unchanged.
		/// </summary>
		public bool Assinar(string xmlString, string refUri, X509Certificate2 cert, bool tagSignatureInterna = false)
		{
			// A null certificate is reported as a message rather than thrown.
			if (cert == null)
			{
				Messages.AddError($"Problemas no certificado digital");
				return false;
			}

			try
			{
				XmlDocument xmlDoc = new XmlDocument { PreserveWhitespace = false };

				try
				{
					//Carrega o arquivo XML  
					xmlDoc.LoadXml(xmlString);

					//Verifica se a tag de assinatura que será utilizada existe no arquivo XML
					if (xmlDoc.GetElementsByTagName(refUri).Count == 0)
					{
						// With no matching tag nothing would be signed, so this is treated as an
						// error instead of returning an unsigned document.
						Messages.AddError($@"A tag de assinatura {refUri.Trim()} inexiste");
						return false;
					}

					//Assina cada tag de assinatura encontrada no arquivo XML
					foreach (XmlNode tag in xmlDoc.GetElementsByTagName(refUri))
					{
						try
						{
							//Cria o objeto: SignedXml
							var signedXml = new SignedXml(xmlDoc)
							{
								SigningKey = cert.PrivateKey
							};
							//Aplica o Metodo de Assinatura 
							signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;

							//Parametro que gerencia a referencia para localizar a assinatura 
							Reference reference = new Reference { DigestMethod = SignedXml.XmlDsigSHA1Url };

							//Atribui o Id da tag como Uri da referencia
							if (tag?.Attributes != null)
								foreach (XmlAttribute attribute in tag.Attributes)
								{
									// Only an attribute named exactly "Id" sets the reference;
									// without one the Uri stays unset and the reference covers the
									// whole document.
									if (attribute.Name == "Id")
									{
										/*Caso a referencia seja nula, a decodificação também será. 
										Tem que se ter cuidado com esse valor,
										visto que se esse valor for null, a assinatura digital será mal formada. */
										reference.Uri = "#" + attribute.InnerText;
									}
								}

							//Parametro que configura a recomendação W3C, o Enveloped é a assinatura no formato XPath 
							XmlDsigEnvelopedSignatureTransform env = new XmlDsigEnvelopedSignatureTransform();
							// The enveloped transform excludes the Signature element itself from
							// the digest, so appending it afterwards does not invalidate the hash.
							reference.AddTransform(env);

							//Parametro que aplica a canonicalização C14N
							XmlDsigC14NTransform c14Transform = new XmlDsigC14NTransform();
							reference.AddTransform(c14Transform);

							signedXml.AddReference(reference);

							//Informações da chave publica
							KeyInfo keyInfo = new KeyInfo();
							keyInfo.AddClause(new KeyInfoX509Data(cert));
							signedXml.KeyInfo = keyInfo;

							//Realiza o calculo com base nas informações do arquivo XML
							signedXml.ComputeSignature();
							//Recupera o XML da assinatura já composta  
							XmlElement xmlDigitalSignature = signedXml.GetXml();

							//Adiciona  a assinatura no arquivo XML
							if (tag != null)
							{
								// By default the signature becomes a sibling of the signed tag;
								// with tagSignatureInterna it becomes the tag's last child.
								XmlNode target = tagSignatureInterna ? tag : tag.ParentNode;
								if (target != null)
								{
									// The element from GetXml must be imported into xmlDoc before
									// it can be appended there.
									XmlNode newNode = xmlDoc.ImportNode(xmlDigitalSignature, true);
									target.AppendChild(newNode);
								}
							}
						}
						catch (Exception exception)
						{
							Messages.AddError($@"Erro: Ao assinar o documento - {exception.Message}");
							return false;
						}
					}

					XmlDocAssinado = new XmlDocument { PreserveWhitespace = false };
					// The signed document is published only after every tag was signed
					// successfully.
					XmlDocAssinado = xmlDoc;
				}
				catch (Exception exception)
				{
					//Erro ao carregar o arquivo a ser assinado
					Messages.AddError($"Erro: XML mal formado - {exception.Message}");
					return false;
				}
			}
			catch (Exception exception)
			{
				//Erro no certificado digital
				Messages.AddError($"Erro: Problema ao acessar o certificado digital{exception.Message}");
				return false;
			}
			return true;
		}
	}
}
