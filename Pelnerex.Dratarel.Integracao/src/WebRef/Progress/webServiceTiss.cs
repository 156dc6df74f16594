using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;


namespace Pelnerex.Dratarel.Integracao.WebRef.Progress
{

    [GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [WebServiceBindingAttribute(Name = "webServiceTissObj", Namespace = "urn:webServiceTiss")]
    public partial class webServiceTissService : SoapHttpClientProtocol
    {

        [SoapDocumentMethodAttribute("urn:webServiceTiss/webServiceTissObj/webServiceTissRequest", RequestElementName = "webServiceTiss", RequestNamespace = "urn:webServiceTiss:webServiceTiss", ResponseElementName = "webServiceTissResponse", ResponseNamespace = "urn:webServiceTiss:webServiceTiss", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElementAttribute("result", IsNullable = true)]
        public string webServiceTiss([XmlElementAttribute(IsNullable = true)] string pXmlEntrada, [XmlElementAttribute(IsNullable = true)] string pTipoXmlEntrada, [XmlElementAttribute(IsNullable = true)] out string pXmlSaida)
        {
            object[] results = this.Invoke("webServiceTiss", new object[] {
                        pXmlEntrada,
                        pTipoXmlEntrada});
            pXmlSaida = ((string)(results[1]));
            return ((string)(results[0]));
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
    public delegate void webServiceTissCompletedEventHandler(object sender, webServiceTissCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public partial class webServiceTissCompletedEventArgs : AsyncCompletedEventArgs
    {

        private object[] results;

        internal webServiceTissCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }

        public string pXmlSaida
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
    }
}
