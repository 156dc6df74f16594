/*
 * Media-type values whose trailing semicolon lets callers append a charset parameter directly, as
 * ServiceSoap does.
 */
namespace Pelnerex.SharedKernel.WebService.ValueObjects
{
	public class ContentType
	{
		private ContentType(string value)
		{
			Value = value;
		}

		public string Value { get; set; }

		public static ContentType ApplicationSoapXml => new ContentType("application/soap+xml;");
		public static ContentType TextXml => new ContentType("text/xml;");
	}
}
