namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V80_00", IsNullable = false)]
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
}
