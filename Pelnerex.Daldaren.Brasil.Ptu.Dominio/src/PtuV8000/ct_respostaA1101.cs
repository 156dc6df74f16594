namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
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
