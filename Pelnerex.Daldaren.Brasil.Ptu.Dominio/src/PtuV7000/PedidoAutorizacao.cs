namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV7000
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V70_00")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V70_00", IsNullable = false)]
	public partial class pedidoAutorizacaoWS
	{

		private ct_cabecalhoTransacao cabecalhoTransacaoField;

		private ct_pedidoAutorizacao pedidoAutorizacaoField;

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

		public ct_pedidoAutorizacao pedidoAutorizacao
		{
			get
			{
				return this.pedidoAutorizacaoField;
			}
			set
			{
				this.pedidoAutorizacaoField = value;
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

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V70_00")]
	public partial class ct_cabecalhoTransacao
	{

		private st_cdTrans codigoTransacaoField;

		private st_tpCliente tipoClienteField;

		private string codigoDaldarenPrestadoraField;

		private string codigoDaldarenOrigemBeneficiarioField;

		public st_cdTrans codigoTransacao
		{
			get
			{
				return this.codigoTransacaoField;
			}
			set
			{
				this.codigoTransacaoField = value;
			}
		}

		public st_tpCliente tipoCliente
		{
			get
			{
				return this.tipoClienteField;
			}
			set
			{
				this.tipoClienteField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
		public string codigoDaldarenPrestadora
		{
			get
			{
				return this.codigoDaldarenPrestadoraField;
			}
			set
			{
				this.codigoDaldarenPrestadoraField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
		public string codigoDaldarenOrigemBeneficiario
		{
			get
			{
				return this.codigoDaldarenOrigemBeneficiarioField;
			}
			set
			{
				this.codigoDaldarenOrigemBeneficiarioField = value;
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V70_00")]
	public partial class ct_blocoServicosA1100
	{

		private ct_servico servicoField;

		private decimal quantidadeServicoField;

		private string descricaoServicoField;

		private st_IdRespWsd idRespostaWsdField;

		private st_cdMensEspec codigoMensagemEspecificaField;

		private bool codigoMensagemEspecificaFieldSpecified;

		public ct_servico servico
		{
			get
			{
				return this.servicoField;
			}
			set
			{
				this.servicoField = value;
			}
		}

		public decimal quantidadeServico
		{
			get
			{
				return this.quantidadeServicoField;
			}
			set
			{
				this.quantidadeServicoField = value;
			}
		}

		public string descricaoServico
		{
			get
			{
				return this.descricaoServicoField;
			}
			set
			{
				this.descricaoServicoField = value;
			}
		}

		public st_IdRespWsd idRespostaWsd
		{
			get
			{
				return this.idRespostaWsdField;
			}
			set
			{
				this.idRespostaWsdField = value;
			}
		}

		public st_cdMensEspec codigoMensagemEspecifica
		{
			get
			{
				return this.codigoMensagemEspecificaField;
			}
			set
			{
				this.codigoMensagemEspecificaField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool codigoMensagemEspecificaSpecified
		{
			get
			{
				return this.codigoMensagemEspecificaFieldSpecified;
			}
			set
			{
				this.codigoMensagemEspecificaFieldSpecified = value;
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V70_00")]
	public partial class ct_servico
	{

		private string sqitemField;

		private st_tpTabela tipoTabelaField;

		private string codigoServicoField;

		[System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
		public string sqitem
		{
			get
			{
				return this.sqitemField;
			}
			set
			{
				this.sqitemField = value;
			}
		}

		public st_tpTabela tipoTabela
		{
			get
			{
				return this.tipoTabelaField;
			}
			set
			{
				this.tipoTabelaField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
		public string codigoServico
		{
			get
			{
				return this.codigoServicoField;
			}
			set
			{
				this.codigoServicoField = value;
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V70_00")]
	public partial class ct_respostaA1101
	{

		private string codigoDaldarenExecutoraField;

		private string codigoDaldarenOrigemField;

		private string numeroTransacaoPrestadoraField;

		private string numeroTransacaoOrigemBeneficiarioField;

		private string numeroTransacaoReferenciaField;

		private ct_identificacaoBeneficiario identificacaoBeneficiarioField;

		private System.DateTime dataSolicitacaoField;

		private System.DateTime dataRespWSDField;

		private st_IdStBenef idStBenefField;

		private string numeroVersaoPTUField;

		private ct_blocoServicosA1100[] blocoServicosField;

		[System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
		public string codigoDaldarenExecutora
		{
			get
			{
				return this.codigoDaldarenExecutoraField;
			}
			set
			{
				this.codigoDaldarenExecutoraField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
		public string codigoDaldarenOrigem
		{
			get
			{
				return this.codigoDaldarenOrigemField;
			}
			set
			{
				this.codigoDaldarenOrigemField = value;
			}
		}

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

		[System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
		public string numeroTransacaoOrigemBeneficiario
		{
			get
			{
				return this.numeroTransacaoOrigemBeneficiarioField;
			}
			set
			{
				this.numeroTransacaoOrigemBeneficiarioField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
		public string numeroTransacaoReferencia
		{
			get
			{
				return this.numeroTransacaoReferenciaField;
			}
			set
			{
				this.numeroTransacaoReferenciaField = value;
			}
		}

		public ct_identificacaoBeneficiario identificacaoBeneficiario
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

		[System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
		public System.DateTime dataSolicitacao
		{
			get
			{
				return this.dataSolicitacaoField;
			}
			set
			{
				this.dataSolicitacaoField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
		public System.DateTime dataRespWSD
		{
			get
			{
				return this.dataRespWSDField;
			}
			set
			{
				this.dataRespWSDField = value;
			}
		}

		public st_IdStBenef IdStBenef
		{
			get
			{
				return this.idStBenefField;
			}
			set
			{
				this.idStBenefField = value;
			}
		}

		public string numeroVersaoPTU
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

		[System.Xml.Serialization.XmlElementAttribute("blocoServicos")]
		public ct_blocoServicosA1100[] blocoServicos
		{
			get
			{
				return this.blocoServicosField;
			}
			set
			{
				this.blocoServicosField = value;
			}
		}
	}
}
