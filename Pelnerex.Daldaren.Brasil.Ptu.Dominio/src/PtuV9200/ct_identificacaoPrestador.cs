namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9200;
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace= "http://ptu.daldaren.coop.br/schemas/V92_00")]
public class ct_identificacaoPrestador {
    
    private string codigoDaldarenField;
    
    private string codigoPrestadorField;

    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string codigoDaldaren {
        get {
            return this.codigoDaldarenField;
        }
        set {
            this.codigoDaldarenField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string codigoPrestador {
        get {
            return this.codigoPrestadorField;
        }
        set {
            this.codigoPrestadorField = value;
        }
    }
}
