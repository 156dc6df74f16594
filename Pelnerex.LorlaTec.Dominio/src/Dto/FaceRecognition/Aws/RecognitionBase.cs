/*
 * Auth fields the recognition requests inherit on top of EntityBase; AppAuthId is the only
 * non-nullable id, and the others may be null.
 */
namespace Pelnerex.LorlaTec.Dominio.Dto.FaceRecognition.Aws
{
    public class RecognitionBase : EntityBase
    {
        public long AppAuthId { get; set; }
        public string AppAuthNome { get; set; }
        public long? ClienteAuthId { get; set; }
        public string ClienteAuthNome { get; set; }
        public long? UsuarioAuthId { get; set; }
        public string UsuarioAuthLogin { get; set; }
        public long? UsuarioPerfilAuthId { get; set; }
        public long? ContratoAuthId { get; set; }
    }
}
