using Pelnerex.ExternalTools.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Pelnerex.ExternalTools.Domain.Model.Interfaces
{
    /// <summary>
    /// Interface de Reconhecimento facial
    /// </summary>
    public interface IFaceRecognition
    {
        /// <summary>
        /// Pega informações do grupo por id
        /// </summary>
        /// <param name="cognitiveSettings">Configurações do serviço cognitivo</param>
        /// <param name="largePersonGroupId">Id do large person group</param>
        /// <returns>Informações do grupo</returns>
        Task<CognitiveGroup> GroupGet(CognitiveSettings cognitiveSettings, string largePersonGroupId);

        /// <summary>
        /// Pega informações dos grupos
        /// </summary>
        /// <param name="cognitiveSettings">Configurações do serviço cognitivo</param>
        /// <returns>Lista de informações do grupo</returns>
        Task<List<CognitiveGroup>> GroupGetAll(CognitiveSettings cognitiveSettings);

        /// <summary>
        /// Insere um grupo
        /// </summary>
        /// <param name="cognitiveSettings">Configurações do serviço cognitivo</param>
        /// <param name="cognitiveGroup">Informações do grupo inserido</param>
        /// <returns></returns>
        Task GroupInsert(CognitiveSettings cognitiveSettings, CognitiveGroup cognitiveGroup);

        /// <summary>
        /// Deleta um grupo
        /// </summary>
        /// <param name="cognitiveSettings">Configurações do serviço cognitivo</param>
        /// <param name="cognitiveGroup">Informações do grupo</param>
        /// <returns></returns>
        Task GroupDelete(CognitiveSettings cognitiveSettings, CognitiveGroup cognitiveGroup);

        /// <summary>
        /// Pega informações das pessoas de um grupo
        /// </summary>
        /// <param name="cognitiveSettings">Configurações do serviço cognitivo</param>
        /// <param name="group">Informações do grupo</param>
        /// <param name="start">ID da pessoa inicial para retornar os próximos 1000 itens</param>
        /// <returns>Lista de informações das pessoas</returns>
        Task<List<CognitivePerson>> PersonGet(CognitiveSettings cognitiveSettings, CognitiveGroup group, string start = null);

        /// <summary>
        /// Pega informações de todas pessoas de um grupo
        /// </summary>
        /// <param name="cognitiveSettings">Configurações do serviço cognitivo</param>
        /// <param name="group">Informações do grupo</param>
        /// <returns>Lista de informações das pessoas</returns>
        Task<List<CognitivePerson>> PersonGetAll(CognitiveSettings cognitiveSettings, CognitiveGroup group);

        /// <summary>
        /// Insere uma pessoa
        /// </summary>
        /// <param name="cognitiveSettings">Configurações do serviço cognitivo</param>
        /// <param name="cognitivePerson">Informaçõe da pessoa</param>
        /// <returns></returns>
        Task PersonInsert(CognitiveSettings cognitiveSettings, CognitivePerson cognitivePerson);

        /// <summary>
        /// Deleta uma pessoa
        /// </summary>
        /// <param name="cognitiveSettings">Configurações do serviço cognitivo</param>
        /// <param name="cognitivePerson">Informações da pessoa</param>
        /// <returns></returns>
        Task PersonDelete(CognitiveSettings cognitiveSettings, CognitivePerson cognitivePerson);

        /// <summary>
        /// Detecta de uma face
        /// </summary>
        /// <param name="cognitiveSettings">Configurações do serviço cognitivo</param>
        /// <param name="cognitiveGroup">Informações do grupo</param>
        /// <param name="faceDetect">Informações da face</param>
        /// <returns></returns>
        Task FaceDetect(CognitiveSettings cognitiveSettings, CognitiveGroup cognitiveGroup, CognitiveFaceDetect faceDetect);

        /// <summary>
        /// Verifica uma face se corresponde a uma pessoa em um grupo
        /// </summary>
        /// <param name="cognitiveSettings">Configurações do serviço cognitivo</param>
        /// <param name="cognitiveGroup">Informações do grupo</param>
        /// <param name="cognitiveFaceVerify">Informações da face a ser verificada</param>
        /// <returns></returns>
        Task FaceVerify(CognitiveSettings cognitiveSettings, CognitiveGroup cognitiveGroup, CognitiveFaceVerify cognitiveFaceVerify);

        /// <summary>
        /// Insere uma face
        /// </summary>
        /// <param name="cognitiveSettings">Configurações do serviço cognitivo</param>
        /// <param name="cognitiveFace">Informações da face</param>
        /// <returns></returns>
        Task FaceInsert(CognitiveSettings cognitiveSettings, CognitiveFace cognitiveFace);

        /// <summary>
        /// Deleta uma face
        /// </summary>
        /// <param name="cognitiveSettings">Configurações do serviço cognitivo</param>
        /// <param name="cognitiveFace">Informações da face</param>
        /// <returns></returns>
        Task FaceDelete(CognitiveSettings cognitiveSettings, CognitiveFace cognitiveFace);
    }
}
