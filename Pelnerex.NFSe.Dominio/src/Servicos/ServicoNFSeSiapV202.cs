using System;
using System.Xml.Linq;
using Pelnerex.NFSe.Dominio.Entidades.Siap.NFSeSiapV202;
using Pelnerex.NFSe.Dominio.ObjetosValor;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;

namespace Pelnerex.NFSe.Dominio.Servicos
{
    /// <summary>
    /// Client for the v2.02 service. Each public call reads the XML into its typed request, picks
    /// the company certificate by serial number from the local machine store, signs where the
    /// operation requires it, and posts a SOAP envelope. Any failed step returns false with
    /// Mensagens filled.
    /// </summary>
    public class ServicoNFSeSiapV202 : ServicoSoap
    {
		private readonly ServicoCertificado _servicoCertificado;
		private readonly ServicoAssinaturaDigital _servicoAssinaturaDigital;

		private static readonly XNamespace Soapenv = "http://schemas.xmlsoap.org/soap/envelope/";
		private static readonly XNamespace NFSe = "http://nfse.abrasf.org.br";

		/// <summary>
		/// The signing helper keeps the last signed text and its messages between calls, so calls
		/// on one instance must not overlap.
		/// </summary>
		public ServicoNFSeSiapV202()
		{
			_servicoCertificado = new ServicoCertificado();
			_servicoAssinaturaDigital = new ServicoAssinaturaDigital();
		}

		/// <summary>
		/// Envia lote contendo uma NFSe.
		/// </summary>
		/// <param name="uri">endereço do servidor que será acessado.</param>
		/// <param name="xmlDados">texto contendo os dados da NFSe.</param>
		/// <param name="identificadorCertificado">identificador que será usado para localizar o certificado da empresa.</param>
		/// <returns>true caso tenha sido feito o envio sem a ocorrência de erros, false caso contrário.</returns>
		public bool RecepcionarLoteRpsSincrono(string uri, string xmlDados, string identificadorCertificado)
		{
			// Input is moved to the nfse.xsd namespace before being read into the typed request.
			xmlDados = xmlDados.SetNamespaces("http://www.abrasf.org.br/nfse.xsd", false);

			EnviarLoteRpsSincronoEnvio enviarLoteRpsSincronoEnvio;
			try
			{
				enviarLoteRpsSincronoEnvio = xmlDados.XmlToObject<EnviarLoteRpsSincronoEnvio>();
			}
			catch (Exception exc)
			{
				// Bad input stops here, before any certificate lookup or network call.
				Mensagens.Add("Erro na serialização do xml: " + exc.Message);
				return false;
			}

			// Everything after this point, including both signatures, works on this re-serialized
			// text, not on the caller's string.
			var xmlCompactado = enviarLoteRpsSincronoEnvio.ToXmlString();

			if (!_servicoCertificado.ValidaCertificado(
				identificadorCertificado, System.Security.Cryptography.X509Certificates.StoreLocation.LocalMachine,
				System.Security.Cryptography.X509Certificates.X509FindType.FindBySerialNumber))
			{
				// Replaces the message list with the certificate service's list rather than
				// appending to it.
				Mensagens = _servicoCertificado.Mensagens;
				return false;
			}
			var certificado = _servicoCertificado.GetCertificado();

			// The declaration is signed first and the lot second, so the LoteRps signature covers
			// the inner signature; signing in the other order would change content the outer
			// signature already covers.
			if (!_servicoAssinaturaDigital.Assinar(xmlCompactado, "InfDeclaracaoPrestacaoServico", certificado, false))
			{
				Mensagens = _servicoAssinaturaDigital.Mensagens;
				return false;
			}
			xmlCompactado = _servicoAssinaturaDigital.XmlStringAssinado;

			if (!_servicoAssinaturaDigital.Assinar(xmlCompactado, "LoteRps", certificado, false))
			{
				Mensagens = _servicoAssinaturaDigital.Mensagens;
				return false;
			}
			xmlCompactado = _servicoAssinaturaDigital.XmlStringAssinado;

			// Header and data both declare version 2.02.
			var cabecalho = new cabecalho
			{
				versao = VersaoSiap.V202.GetDescription(),
				versaoDados = VersaoSiap.V202.GetDescription()
			};

			var envelope = GerarEnvelope("RecepcionarLoteRpsSincronoRequest",
				cabecalho.ToXmlString(), xmlCompactado);

			return SoapRequest(uri, envelope, null, null, null, certificado);
		}

