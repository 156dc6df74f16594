/*
 * Contract for a face recognition service over the cloud Face API, whose default endpoint root is
 * the Brazil South region. A caller supplies two subscription keys through Config. The caller can
 * then build large person groups, add persons to them, attach or remove face images given as
 * base64 text, detect a face to get its id, and verify that face id against a person for a
 * confidence value. Each current method returns a success flag and passes its result through an
 * out parameter. The obsolete async variants return the id or value directly instead.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fenbetec.Dominio.ViewModels;

namespace Fenbetec.Dominio.Cognitive
{
    public interface IServicoCognitiveFace
    {
        List<Retorno> Mensagens { get; set; }

        void Config(string subscriptionKey1, string subscriptionKey2,
            string apiRoot = "https://brazilsouth.api.cognitive.microsoft.com/face/v1.0");

        [Obsolete]
        Task<bool> CreateLargePersonGroupAsync(string largePersonGroupId, string name, string userData = null);

        bool CreateLargePersonGroup(string largePersonGroupId, string name, string userData = null);

        [Obsolete]
        Task<string> CreatePersonInLargePersonGroupAsync(string largePersonGroupId, string name, string userData = null);

        /// <summary>
        /// On success personId holds the id of the new person, which
        /// AddPersonFaceInLargePersonGroup and Verify take back as input.
        /// </summary>
        bool CreatePersonInLargePersonGroup(string largePersonGroupId, string name, out string personId, string userData = null);

        [Obsolete]
        Task<string> AddPersonFaceInLargePersonGroupAsync(string largePersonGroupId, string personId,
            string imageBase64String, string userData = null);

        bool AddPersonFaceInLargePersonGroup(string largePersonGroupId, string personId,
            string imageBase64String, out string persistedFaceId);

        bool RemovePersonFaceInLargePersonGroup(string largePersonGroupId, string personId,
            string persistedFaceId);

        [Obsolete]
        Task<string> DetectAsync(string imageBase64String, int qtdeMaxFaces = 1);

        /// <summary>
        /// qtdeMaxFaces caps how many faces are considered, and only one faceId comes back through
        /// the out parameter.
        /// </summary>
        bool Detect(string imageBase64String, out string faceId, int qtdeMaxFaces = 1);

        [Obsolete]
        Task<decimal?> Verify(string faceId, string personId, string largePersonGroupId);

        /// <summary>
        /// confianca is nullable, so a success flag can come with no confidence value.
        /// </summary>
        bool Verify(string faceId, string personId, string largePersonGroupId, out decimal? confianca);
    }
}
