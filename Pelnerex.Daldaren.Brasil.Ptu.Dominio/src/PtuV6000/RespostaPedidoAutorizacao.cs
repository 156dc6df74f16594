/*
 * Holds two small V60_00 types for an authorization response. One is a beneficiary identification
 * that adds nome after the inherited members, and the other is a per-service response that adds
 * indicaAutorizacao to ct_respostaPedidoServico.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000
{
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	public partial class ct_respostaPedidoAutorizacaoIdentificacaoBeneficiario : ct_identificacaoBeneficiario
	{

		private string nomeField;

		public string nome
		{
			get
			{
				return this.nomeField;
			}
			set
			{
				this.nomeField = value;
			}
		}
	}


	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V60_00")]
	public partial class ct_blocoServicoRespostaPedidoAutorizacaoRespostaPedidoServico : ct_respostaPedidoServico
	{

		/// <summary>
		/// An enum value without a Specified flag, so every instance writes it.
		/// </summary>
		private st_idAutoriz indicaAutorizacaoField;

		public st_idAutoriz indicaAutorizacao
		{
			get
			{
				return this.indicaAutorizacaoField;
			}
			set
			{
				this.indicaAutorizacaoField = value;
			}
		}
	}
}
