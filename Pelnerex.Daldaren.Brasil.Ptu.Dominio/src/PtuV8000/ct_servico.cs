namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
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
}
