using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Interfaces;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using System;
using System.IO;
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceBeneficiarioAnexo : ServiceCrud<BeneficiarioAnexo>
    {
        private readonly IFileStorage _iFileStorage;
        private readonly FileStorageSettings _fileStorageSettings;

        public ServiceBeneficiarioAnexo(IHelperRepository helperRepository, ValidatorBeneficiarioAnexo validator, AppSettings appSettings, ITokenProvider tokenProvider, IFileStorage iFileStorage, FileStorageSettings fileStorageSettings) : base(helperRepository, validator, appSettings, tokenProvider)
        {
            validator.Service = this;
            _iFileStorage = iFileStorage;
            _fileStorageSettings = fileStorageSettings;
        }

        public override async Task Insert(BeneficiarioAnexo entity)
        {
            // The upload body comes from Base64 in entity.File. Input that is not valid Base64
            // throws FormatException before anything is stored.
            var stream = new MemoryStream(Convert.FromBase64String(entity.File.Base64));
            // The stored name is local time to the second plus the original name. Example:
            // 2024_03_05_14_07_09_exame.pdf. Two uploads of the same name in the same second get
            // the same key.
            entity.Arquivo = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss_") + entity.File.Nome;
            // Files are kept under the contract id from the token, so each contract has its own
            // folder. The upload runs before the database insert; if the insert fails, the file
            // stays in storage.
            await _iFileStorage.UploadFile(_fileStorageSettings.Id, _fileStorageSettings.KeyAccess, _fileStorageSettings.Repository, Token.ContratoAuthId.ToString(), null, stream, entity.Arquivo, _fileStorageSettings.MaxLengthFile, _fileStorageSettings.MaxLengthContract);
            await base.Insert(entity);

        }

        public async Task<(string, byte[])> GetAnexo(long id)
        {
            var entity = await Get(id);
            // The download uses the same contract folder and stored name as the upload, so the
            // token must belong to the same contract.
            var contentFile = await _iFileStorage.DownloadFile(_fileStorageSettings.Id, _fileStorageSettings.KeyAccess, _fileStorageSettings.Repository, Token.ContratoAuthId.ToString(), null, entity.Arquivo);

            return (entity.Arquivo, contentFile);
        }

        public override async Task Delete(long id)
        {
            var entity = await Get(id);
            // The row is deleted before the storage file. If the row delete fails, the record
            // still points to its file.
            await base.Delete(entity.Id);
            await _iFileStorage.DeleteFile(_fileStorageSettings.Id, _fileStorageSettings.KeyAccess, _fileStorageSettings.Repository, Token.ContratoAuthId.ToString(), null, entity.Arquivo);
        }

    }
}
