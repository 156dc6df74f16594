namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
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
}
