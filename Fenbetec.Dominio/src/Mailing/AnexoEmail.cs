/*
 * An e-mail attachment: the file's bytes and the name it goes under.
 */
namespace Fenbetec.Dominio.Mailing
{
    public class AnexoEmail
    {
        public byte[] File { get; set; }
        public string FileName { get; set; }
    }
}