		/// <summary>
		/// Envia pedido de cancelamento de uma NFSe.
		/// </summary>
		/// <param name="uri">endereço do servidor que será acessado.</param>
		/// <param name="xmlDados">texto contendo os dados do cancelamento.</param>
		/// <param name="identificadorCertificado">identificador que será usado para localizar o certificado da empresa.</param>
		/// <returns>true caso tenha sido feito o envio sem a ocorrência de erros, false caso contrário.</returns>
		public bool CancelarNFSe(string uri, string xmlDados, string identificadorCertificado)
		{
			xmlDados = xmlDados.SetNamespaces("http://www.abrasf.org.br/nfse.xsd", false);

			CancelarNfseEnvio cancelarNfseEnvio;
			try
			{
				cancelarNfseEnvio = xmlDados.XmlToObject<CancelarNfseEnvio>();
			}
			catch (Exception exc)
			{
				Mensagens.Add("Erro na serialização do xml: " + exc.Message);
				return false;
			}

			var xmlCompactado = cancelarNfseEnvio.ToXmlString();

			if (!_servicoCertificado.ValidaCertificado(
				identificadorCertificado, System.Security.Cryptography.X509Certificates.StoreLocation.LocalMachine,
				System.Security.Cryptography.X509Certificates.X509FindType.FindBySerialNumber))
			{
				Mensagens = _servicoCertificado.Mensagens;
				return false;
			}
			var certificado = _servicoCertificado.GetCertificado();

			// Cancellation signs only the InfPedidoCancelamento element; there is no outer lot
			// signature.
			if (!_servicoAssinaturaDigital.Assinar(xmlCompactado, "InfPedidoCancelamento", certificado, false))
			{
				Mensagens = _servicoAssinaturaDigital.Mensagens;
				return false;
			}
			xmlCompactado = _servicoAssinaturaDigital.XmlStringAssinado;

			var cabecalho = new cabecalho
			{
				versao = VersaoSiap.V202.GetDescription(),
				versaoDados = VersaoSiap.V202.GetDescription()
			};

			var envelope = GerarEnvelope("CancelarNfseRequest",
				cabecalho.ToXmlString(), xmlCompactado);

			return SoapRequest(uri, envelope, null, null, null, certificado);
		}

		/// <summary>
		/// Consulta uma NFSe pelo RPS.
		/// </summary>
		/// <param name="uri">endereço do servidor que será acessado.</param>
		/// <param name="xmlDados">texto contendo os dados da consulta.</param>
		/// <param name="identificadorCertificado">identificador que será usado para localizar o certificado da empresa.</param>
		/// <returns>true caso tenha sido feito o envio sem a ocorrência de erros, false caso contrário.</returns>
		public bool ConsultarNfsePorRps(string uri, string xmlDados, string identificadorCertificado)
		{
			xmlDados = xmlDados.SetNamespaces("http://www.abrasf.org.br/nfse.xsd", false);

			ConsultarNfseRpsEnvio consultarNfseRpsEnvio;
			try
			{
				consultarNfseRpsEnvio = xmlDados.XmlToObject<ConsultarNfseRpsEnvio>();
			}
			catch (Exception exc)
			{
				Mensagens.Add("Erro na serialização do xml: " + exc.Message);
				return false;
			}

			var xmlCompactado = consultarNfseRpsEnvio.ToXmlString();

			if (!_servicoCertificado.ValidaCertificado(
				identificadorCertificado, System.Security.Cryptography.X509Certificates.StoreLocation.LocalMachine,
				System.Security.Cryptography.X509Certificates.X509FindType.FindBySerialNumber))
			{
				Mensagens = _servicoCertificado.Mensagens;
				return false;
			}
			// Queries are not signed; the certificate is only passed on to SoapRequest.
			var certificado = _servicoCertificado.GetCertificado();

			var cabecalho = new cabecalho
			{
				versao = VersaoSiap.V202.GetDescription(),
				versaoDados = VersaoSiap.V202.GetDescription()
			};

			var envelope = GerarEnvelope("ConsultarNfsePorRpsRequest",
				cabecalho.ToXmlString(), xmlCompactado);

			return SoapRequest(uri, envelope, null, null, null, certificado);
		}

