/*
 * Holds an authorization request in the V60_00 schema as an object graph that XmlSerializer writes
 * to XML and reads back. ct_pedidoAutorizacao carries the request data and nests the two anonymous
 * subclasses defined below, one for the beneficiary and one for the executing provider. It also
 * holds a service list and three optional attachment blocks. Each property only stores and returns
 * its backing field, so no check or conversion happens here. For value-type elements that may be
 * left out, a paired XmlIgnore flag decides whether the element is written.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000
{
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	public partial class ct_pedidoAutorizacao
	{

		/// <summary>
		/// Kept as text although its element is typed xs:integer, so the value is never parsed into
		/// a .NET number in this class; the other integer-typed strings here behave the same.
		/// </summary>
		private string numeroTransacaoPrestadoraField;

		/// <summary>
		/// Uses the request-specific subclass, so the beneficiary element carries the inherited
		/// identification members followed by biometric bytes and the card copy number; a null
		/// reference omits the element.
		/// </summary>
		private ct_pedidoAutorizacaoIdentificacaoBeneficiario identificacaoBeneficiarioField;

		private string codigoCIDField;

		/// <summary>
		/// An enum value type with no Specified partner, so it is always serialized; if never
		/// assigned it holds the enum's zero value, and that is what gets written.
		/// </summary>
		private st_tpRedeMIN tpRedeMINField;

		/// <summary>
		/// Unlike prestadorRequisitante, this uses the subclass that adds nomePrestador, so only
		/// the executing provider's element can carry a name.
		/// </summary>
		private ct_pedidoAutorizacaoPrestador prestadorField;

		private ct_identificacaoPrestador prestadorRequisitanteField;

		private st_cdEspec codigoEspecialidadeMedicaField;

		/// <summary>
		/// Gate for codigoEspecialidadeMedica: XmlSerializer writes that element only while this is
		/// true and sets it to true when the element is read, so assigning the code alone emits
		/// nothing.
		/// </summary>
		private bool codigoEspecialidadeMedicaFieldSpecified;

		/// <summary>
		/// Like idRN, idAnexo and idLiminar, this st_simNao has no Specified flag and is always
		/// emitted, whereas idOrdemServico below can be left out.
		/// </summary>
		private st_simNao idUrgenciaEmergenciaField;

		private System.DateTime dataAtendimentoField;

		/// <summary>
		/// A DateTime can't be null, so this flag is the only way to leave dataAtendimento out;
		/// while it is false the date is skipped even if a value was assigned.
		/// </summary>
		private bool dataAtendimentoFieldSpecified;

		private st_versaoPTU numeroVersaoPTUField;

		private st_simNao idRNField;

		private st_tpInternacao tpInternacaoField;

		private bool tpInternacaoFieldSpecified;

		private st_idAcidente idAcidenteField;

		private string cdDaldarenAtendField;

		private st_simNao idAnexoField;

		private st_tpSexo tpSexoField;

		private bool tpSexoFieldSpecified;

		private string nrIdadeField;

		private System.DateTime dataSugeridaInternacaoField;

		private bool dataSugeridaInternacaoFieldSpecified;

		private st_simNao idOrdemServicoField;

		private bool idOrdemServicoFieldSpecified;

		/// <summary>
		/// A string with no Specified flag: a null value omits the element, and nothing in this
		/// class ties it to idOrdemServico being set.
		/// </summary>
		private string nrIdentOrdemServicoField;

		private string nrVerTissField;

		private string observacaoField;

		private string indicacaoClinicaField;

		private st_simNao idLiminarField;

		private string cdIBGEField;

		/// <summary>
		/// Serialized as a blocoServicoPedido wrapper holding one pedidoServico element per entry;
		/// a null array drops the wrapper, and an empty one writes it with no children.
		/// </summary>
		private ct_pedidoServico[] blocoServicoPedidoField;

		/// <summary>
		/// The three attachment blocks are independent references, each written only when non-null;
		/// nothing here ties them to idAnexo.
		/// </summary>
		private ct_dadosAnexoOPME dadosAnexoOPMEField;

		private ct_dadosAnexoQuimio dadosAnexoQuimioField;

		private ct_dadosAnexoRadio dadosAnexoRadioField;

		[System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
		public string numeroTransacaoPrestadora
		{
			get
			{
				return this.numeroTransacaoPrestadoraField;
			}
			set
			{
				this.numeroTransacaoPrestadoraField = value;
			}
		}

		public ct_pedidoAutorizacaoIdentificacaoBeneficiario identificacaoBeneficiario
		{
			get
			{
				return this.identificacaoBeneficiarioField;
			}
			set
			{
				this.identificacaoBeneficiarioField = value;
			}
		}

		public string codigoCID
		{
			get
			{
				return this.codigoCIDField;
			}
			set
			{
				this.codigoCIDField = value;
			}
		}

		public st_tpRedeMIN tpRedeMIN
		{
			get
			{
				return this.tpRedeMINField;
			}
			set
			{
				this.tpRedeMINField = value;
			}
		}

		public ct_pedidoAutorizacaoPrestador prestador
		{
			get
			{
				return this.prestadorField;
			}
			set
			{
				this.prestadorField = value;
			}
		}

		public ct_identificacaoPrestador prestadorRequisitante
		{
			get
			{
				return this.prestadorRequisitanteField;
			}
			set
			{
				this.prestadorRequisitanteField = value;
			}
		}

		public st_cdEspec codigoEspecialidadeMedica
		{
			get
			{
				return this.codigoEspecialidadeMedicaField;
			}
			set
			{
				this.codigoEspecialidadeMedicaField = value;
			}
		}

		/// <summary>
		/// XmlIgnore keeps this flag from becoming an element of its own, while XmlSerializer still
		/// pairs it with codigoEspecialidadeMedica through the member-name-plus-Specified naming
		/// rule.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool codigoEspecialidadeMedicaSpecified
		{
			get
			{
				return this.codigoEspecialidadeMedicaFieldSpecified;
			}
			set
			{
				this.codigoEspecialidadeMedicaFieldSpecified = value;
			}
		}

		public st_simNao idUrgenciaEmergencia
		{
			get
			{
				return this.idUrgenciaEmergenciaField;
			}
			set
			{
				this.idUrgenciaEmergenciaField = value;
			}
		}

		/// <summary>
		/// Written as xs:date, so only the calendar date leaves the object; any time of day in the
		/// DateTime is dropped on serialization and comes back as midnight.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
		public System.DateTime dataAtendimento
		{
			get
			{
				return this.dataAtendimentoField;
			}
			set
			{
				this.dataAtendimentoField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool dataAtendimentoSpecified
		{
			get
			{
				return this.dataAtendimentoFieldSpecified;
			}
			set
			{
				this.dataAtendimentoFieldSpecified = value;
			}
		}

		public st_versaoPTU numeroVersaoPTU
		{
			get
			{
				return this.numeroVersaoPTUField;
			}
			set
			{
				this.numeroVersaoPTUField = value;
			}
		}

		public st_simNao idRN
		{
			get
			{
				return this.idRNField;
			}
			set
			{
				this.idRNField = value;
			}
		}

		public st_tpInternacao tpInternacao
		{
			get
			{
				return this.tpInternacaoField;
			}
			set
			{
				this.tpInternacaoField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool tpInternacaoSpecified
		{
			get
			{
				return this.tpInternacaoFieldSpecified;
			}
			set
			{
				this.tpInternacaoFieldSpecified = value;
			}
		}

		public st_idAcidente idAcidente
		{
			get
			{
				return this.idAcidenteField;
			}
			set
			{
				this.idAcidenteField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
		public string cdDaldarenAtend
		{
			get
			{
				return this.cdDaldarenAtendField;
			}
			set
			{
				this.cdDaldarenAtendField = value;
			}
		}

		public st_simNao idAnexo
		{
			get
			{
				return this.idAnexoField;
			}
			set
			{
				this.idAnexoField = value;
			}
		}

		public st_tpSexo tpSexo
		{
			get
			{
				return this.tpSexoField;
			}
			set
			{
				this.tpSexoField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool tpSexoSpecified
		{
			get
			{
				return this.tpSexoFieldSpecified;
			}
			set
			{
				this.tpSexoFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
		public string nrIdade
		{
			get
			{
				return this.nrIdadeField;
			}
			set
			{
				this.nrIdadeField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
		public System.DateTime dataSugeridaInternacao
		{
			get
			{
				return this.dataSugeridaInternacaoField;
			}
			set
			{
				this.dataSugeridaInternacaoField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool dataSugeridaInternacaoSpecified
		{
			get
			{
				return this.dataSugeridaInternacaoFieldSpecified;
			}
			set
			{
				this.dataSugeridaInternacaoFieldSpecified = value;
			}
		}

		public st_simNao idOrdemServico
		{
			get
			{
				return this.idOrdemServicoField;
			}
			set
			{
				this.idOrdemServicoField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool idOrdemServicoSpecified
		{
			get
			{
				return this.idOrdemServicoFieldSpecified;
			}
			set
			{
				this.idOrdemServicoFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
		public string nrIdentOrdemServico
		{
			get
			{
				return this.nrIdentOrdemServicoField;
			}
			set
			{
				this.nrIdentOrdemServicoField = value;
			}
		}

		public string nrVerTiss
		{
			get
			{
				return this.nrVerTissField;
			}
			set
			{
				this.nrVerTissField = value;
			}
		}

		public string observacao
		{
			get
			{
				return this.observacaoField;
			}
			set
			{
				this.observacaoField = value;
			}
		}

		public string indicacaoClinica
		{
			get
			{
				return this.indicacaoClinicaField;
			}
			set
			{
				this.indicacaoClinicaField = value;
			}
		}

		public st_simNao idLiminar
		{
			get
			{
				return this.idLiminarField;
			}
			set
			{
				this.idLiminarField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
		public string cdIBGE
		{
			get
			{
				return this.cdIBGEField;
			}
			set
			{
				this.cdIBGEField = value;
			}
		}

		/// <summary>
		/// IsNullable = false means entries are never written as xsi:nil elements inside the
		/// wrapper.
		/// </summary>
		[System.Xml.Serialization.XmlArrayItemAttribute("pedidoServico", IsNullable = false)]
		public ct_pedidoServico[] blocoServicoPedido
		{
			get
			{
				return this.blocoServicoPedidoField;
			}
			set
			{
				this.blocoServicoPedidoField = value;
			}
		}

		public ct_dadosAnexoOPME dadosAnexoOPME
		{
			get
			{
				return this.dadosAnexoOPMEField;
			}
			set
			{
				this.dadosAnexoOPMEField = value;
			}
		}

		public ct_dadosAnexoQuimio dadosAnexoQuimio
		{
			get
			{
				return this.dadosAnexoQuimioField;
			}
			set
			{
				this.dadosAnexoQuimioField = value;
			}
		}

		public ct_dadosAnexoRadio dadosAnexoRadio
		{
			get
			{
				return this.dadosAnexoRadioField;
			}
			set
			{
				this.dadosAnexoRadioField = value;
			}
		}
	}


	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	public partial class ct_pedidoAutorizacaoIdentificacaoBeneficiario : ct_identificacaoBeneficiario
	{

		/// <summary>
		/// Raw bytes, turned into base64 text by the base64Binary DataType on its property; a null
		/// array omits the element.
		/// </summary>
		private byte[] identificacaoBiometricaField;

		private string numeroViaCartaoField;

		[System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
		public byte[] identificacaoBiometrica
		{
			get
			{
				return this.identificacaoBiometricaField;
			}
			set
			{
				this.identificacaoBiometricaField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
		public string numeroViaCartao
		{
			get
			{
				return this.numeroViaCartaoField;
			}
			set
			{
				this.numeroViaCartaoField = value;
			}
		}
	}

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	public partial class ct_pedidoAutorizacaoPrestador : ct_identificacaoPrestador
	{
		/// <summary>
		/// Written after the inherited ct_identificacaoPrestador members, because XmlSerializer
		/// emits base-class members before those of a derived class.
		/// </summary>
		private string nomePrestadorField;

		public string nomePrestador
		{
			get
			{
				return this.nomePrestadorField;
			}
			set
			{
				this.nomePrestadorField = value;
			}
		}
	}

}
