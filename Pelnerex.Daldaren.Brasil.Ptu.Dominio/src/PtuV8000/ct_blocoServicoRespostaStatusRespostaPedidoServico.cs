namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V80_00")]
    public partial class ct_blocoServicoRespostaStatusRespostaPedidoServico : ct_respostaPedidoServico {

        /// <remarks/>
        public st_idResposta identificacaoResposta { get; set; }
    }
}