		/// <summary>
		/// Consulta NFSe por faixa de números.
		/// </summary>
		/// <param name="uri">endereço do servidor que será acessado.</param>
		/// <param name="xmlDados">texto contendo os dados da consulta.</param>
		/// <param name="identificadorCertificado">identificador que será usado para localizar o certificado da empresa.</param>
		/// <returns>true caso tenha sido feito o envio sem a ocorrência de erros, false caso contrário.</returns>
		public bool ConsultarNfsePorFaixa(string uri, string xmlDados, string identificadorCertificado)
		{
			xmlDados = xmlDados.SetNamespaces("http://www.abrasf.org.br/nfse.xsd", false);

			ConsultarNfseFaixaEnvio consultarNfseFaixaEnvio;
			try
			{
				consultarNfseFaixaEnvio = xmlDados.XmlToObject<ConsultarNfseFaixaEnvio>();
			}
			catch (Exception exc)
			{
				Mensagens.Add("Erro na serialização do xml: " + exc.Message);
				return false;
			}

			var xmlCompactado = consultarNfseFaixaEnvio.ToXmlString();

			if (!_servicoCertificado.ValidaCertificado(
				identificadorCertificado, System.Security.Cryptography.X509Certificates.StoreLocation.LocalMachine,
				System.Security.Cryptography.X509Certificates.X509FindType.FindBySerialNumber))
			{
				Mensagens = _servicoCertificado.Mensagens;
				return false;
			}
			var certificado = _servicoCertificado.GetCertificado();

			var cabecalho = new cabecalho
			{
				versao = VersaoSiap.V202.GetDescription(),
				versaoDados = VersaoSiap.V202.GetDescription()
			};

			var envelope = GerarEnvelope("ConsultarNfsePorFaixaRequest",
				cabecalho.ToXmlString(), xmlCompactado);

			return SoapRequest(uri, envelope, null, null, null, certificado);
		}

		/// <summary>
		/// Header and data go in as CDATA so the signed XML travels as literal text and is not
		/// re-escaped by the envelope serialization, which would break the signatures. For example,
		/// metodo "CancelarNfseRequest" gives nfse:CancelarNfseRequest holding nfseCabecMsg and
		/// nfseDadosMsg, both created without a namespace, so they serialize unqualified.
		/// </summary>
		private static XDocument GerarEnvelope(string metodo, string xmlCabecalho, string xmlDados)
		{
			return new XDocument(
				new XElement(Soapenv + "Envelope",
					new XAttribute(XNamespace.Xmlns + "soapenv", Soapenv),
					new XAttribute(XNamespace.Xmlns + "nfse", NFSe),
					new XElement(Soapenv + "Header"),
					new XElement(Soapenv + "Body",
					  new XElement(NFSe + metodo,
						new XElement("nfseCabecMsg",
						  new XCData(xmlCabecalho)
						),
						new XElement("nfseDadosMsg",
						  new XCData(xmlDados)
						)))));
		}        
    }
}
