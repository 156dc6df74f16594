/*
 * Defines the top-level XML envelopes for V60_00 web service messages. Each class maps to a root
 * element named after the class. Most share one shape: a ct_cabecalhoTransacao header, one payload
 * of the matching ct_ type, and a hash string, written in that order. consultaA1100WS and
 * respostaA1100WS use a ct_cabecalhoA1100 header under the element name cabecalho, and the latter
 * has a repeated respostaA1100 element; FaultWS has only a fault and a hash. No class computes or
 * checks the hash or links its parts, and a null part is simply left out of the XML.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000
{
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00", IsNullable = false)]
	public partial class pedidoComplementoAutorizacaoWS
	{

		/// <summary>
		/// XmlSerializer writes properties in declaration order, so the header precedes the payload
		/// and the hash; reordering these properties changes the element order in the XML, and a
		/// null header is left out rather than written empty.
		/// </summary>
		private ct_cabecalhoTransacao cabecalhoTransacaoField;

		/// <summary>
		/// Payload typed as the ct_pedidoComplementoAutorizacao of this namespace, so its Specified
		/// flags and optional blocks decide what appears inside this element.
		/// </summary>
		private ct_pedidoComplementoAutorizacao pedidoComplementoAutorizacaoField;

		/// <summary>
		/// Free text carried beside header and payload; whatever is assigned goes out unchanged and
		/// whatever arrives is stored as read, with no comparison against the other two parts.
		/// </summary>
		private string hashField;

		public ct_cabecalhoTransacao cabecalhoTransacao
		{
			get
			{
				return this.cabecalhoTransacaoField;
			}
			set
			{
				this.cabecalhoTransacaoField = value;
			}
		}

		public ct_pedidoComplementoAutorizacao pedidoComplementoAutorizacao
		{
			get
			{
				return this.pedidoComplementoAutorizacaoField;
			}
			set
			{
				this.pedidoComplementoAutorizacaoField = value;
			}
		}

		public string hash
		{
			get
			{
				return this.hashField;
			}
			set
			{
				this.hashField = value;
			}
		}
	}
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00", IsNullable = false)]
	public partial class respostaPedidoAutorizacaoWS
	{

		/// <summary>
		/// Same three-part layout as the request envelopes; only the payload type and the root
		/// element name differ.
		/// </summary>
		private ct_cabecalhoTransacao cabecalhoTransacaoField;

		private ct_respostaPedidoAutorizacao respostaPedidoAutorizacaoField;

		/// <summary>
		/// As in every envelope here, the hash is a plain string property, so an empty string is
		/// written as an empty element while null omits it.
		/// </summary>
		private string hashField;

		public ct_cabecalhoTransacao cabecalhoTransacao
		{
			get
			{
				return this.cabecalhoTransacaoField;
			}
			set
			{
				this.cabecalhoTransacaoField = value;
			}
		}

		public ct_respostaPedidoAutorizacao respostaPedidoAutorizacao
		{
			get
			{
				return this.respostaPedidoAutorizacaoField;
			}
			set
			{
				this.respostaPedidoAutorizacaoField = value;
			}
		}

		public string hash
		{
			get
			{
				return this.hashField;
			}
			set
			{
				this.hashField = value;
			}
		}
	}
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00", IsNullable = false)]
	public partial class pedidoInsistenciaWS
	{

		/// <summary>
		/// XmlRoot sets no ElementName, so the root tag is the class name itself; renaming this
		/// class changes the tag written and the tag accepted when reading.
		/// </summary>
		private ct_cabecalhoTransacao cabecalhoTransacaoField;

		/// <summary>
		/// The property name pedidoInsistencia is also the child element name, because no
		/// XmlElement attribute overrides it.
		/// </summary>
		private ct_pedidoInsistencia pedidoInsistenciaField;

		private string hashField;

		public ct_cabecalhoTransacao cabecalhoTransacao
		{
			get
			{
				return this.cabecalhoTransacaoField;
			}
			set
			{
				this.cabecalhoTransacaoField = value;
			}
		}

		public ct_pedidoInsistencia pedidoInsistencia
		{
			get
			{
				return this.pedidoInsistenciaField;
			}
			set
			{
				this.pedidoInsistenciaField = value;
			}
		}

		public string hash
		{
			get
			{
				return this.hashField;
			}
			set
			{
				this.hashField = value;
			}
		}
	}

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00", IsNullable = false)]
	public partial class confirmacaoWS
	{

		/// <summary>
		/// IsNullable = false on the root means the envelope itself is never written as an xsi:nil
		/// element.
		/// </summary>
		private ct_cabecalhoTransacao cabecalhoTransacaoField;

		/// <summary>
		/// Carries the ct_confirmacao payload; a null reference writes an envelope holding only the
		/// header and hash.
		/// </summary>
		private ct_confirmacao confirmacaoField;

		private string hashField;

		public ct_cabecalhoTransacao cabecalhoTransacao
		{
			get
			{
				return this.cabecalhoTransacaoField;
			}
			set
			{
				this.cabecalhoTransacaoField = value;
			}
		}

		public ct_confirmacao confirmacao
		{
			get
			{
				return this.confirmacaoField;
			}
			set
			{
				this.confirmacaoField = value;
			}
		}

		public string hash
		{
			get
			{
				return this.hashField;
			}
			set
			{
				this.hashField = value;
			}
		}
	}

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00", IsNullable = false)]
	public partial class respostaAuditoriaWS
	{

		/// <summary>
		/// AnonymousType = true keeps this envelope type unnamed in the schema, so it exists only
		/// as the content of its root element and can't be referenced as a named type elsewhere.
		/// </summary>
		private ct_cabecalhoTransacao cabecalhoTransacaoField;

		/// <summary>
		/// The deserializer fills this only when a respostaAuditoria child element is present,
		/// leaving it null otherwise.
		/// </summary>
		private ct_respostaAuditoria respostaAuditoriaField;

		private string hashField;

		public ct_cabecalhoTransacao cabecalhoTransacao
		{
			get
			{
				return this.cabecalhoTransacaoField;
			}
			set
			{
				this.cabecalhoTransacaoField = value;
			}
		}

		public ct_respostaAuditoria respostaAuditoria
		{
			get
			{
				return this.respostaAuditoriaField;
			}
			set
			{
				this.respostaAuditoriaField = value;
			}
		}

		public string hash
		{
			get
			{
				return this.hashField;
			}
			set
			{
				this.hashField = value;
			}
		}
	}

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00", IsNullable = false)]
	public partial class cancelamentoWS
	{

		/// <summary>
		/// Reading a cancelamentoWS root requires the V60_00 namespace given in XmlRoot; the same
		/// local name in another namespace is not recognized as this envelope.
		/// </summary>
		private ct_cabecalhoTransacao cabecalhoTransacaoField;

		private ct_cancelamento cancelamentoField;

		private string hashField;

		public ct_cabecalhoTransacao cabecalhoTransacao
		{
			get
			{
				return this.cabecalhoTransacaoField;
			}
			set
			{
				this.cabecalhoTransacaoField = value;
			}
		}

		public ct_cancelamento cancelamento
		{
			get
			{
				return this.cancelamentoField;
			}
			set
			{
				this.cancelamentoField = value;
			}
		}

		public string hash
		{
			get
			{
				return this.hashField;
			}
			set
			{
				this.hashField = value;
			}
		}
	}

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00", IsNullable = false)]
	public partial class consultaDadosBeneficiarioWS
	{

		/// <summary>
		/// Query envelope whose matching reply is respostaConsultaDadosBeneficiarioWS below;
		/// nothing in either class links them, so pairing a query with its reply is left to the
		/// callers.
		/// </summary>
		private ct_cabecalhoTransacao cabecalhoTransacaoField;

		private ct_consultaDadosBeneficiario consultaDadosBeneficiarioField;

		private string hashField;

		public ct_cabecalhoTransacao cabecalhoTransacao
		{
			get
			{
				return this.cabecalhoTransacaoField;
			}
			set
			{
				this.cabecalhoTransacaoField = value;
			}
		}

		public ct_consultaDadosBeneficiario consultaDadosBeneficiario
		{
			get
			{
				return this.consultaDadosBeneficiarioField;
			}
			set
			{
				this.consultaDadosBeneficiarioField = value;
			}
		}

		public string hash
		{
			get
			{
				return this.hashField;
			}
			set
			{
				this.hashField = value;
			}
		}
	}

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00", IsNullable = false)]
	public partial class respostaConsultaDadosBeneficiarioWS
	{

		/// <summary>
		/// The setter stores the reference it is given, so the same header instance assigned to
		/// both a query and this reply is shared between them, not copied.
		/// </summary>
		private ct_cabecalhoTransacao cabecalhoTransacaoField;

		private ct_respostaConsultaDadosBeneficiario respostaConsultaDadosBeneficiarioField;

		private string hashField;

		public ct_cabecalhoTransacao cabecalhoTransacao
		{
			get
			{
				return this.cabecalhoTransacaoField;
			}
			set
			{
				this.cabecalhoTransacaoField = value;
			}
		}

		public ct_respostaConsultaDadosBeneficiario respostaConsultaDadosBeneficiario
		{
			get
			{
				return this.respostaConsultaDadosBeneficiarioField;
			}
			set
			{
				this.respostaConsultaDadosBeneficiarioField = value;
			}
		}

		public string hash
		{
			get
			{
				return this.hashField;
			}
			set
			{
				this.hashField = value;
			}
		}
	}

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00", IsNullable = false)]
	public partial class consultaDadosPrestadorWS
	{

		/// <summary>
		/// Provider query envelope, built exactly like the beneficiary query: header,
		/// ct_consultaDadosPrestador payload, hash.
		/// </summary>
		private ct_cabecalhoTransacao cabecalhoTransacaoField;

		private ct_consultaDadosPrestador consultaDadosPrestadorField;

		private string hashField;

		public ct_cabecalhoTransacao cabecalhoTransacao
		{
			get
			{
				return this.cabecalhoTransacaoField;
			}
			set
			{
				this.cabecalhoTransacaoField = value;
			}
		}

		public ct_consultaDadosPrestador consultaDadosPrestador
		{
			get
			{
				return this.consultaDadosPrestadorField;
			}
			set
			{
				this.consultaDadosPrestadorField = value;
			}
		}

		public string hash
		{
			get
			{
				return this.hashField;
			}
			set
			{
				this.hashField = value;
			}
		}
	}

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00", IsNullable = false)]
	public partial class respostaConsultaDadosPrestadorWS
	{

		/// <summary>
		/// Reply to the provider query; respostaConsultaDadosPrestador is written between the
		/// header and the hash.
		/// </summary>
		private ct_cabecalhoTransacao cabecalhoTransacaoField;

		private ct_respostaConsultaDadosPrestador respostaConsultaDadosPrestadorField;

		private string hashField;

		public ct_cabecalhoTransacao cabecalhoTransacao
		{
			get
			{
				return this.cabecalhoTransacaoField;
			}
			set
			{
				this.cabecalhoTransacaoField = value;
			}
		}

		public ct_respostaConsultaDadosPrestador respostaConsultaDadosPrestador
		{
			get
			{
				return this.respostaConsultaDadosPrestadorField;
			}
			set
			{
				this.respostaConsultaDadosPrestadorField = value;
			}
		}

		public string hash
		{
			get
			{
				return this.hashField;
			}
			set
			{
				this.hashField = value;
			}
		}
	}

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00", IsNullable = false)]
	public partial class ordemServicoWS
	{

		/// <summary>
		/// ordemServicoWS carries a ct_ordemServico, while autorizacaoOrdemServicoWS further down
		/// carries a separate ct_autorizacaoOrdemServico payload, so the two are distinct root
		/// messages.
		/// </summary>
		private ct_cabecalhoTransacao cabecalhoTransacaoField;

		private ct_ordemServico ordemServicoField;

		private string hashField;

		public ct_cabecalhoTransacao cabecalhoTransacao
		{
			get
			{
				return this.cabecalhoTransacaoField;
			}
			set
			{
				this.cabecalhoTransacaoField = value;
			}
		}

		public ct_ordemServico ordemServico
		{
			get
			{
				return this.ordemServicoField;
			}
			set
			{
				this.ordemServicoField = value;
			}
		}

		public string hash
		{
			get
			{
				return this.hashField;
			}
			set
			{
				this.hashField = value;
			}
		}
	}

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00", IsNullable = false)]
	public partial class respostaOrdemServicoWS
	{

		/// <summary>
		/// Reply envelope for the ordemServico message, with ct_respostaOrdemServico as its
		/// payload.
		/// </summary>
		private ct_cabecalhoTransacao cabecalhoTransacaoField;

		private ct_respostaOrdemServico respostaOrdemServicoField;

		private string hashField;

		public ct_cabecalhoTransacao cabecalhoTransacao
		{
			get
			{
				return this.cabecalhoTransacaoField;
			}
			set
			{
				this.cabecalhoTransacaoField = value;
			}
		}

		public ct_respostaOrdemServico respostaOrdemServico
		{
			get
			{
				return this.respostaOrdemServicoField;
			}
			set
			{
				this.respostaOrdemServicoField = value;
			}
		}

		public string hash
		{
			get
			{
				return this.hashField;
			}
			set
			{
				this.hashField = value;
			}
		}
	}

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00", IsNullable = false)]
	public partial class erroInesperadoWS
	{

		/// <summary>
		/// Error envelope that keeps the transaction header, unlike FaultWS below, which carries
		/// only the fault and a hash.
		/// </summary>
		private ct_cabecalhoTransacao cabecalhoTransacaoField;

		private ct_erroInesperado erroInesperadoField;

		private string hashField;

		public ct_cabecalhoTransacao cabecalhoTransacao
		{
			get
			{
				return this.cabecalhoTransacaoField;
			}
			set
			{
				this.cabecalhoTransacaoField = value;
			}
		}

		public ct_erroInesperado erroInesperado
		{
			get
			{
				return this.erroInesperadoField;
			}
			set
			{
				this.erroInesperadoField = value;
			}
		}

		public string hash
		{
			get
			{
				return this.hashField;
			}
			set
			{
				this.hashField = value;
			}
		}
	}

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00", IsNullable = false)]
	public partial class requisicaoContagemBeneficiariosWS
	{

		/// <summary>
		/// Request envelope whose payload is ct_requisicaoContagemBeneficiarios; the reply envelope
		/// right below has the same layout with a response payload.
		/// </summary>
		private ct_cabecalhoTransacao cabecalhoTransacaoField;

		private ct_requisicaoContagemBeneficiarios requisicaoContagemBeneficiariosField;

		private string hashField;

		public ct_cabecalhoTransacao cabecalhoTransacao
		{
			get
			{
				return this.cabecalhoTransacaoField;
			}
			set
			{
				this.cabecalhoTransacaoField = value;
			}
		}

		public ct_requisicaoContagemBeneficiarios requisicaoContagemBeneficiarios
		{
			get
			{
				return this.requisicaoContagemBeneficiariosField;
			}
			set
			{
				this.requisicaoContagemBeneficiariosField = value;
			}
		}

		public string hash
		{
			get
			{
				return this.hashField;
			}
			set
			{
				this.hashField = value;
			}
		}
	}

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00", IsNullable = false)]
	public partial class respostaRequisicaoContagemBeneficiariosWS
	{

		private ct_cabecalhoTransacao cabecalhoTransacaoField;

		private ct_respostaRequisicaoContagemBeneficiarios respostaRequisicaoContagemBeneficiariosField;

		private string hashField;

		public ct_cabecalhoTransacao cabecalhoTransacao
		{
			get
			{
				return this.cabecalhoTransacaoField;
			}
			set
			{
				this.cabecalhoTransacaoField = value;
			}
		}

		public ct_respostaRequisicaoContagemBeneficiarios respostaRequisicaoContagemBeneficiarios
		{
			get
			{
				return this.respostaRequisicaoContagemBeneficiariosField;
			}
			set
			{
				this.respostaRequisicaoContagemBeneficiariosField = value;
			}
		}

		public string hash
		{
			get
			{
				return this.hashField;
			}
			set
			{
				this.hashField = value;
			}
		}
	}

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00", IsNullable = false)]
	public partial class statusTransacaoWS
	{

		/// <summary>
		/// statusTransacaoWS and respostaStatusTransacaoWS form another request and reply pair with
		/// identical layout.
		/// </summary>
		private ct_cabecalhoTransacao cabecalhoTransacaoField;

		private ct_statusTransacao statusTransacaoField;

		private string hashField;

		public ct_cabecalhoTransacao cabecalhoTransacao
		{
			get
			{
				return this.cabecalhoTransacaoField;
			}
			set
			{
				this.cabecalhoTransacaoField = value;
			}
		}

		public ct_statusTransacao statusTransacao
		{
			get
			{
				return this.statusTransacaoField;
			}
			set
			{
				this.statusTransacaoField = value;
			}
		}

		public string hash
		{
			get
			{
				return this.hashField;
			}
			set
			{
				this.hashField = value;
			}
		}
	}

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00", IsNullable = false)]
	public partial class respostaStatusTransacaoWS
	{

		private ct_cabecalhoTransacao cabecalhoTransacaoField;

		/// <summary>
		/// Reply payload; the header stays the same ct_cabecalhoTransacao type on both sides of the
		/// status exchange.
		/// </summary>
		private ct_respostaStatusTransacao respostaStatusTransacaoField;

		private string hashField;

		public ct_cabecalhoTransacao cabecalhoTransacao
		{
			get
			{
				return this.cabecalhoTransacaoField;
			}
			set
			{
				this.cabecalhoTransacaoField = value;
			}
		}

		public ct_respostaStatusTransacao respostaStatusTransacao
		{
			get
			{
				return this.respostaStatusTransacaoField;
			}
			set
			{
				this.respostaStatusTransacaoField = value;
			}
		}

		public string hash
		{
			get
			{
				return this.hashField;
			}
			set
			{
				this.hashField = value;
			}
		}
	}

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00", IsNullable = false)]
	public partial class comunicacaoDecursoPrazoWS
	{

		private ct_cabecalhoTransacao cabecalhoTransacaoField;

		/// <summary>
		/// Child element comunicacaoDecursoPrazo sits between cabecalhoTransacao and hash,
		/// following property order like every envelope here.
		/// </summary>
		private ct_comunicacaoDecursoPrazo comunicacaoDecursoPrazoField;

		private string hashField;

		public ct_cabecalhoTransacao cabecalhoTransacao
		{
			get
			{
				return this.cabecalhoTransacaoField;
			}
			set
			{
				this.cabecalhoTransacaoField = value;
			}
		}

		public ct_comunicacaoDecursoPrazo comunicacaoDecursoPrazo
		{
			get
			{
				return this.comunicacaoDecursoPrazoField;
			}
			set
			{
				this.comunicacaoDecursoPrazoField = value;
			}
		}

		public string hash
		{
			get
			{
				return this.hashField;
			}
			set
			{
				this.hashField = value;
			}
		}
	}

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00", IsNullable = false)]
	public partial class autorizacaoOrdemServicoWS
	{

		private ct_cabecalhoTransacao cabecalhoTransacaoField;

		private ct_autorizacaoOrdemServico autorizacaoOrdemServicoField;

		private string hashField;

		public ct_cabecalhoTransacao cabecalhoTransacao
		{
			get
			{
				return this.cabecalhoTransacaoField;
			}
			set
			{
				this.cabecalhoTransacaoField = value;
			}
		}

		public ct_autorizacaoOrdemServico autorizacaoOrdemServico
		{
			get
			{
				return this.autorizacaoOrdemServicoField;
			}
			set
			{
				this.autorizacaoOrdemServicoField = value;
			}
		}

		public string hash
		{
			get
			{
				return this.hashField;
			}
			set
			{
				this.hashField = value;
			}
		}
	}

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00", IsNullable = false)]
	public partial class consultaA1100WS
	{
		/// <summary>
		/// Uses ct_cabecalhoA1100 instead of ct_cabecalhoTransacao, and the child element is named
		/// cabecalho, so code that reads cabecalhoTransacao from the other envelopes can't be
		/// reused on this one.
		/// </summary>
		private ct_cabecalhoA1100 cabecalhoField;

		/// <summary>
		/// The payload type is ct_consulta, while the element name comes from the property:
		/// consultaA1100.
		/// </summary>
		private ct_consulta consultaA1100Field;

		private string hashField;

		/// <summary>
		/// Getter and setter only pass the reference through, so a null header simply leaves
		/// cabecalho out of the XML.
		/// </summary>
		public ct_cabecalhoA1100 cabecalho
		{
			get
			{
				return this.cabecalhoField;
			}
			set
			{
				this.cabecalhoField = value;
			}
		}

		public ct_consulta consultaA1100
		{
			get
			{
				return this.consultaA1100Field;
			}
			set
			{
				this.consultaA1100Field = value;
			}
		}

		public string hash
		{
			get
			{
				return this.hashField;
			}
			set
			{
				this.hashField = value;
			}
		}
	}

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00", IsNullable = false)]
	public partial class respostaA1100WS
	{

		/// <summary>
		/// Same cabecalho header type as the A1100 query, so the query and its reply share a header
		/// type.
		/// </summary>
		private ct_cabecalhoA1100 cabecalhoField;

		/// <summary>
		/// Array of ct_respostaA1101, while the element name set on the property is respostaA1100,
		/// not the type name.
		/// </summary>
		private ct_respostaA1101[] respostaA1100Field;

		private string hashField;

		public ct_cabecalhoA1100 cabecalho
		{
			get
			{
				return this.cabecalhoField;
			}
			set
			{
				this.cabecalhoField = value;
			}
		}

		/// <summary>
		/// XmlElement on an array drops the wrapper: each entry becomes its own respostaA1100
		/// element directly under the root, repeated once per item. A null or empty array writes
		/// none, and reading collects all of them into a new array.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("respostaA1100")]
		public ct_respostaA1101[] respostaA1100
		{
			get
			{
				return this.respostaA1100Field;
			}
			// Stores the caller's array reference, so changes made to that array afterwards still
			// show when the envelope is serialized.
			set
			{
				this.respostaA1100Field = value;
			}
		}

		public string hash
		{
			get
			{
				return this.hashField;
			}
			set
			{
				this.hashField = value;
			}
		}
	}

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00", IsNullable = false)]
	public partial class FaultWS
	{

		/// <summary>
		/// Only body element of this envelope; there is no transaction header, so nothing in this
		/// class identifies the transaction the fault belongs to.
		/// </summary>
		private st_FaultMessage faultField;

		/// <summary>
		/// The hash still travels with the fault, after it in element order.
		/// </summary>
		private string hashField;

		public st_FaultMessage fault
		{
			get
			{
				return this.faultField;
			}
			set
			{
				this.faultField = value;
			}
		}

		public string hash
		{
			get
			{
				return this.hashField;
			}
			set
			{
				this.hashField = value;
			}
		}
	}
}
