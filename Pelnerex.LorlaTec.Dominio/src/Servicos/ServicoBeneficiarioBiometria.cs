/*
 * Manages beneficiaries' biometric records and keeps them in step with a face recognition service
 * reached through IServicoCognitiveFace. Enrolment in CreateCognitiveFace makes sure the
 * beneficiary has a person in the plan's large person group, adds the face there, and then saves
 * the record through Inclui, which also writes a BiometriaLog for face records. Verification in
 * VerifyCognitiveFace loads the beneficiary, plan and provider, may first enrol a newer face, then
 * detects and verifies the sent image and logs the result. Before each call into the face service,
 * Config is called with keys and an endpoint read from the current parameters. Errors from
 * collaborating services are copied into Mensagens.
 */
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.ViewModels;
using Fenbetec.Dominio.Cognitive;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoBeneficiarioBiometria : ServicoCrud<BeneficiarioBiometria>
    {
        private readonly ServicoUsuarioMed _servicoUsuarioMed;
        private readonly ServicoBeneficiarioConvenio _servicoBeneficiarioConvenio;
        private readonly ServicoConvenio _servicoConvenio;
        private readonly ServicoBeneficiario _servicoBeneficiario;
        private readonly IServicoCognitiveFace _servicoCognitiveFace;
        private readonly ServicoBiometriaLog _servicoBiometriaLog;

        public ServicoBeneficiarioBiometria(
            IRepositorioHelper repositorioHelper,
            ServicoUsuarioMed servicoUsuarioMed,
            ServicoBeneficiarioConvenio servicoBeneficiarioConvenio,
            ServicoConvenio servicoConvenio,
            ServicoBeneficiario servicoBeneficiario,
            IServicoCognitiveFace servicoCognitiveFace,
            ServicoBiometriaLog servicoBiometriaLog)
            : base(repositorioHelper)
        {
            _servicoUsuarioMed = servicoUsuarioMed;
            _servicoBeneficiarioConvenio = servicoBeneficiarioConvenio;
            _servicoConvenio = servicoConvenio;
            _servicoBeneficiario = servicoBeneficiario;
            _servicoCognitiveFace = servicoCognitiveFace;
            _servicoBiometriaLog = servicoBiometriaLog;
        }

        /// <summary>
        /// Returns false and adds a message keyed by the camel-case property name when the rule is
        /// broken. Face biometrics and inactive fingerprints are not checked. The x.Id !=
        /// entidade.Id term keeps an existing record from matching itself, so it can be saved
        /// again.
        /// </summary>
        public override bool Valida(BeneficiarioBiometria entidade)
        {
            var valido = true;

            // An active fingerprint fails when another active fingerprint is already stored.
            if (entidade.TipoBiometria == TipoBiometria.ImpressaoDigital && entidade.Ativa && Consulta(x => x.Beneficiario.Id == entidade.Beneficiario.Id && x.TipoBiometria == TipoBiometria.ImpressaoDigital && x.Ativa && x.Id != entidade.Id).Count > 0)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.TipoBiometria).FromPascalToCamelCase(), "Não podem haver mais de uma impressão digital para um Beneficiário!");

                valido = false;
            }

            return valido;
        }

        /// <summary>
        /// The base save runs before the log is built, and the log copies entidade.Id as
        /// BeneficiarioBiometriaId. For face records the log leaves Compativel and Confianca null,
        /// because enrolment involves no comparison. The method returns only the base result.
        /// </summary>
        public override bool Inclui(BeneficiarioBiometria entidade, string loginUsuario)
        {
            var retorno = base.Inclui(entidade, loginUsuario);

            if (entidade.TipoBiometria == TipoBiometria.ReconhecimentoFacial)
            {
                BiometriaLog biometriaLog = new BiometriaLog();
                biometriaLog.TipoBiometria = entidade.TipoBiometria;

                //Dados do Beneficiário
                biometriaLog.Beneficiario = entidade.Beneficiario;

                //Dados do Contratado
                biometriaLog.Contratado = entidade.Contratado;

                //Dados da verificação de biometria
                biometriaLog.Compativel = null;
                biometriaLog.Confianca = null;
                biometriaLog.FaceDetectadaId = entidade.PersistedFaceId;
                biometriaLog.FaceDetectadaImagem = entidade.Identificador;
                // The acting user is looked up by login, while the provider in the log is taken
                // from the record's Contratado.
                biometriaLog.Usuario = _servicoUsuarioMed.RetornaPorLogin(loginUsuario);
                biometriaLog.BeneficiarioBiometriaId = entidade.Id;

                _servicoBiometriaLog.Inclui(biometriaLog, loginUsuario);
            }

            return retorno;
        }

        /// <summary>
        /// A face biometric is first removed from its plan's large person group; if the service
        /// refuses, the local record is kept and null is returned with the service messages.
        /// </summary>
        public override BeneficiarioBiometria Exclui(long id, string loginUsuario)
        {
            var biometria = Retorna(id);

            //Se for reconhecimento facial excluir do web demo
            if (biometria.TipoBiometria == TipoBiometria.ReconhecimentoFacial)
            {
                // The group is taken from the beneficiary's plan whose face group is registered,
                // the group the face was enrolled in.
                var convenio = biometria.Beneficiario.Convenios.Select(x => x.Convenio).FirstOrDefault(x => x.BiometriaGrupoFacialCadastrado) ?? _servicoConvenio.RetornaConvenioDaldaren();

                // The same three parameter keys are read before every use of the face service in
                // this class.
                var cognitiveKey1 = ServicoParametro.ParametrosAtuais.RetornaValor<string>("CognitiveFaceSubscriptionKey1");
                var cognitiveKey2 = ServicoParametro.ParametrosAtuais.RetornaValor<string>("CognitiveFaceSubscriptionKey2");
                var cognitiveEndpoint = ServicoParametro.ParametrosAtuais.RetornaValor<string>("CognitiveFaceApiRoot");

                _servicoCognitiveFace.Config(cognitiveKey1, cognitiveKey2, cognitiveEndpoint);

                // The face is addressed by the group, the person id stored on the beneficiary, and
                // the PersistedFaceId that CreateCognitiveFace stored on this record.
                if (!_servicoCognitiveFace.RemovePersonFaceInLargePersonGroup(convenio.BiometriaGrupoFacial, biometria.Beneficiario.BiometriaPersonId, biometria.PersistedFaceId))
                {
                    Mensagens.AddRange(_servicoCognitiveFace.Mensagens);
                    return null;
                }
            }

            // Non-face biometrics skip the service and are only deleted locally.
            return base.Exclui(id, loginUsuario);
        }

        /// <summary>
        /// Valida se o Profissional pode solicitar a biometria, retornando o Status de sucesso a ser exibido na mensagem
        /// </summary>
        public object ValidaSolicitacaoBiometria(long contratadoId, long beneficiarioConvenioId)
        {
            var beneficiarioConvenio = _servicoBeneficiarioConvenio.Retorna(beneficiarioConvenioId);

            var convenio = beneficiarioConvenio.Convenio;
            var beneficiario = beneficiarioConvenio.Beneficiario;
            var profissional = _servicoUsuarioMed.Retorna(contratadoId);

            //Verificar se o convenio/profissional é configurado para capturar biometria
            var tipoBiometria = profissional.TipoBiometria ?? convenio.TipoBiometria;
            // A type set on the provider overrides the plan's type. For example, a provider type
            // of null with a plan type of ImpressaoDigital gives ImpressaoDigital, while a
            // provider type of Nenhum ends the check even if the plan has a type.
            if (tipoBiometria == TipoBiometria.Nenhum)
            {
                return new { Status = false };
            }

            // Verificar se biometria desabilitada
            if (profissional.BiometriaDesabilitada || beneficiario.BiometriaDesabilitada)
                return new { Status = false };

            //Verificar se a lateralidade de idade do beneficiário está habilitado e se bate com a data cadastrada
            if (convenio.IdadeBiometriaForaLimites(beneficiario.DataNascimento))
            {
                return new { Status = false };
            }

            // The newest active record of the resolved type becomes the evidence. When there is
            // none, an unsaved record is built so the caller still gets the type, beneficiary and
            // provider.
            var beneficiarioBiometria = GetLastBeneficiarioBiometria(beneficiario.Id, tipoBiometria);

            if (beneficiarioBiometria == null)
            {
                beneficiarioBiometria = new BeneficiarioBiometria();

                beneficiarioBiometria.TipoBiometria = tipoBiometria;
                beneficiarioBiometria.Beneficiario = beneficiario;
                beneficiarioBiometria.Contratado = profissional;
            }

            // A stored record with no provider gets the requesting one. This method makes no save
            // call.
            if (beneficiarioBiometria.Contratado == null)
            {
                beneficiarioBiometria.Contratado = profissional;
            }

            // Failure results carry Status alone; only this result adds BiometriaEvidencia.
            return new { Status = true, BiometriaEvidencia = beneficiarioBiometria };
        }

        /// <summary>
        /// Steps run in this order: create the person when BiometriaPersonId is blank, configure
        /// the service, add the record's Identificador image as a face, copy the returned id, then
        /// save. Any failure returns false, with the reason left in Mensagens.
        /// </summary>
        public bool CreateCognitiveFace(BeneficiarioBiometria beneficiarioBiometria, long convenioId, string usuarioLogin)
        {
            var convenio = _servicoConvenio.Retorna(convenioId);
            var beneficiario = beneficiarioBiometria.Beneficiario;

            if (convenio == null)
            {
                Mensagens.Add("Convênio não encontrado!");
                return false;
            }

            // beneficiario.BiometriaPersonId is read again at the add step, from the same object
            // that is passed to CriarPersonCognitiveFace.
            if (string.IsNullOrWhiteSpace(beneficiarioBiometria.Beneficiario.BiometriaPersonId))
            {
                if (!_servicoBeneficiario.CriarPersonCognitiveFace(convenio.BiometriaGrupoFacial, beneficiario, usuarioLogin))
                {
                    Mensagens.AddRange(_servicoBeneficiario.Mensagens);
                    return false;
                }
            }

            //verifica se cadastrou imagem na WebDemo
            var cognitiveKey1 = ServicoParametro.ParametrosAtuais.RetornaValor<string>("CognitiveFaceSubscriptionKey1");
            var cognitiveKey2 = ServicoParametro.ParametrosAtuais.RetornaValor<string>("CognitiveFaceSubscriptionKey2");
            var cognitiveEndpoint = ServicoParametro.ParametrosAtuais.RetornaValor<string>("CognitiveFaceApiRoot");

            _servicoCognitiveFace.Config(cognitiveKey1, cognitiveKey2, cognitiveEndpoint);

            string persistedFaceId;
            if (!_servicoCognitiveFace.AddPersonFaceInLargePersonGroup(convenio.BiometriaGrupoFacial, beneficiario.BiometriaPersonId, beneficiarioBiometria.Identificador, out persistedFaceId))
            { 
                Mensagens.AddRange(_servicoCognitiveFace.Mensagens);
                return false;
            }
             
            // The record is marked active and given its persisted id only after the service
            // accepts the face, so a stored face record carries the id that Exclui later removes.
            beneficiarioBiometria.Ativa = true;
            beneficiarioBiometria.PersistedFaceId = persistedFaceId;

            //salva no banco de dados LorlatecDB
            if (!Inclui(beneficiarioBiometria, usuarioLogin))
            {
                return false;
            }

            MensagemTools.Add(Mensagens, "Imagem cadastrada com sucesso!");

            return true;
        }


        /// <summary>
        /// Beneficiary, plan and provider must all exist; otherwise the method returns false with a
        /// not-found message. The service is configured before VerificarDataUltimaFace, which may
        /// enrol this same image before it is verified.
        /// </summary>
        public bool VerifyCognitiveFace(VerifyCognitiveFaceViewModel vm, string usuarioLogin)
        {
            var beneficiario = _servicoBeneficiario.Retorna(vm.BeneficiarioId);
            if (beneficiario == null)
            {
                Mensagens.Add("Beneficiário não encontrado!");
                return false;
            }

            var convenio = _servicoConvenio.Retorna(vm.ConvenioId);
            if (convenio == null)
            {
                Mensagens.Add("Convênio não encontrado!");
                return false;
            }

            var contratado = _servicoUsuarioMed.Retorna(vm.ContratadoId);
            if (contratado == null)
            {
                Mensagens.Add("Contratado não encontrado!");
                return false;
            }

            var cognitiveKey1 = ServicoParametro.ParametrosAtuais.RetornaValor<string>("CognitiveFaceSubscriptionKey1");
            var cognitiveKey2 = ServicoParametro.ParametrosAtuais.RetornaValor<string>("CognitiveFaceSubscriptionKey2");
            var cognitiveEndpoint = ServicoParametro.ParametrosAtuais.RetornaValor<string>("CognitiveFaceApiRoot");

            _servicoCognitiveFace.Config(cognitiveKey1, cognitiveKey2, cognitiveEndpoint);

            // Returns nothing. Any messages from its enrolment stay in Mensagens, and verification
            // continues either way.
            VerificarDataUltimaFace(beneficiario, contratado, convenio, vm.ImageBase64, usuarioLogin);

            //Detecta em qual face encontrada na imagem será feito o reconhecimento
            string faceId;
            // Verify compares the detected faceId, not the raw image, against the beneficiary's
            // person in the plan's group.
            if (!_servicoCognitiveFace.Detect(vm.ImageBase64, out faceId, 1))
            {
                Mensagens.AddRange(_servicoCognitiveFace.Mensagens);
                 
                return false;
            }
            //compara facialmente o rosto o beneficiário atual com o enviado pelo userweb
            decimal? confidence;

            if (!_servicoCognitiveFace.Verify(faceId, beneficiario.BiometriaPersonId, convenio.BiometriaGrupoFacial, out confidence))
            {
                Mensagens.AddRange(_servicoCognitiveFace.Mensagens);
                return false;
            }

            //Adiciona os dados no banco de dados para teste, e fazer uma análise baseada no resultado da confiança e montar o indicador estatístico.
            var biometriaLog = new BiometriaLog();
            biometriaLog.TipoBiometria = TipoBiometria.ReconhecimentoFacial;

            //Dados do Beneficiário
            biometriaLog.Beneficiario = beneficiario;

            //Dados do Contratado
            biometriaLog.Contratado = contratado;

            //Dados da verificação de biometria
            biometriaLog.Confianca = confidence;
            // The plan's default confidence is stored next to the score from Verify, so each log
            // keeps both values together.
            biometriaLog.ConfiancaConsiderada = convenio.BiometriaConfiancaPadrao;
            biometriaLog.FaceDetectadaId = faceId;
            biometriaLog.FaceDetectadaImagem = vm.ImageBase64;
            biometriaLog.Usuario = _servicoUsuarioMed.RetornaPorLogin(usuarioLogin);
            biometriaLog.BeneficiarioBiometriaId = vm.BeneficiarioBiometriaId;

            _servicoBiometriaLog.Inclui(biometriaLog, usuarioLogin);

            // Verifica e retorna o resultado
            var result = false;
            // The result comes from Compativel as it stands after ServicoBiometriaLog.Inclui. Null
            // and false both count as not recognized, so the confidence value by itself never
            // makes this method return true.
            if (biometriaLog.Compativel != null)
            {
                if (biometriaLog.Compativel == true)
                {
                    MensagemTools.Add(Mensagens, "Beneficiário Compatível!");
                    result = true;
                }
            }

            if (!result)
            {
                MensagemTools.Add(Mensagens, "Beneficiário não Reconhecido!");
            }

            return result;
        }

        /// <summary>
        /// Enrols the image again as a new face when the newest active face record is older than a
        /// limit. The limit is 1 for beneficiaries whose Age() is 18 or less and 5 above that, and
        /// it is compared with CriadoEm.Age(). For example, a beneficiary aged 30 whose last face
        /// has Age() 6 gets a new face; with Age() 5, no new face is enrolled.
        /// </summary>
        private void VerificarDataUltimaFace(Beneficiario beneficiario, UsuarioMed contratado, Convenio convenio, string imageBase64, string usuarioLogin)
        {
            //Até 18 anos, adiciona novamente a foto quando a última biometria tem idade maior que 1
            var idadeIntervaloMesesDaUltimaBiometria = 1;

            //Acima de 18 anos, adiciona novamente a foto quando a última biometria tem idade maior que 5
            if (beneficiario.DataNascimento.Age() > 18)
            {
                idadeIntervaloMesesDaUltimaBiometria = 5;
            }

            var lastBeneficiarioBiometria = GetLastBeneficiarioBiometria(beneficiario.Id, TipoBiometria.ReconhecimentoFacial);


            // A beneficiary with no active face biometric gets no new face here.
            if (lastBeneficiarioBiometria != null && lastBeneficiarioBiometria.CriadoEm.Age() > idadeIntervaloMesesDaUltimaBiometria)
            {
                var beneficiarioBiometria = new BeneficiarioBiometria()
                {
                    Beneficiario = beneficiario,
                    TipoBiometria = TipoBiometria.ReconhecimentoFacial,
                    Contratado = contratado,
                    Identificador = imageBase64
                };

                // The new face goes through the full CreateCognitiveFace path, log included. The
                // older record stays active, and the newer CriadoEm makes the new one the latest.
                CreateCognitiveFace(beneficiarioBiometria, convenio.Id, usuarioLogin);
            }

        }

        /// <summary>
        /// Returns the newest active record of the type, ordered by CriadoEm descending, or null
        /// when the beneficiary has none.
        /// </summary>
        public BeneficiarioBiometria GetLastBeneficiarioBiometria(long beneficiarioId, TipoBiometria tipoBiometria)
        {
            return Consulta(x => x.Beneficiario.Id == beneficiarioId && x.TipoBiometria == tipoBiometria && x.Ativa, x => x.CriadoEm, TipoOrdenacao.Descendente)
                .FirstOrDefault();
        }
    }
}
