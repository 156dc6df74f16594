using System.CodeDom.Compiler;


namespace Pelnerex.Dratarel.Integracao.WebRef.Progress
{

    [GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
    public delegate void webServiceTissCompletedEventHandler(object sender, webServiceTissCompletedEventArgs e);
}
