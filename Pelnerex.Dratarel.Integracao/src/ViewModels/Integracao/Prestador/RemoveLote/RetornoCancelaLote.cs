namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Prestador.RemoveLote
{
    public class RetornoCancelaLote
    {
        public string numeroLote { get; set; }

        /// <summary>
        /// Present only when the batch was not cancelled.
        /// </summary>
        public RetornoCancelaLoteErros erros { get; set; }
    }
}
