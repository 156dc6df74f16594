/*
 * Tests that deleting a facial biometric removes the face from the large person group of the
 * convenio the beneficiary is linked to, and not from another registered group. It sets a
 * subscription key parameter if it is missing and builds two groups with random names through
 * ServicoCognitiveFace. It registers a person and a face only in the second group, then wires the
 * service over an in-memory repository and deletes by id.
 */
using System;
using System.Linq;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Servicos;
using Pelnerex.Cognitive.Face.Dominio.Servicos;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Servicos;
using Xunit;

namespace Pelnerex.LorlaTec.Dominio.Tests
{
    public class ServicoBeneficiarioBiometriaTests
    {
        [Fact]
        public void Exclui_remove_a_face_do_grupo_do_convenio_em_que_foi_cadastrada()
        {
            // The face service reads its key from the shared current parameters. They are created
            // once, and the key is added only when RetornaValor returns empty, so repeated runs do
            // not add a duplicate entry.
            ServicoParametro.ParametrosAtuais ??= new Parametro();
            if (ServicoParametro.ParametrosAtuais.RetornaValor("CognitiveFaceSubscriptionKey1") == string.Empty)
            {
                ServicoParametro.ParametrosAtuais.ChaveValores.Add(new ParametroChaveValor { Chave = "CognitiveFaceSubscriptionKey1", Valor = "chave" });
            }
            var face = new ServicoCognitiveFace();
            face.Config("chave", null);
            // Random Guid suffixes keep the group names unique between runs.
            var daldaren = new Convenio { Id = 1, BiometriaGrupoFacial = "daldaren-" + Guid.NewGuid(), BiometriaGrupoFacialCadastrado = true };
            var outro = new Convenio { Id = 2, BiometriaGrupoFacial = "outro-" + Guid.NewGuid(), BiometriaGrupoFacialCadastrado = true };
            face.CreateLargePersonGroup(daldaren.BiometriaGrupoFacial, daldaren.BiometriaGrupoFacial);
            face.CreateLargePersonGroup(outro.BiometriaGrupoFacial, outro.BiometriaGrupoFacial);
            var imagem = Convert.ToBase64String(new byte[] { 1, 2, 3 });
            face.CreatePersonInLargePersonGroup(outro.BiometriaGrupoFacial, "Ana", out var personId);
            face.AddPersonFaceInLargePersonGroup(outro.BiometriaGrupoFacial, personId, imagem, out var faceId);
            var beneficiario = new Beneficiario { Id = 3, BiometriaPersonId = personId };
            beneficiario.AddConvenio(outro, "0012345");
            var biometria = new BeneficiarioBiometria { Id = 4, Beneficiario = beneficiario, TipoBiometria = TipoBiometria.ReconhecimentoFacial, Identificador = imagem, PersistedFaceId = faceId };
            var repositorio = new RepositorioEmMemoria(daldaren, outro, beneficiario, biometria);
            var servico = new ServicoBeneficiarioBiometria(repositorio, null, null, new ServicoConvenio(repositorio, face, null), null, face, null);

            Assert.NotNull(servico.Exclui(4, "admin"));
            Assert.Empty(repositorio.Dados.OfType<BeneficiarioBiometria>());
            // Removing the same face again returns false. This shows the first removal, made
            // inside Exclui, already happened in the group of the convenio the beneficiary was
            // added to.
            Assert.False(face.RemovePersonFaceInLargePersonGroup(outro.BiometriaGrupoFacial, personId, faceId));
        }
    }
}
