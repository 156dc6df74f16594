namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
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
}
