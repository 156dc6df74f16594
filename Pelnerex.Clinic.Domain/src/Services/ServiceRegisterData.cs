/*
 * Sets up the starting data for a newly registered clinic account and supplies fixed lookup lists
 * for the registration screens. InitializeApplication first stores an administrator-profile link
 * for the registering user in the auth database. It then gives every injected clinic service a new
 * token and inserts, in this order, a care unit, a private-pay health plan, the user as a
 * professional, two consultation exams, a cost centre, an account, sample patients, a default
 * schedule, sample appointments, a sample kit and two document templates. Later steps reuse
 * entities created by earlier ones, so the insert order matters. GetCbos,
 * GetConselhosProfissionais and GetUfs build their lists in memory on each call and use none of
 * the services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Dto;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Repositories;

namespace Pelnerex.Clinic.Domain.Services
{
	/// <summary>
	/// Keeps no state of its own beyond the injected dependencies, and every field is readonly, so
	/// nothing is reassigned after construction.
	/// </summary>
	public class ServiceRegisterData
	{
		private readonly ServiceProfissional _serviceProfissional;
		private readonly ServiceUnidadeAtendimento _serviceUnidadeAtendimento;
		private readonly ServiceConvenio _serviceConvenio;
		private readonly ServiceBeneficiario _serviceBeneficiario;
		private readonly ServiceUsuarioClinicAgenda _serviceUsuarioClinicAgenda;
		private readonly ServiceProcedimento _serviceProcedimento;
		private readonly ServiceExame _serviceExame;
		private readonly ServiceCentroCusto _serviceCentroCusto;
		private readonly ServiceConta _serviceConta;
		private readonly ServiceAgenda _serviceAgenda;
		private readonly ServiceKit _serviceKit;
		private readonly ServiceTemplateDocumento _serviceTemplateDocumento;
		/// <summary>
		/// These two are used only to open the auth-database session that stores the
		/// administrator-profile link; all clinic data goes through the service fields above.
		/// </summary>
		private readonly IHelperRepository _helperRepository;
		private readonly ITokenProvider _tokenProvider;

		/// <summary>
		/// Only stores the dependencies. The parameter order differs from the field order
		/// (serviceConta comes after serviceTemplateDocumento), so callers that pass arguments by
		/// position must follow this list.
		/// </summary>
		public ServiceRegisterData(ServiceProfissional serviceProfissional, ServiceUnidadeAtendimento serviceUnidadeAtendimento, ServiceConvenio serviceConvenio, ServiceBeneficiario serviceBeneficiario, ServiceUsuarioClinicAgenda serviceUsuarioClinicAgenda, ServiceProcedimento serviceProcedimento, ServiceExame serviceExame, ServiceCentroCusto serviceCentroCusto, ServiceAgenda serviceAgenda, ServiceKit serviceKit, ServiceTemplateDocumento serviceTemplateDocumento, ServiceConta serviceConta, IHelperRepository helperRepository, ITokenProvider tokenProvider)
		{
			_serviceProfissional = serviceProfissional;
			_serviceUnidadeAtendimento = serviceUnidadeAtendimento;
			_serviceConvenio = serviceConvenio;
			_serviceBeneficiario = serviceBeneficiario;
			_serviceUsuarioClinicAgenda = serviceUsuarioClinicAgenda;
			_serviceProcedimento = serviceProcedimento;
			_serviceExame = serviceExame;
			_serviceCentroCusto = serviceCentroCusto;
			_serviceAgenda = serviceAgenda;
			_serviceKit = serviceKit;
			_serviceTemplateDocumento = serviceTemplateDocumento;
			_serviceConta = serviceConta;
			_helperRepository = helperRepository;
			_tokenProvider = tokenProvider;
		}
		/// <summary>
		/// Runs the whole first-time setup for one registration. register supplies the clinic,
		/// contact, council and price data, and usuarioPerfilAuth supplies the user, their contract
		/// and the token source. There is no rollback across steps: each Insert is awaited on its
		/// own, so a failure partway leaves the earlier rows in place.
		/// </summary>
		public async Task InitializeApplication(RegisterData register, UsuarioPerfilAuth usuarioPerfilAuth)
		{
			// Searches the user's contract profiles for the administrator name. FirstOrDefault
			// returns null when no profile matches, and that null is passed straight into the new
			// UsuarioPerfilAuth.
			var perfilAdministrador = usuarioPerfilAuth.PerfilAuth.ContratoAuth.Perfis.FirstOrDefault(x => x.Nome == PerfilAuth.NomePerfilAdminiistrador);
			var usuarioPerfilAuthNew = new UsuarioPerfilAuth(usuarioPerfilAuth.UsuarioAuth, perfilAdministrador);
			// The token comes from the incoming usuarioPerfilAuth, not from usuarioPerfilAuthNew.
			// The numeric argument is passed through unchanged to GetNewToken.
			var token = usuarioPerfilAuth.GetNewToken(43200);

			// Because the session is declared with `using var`, it stays open until
			// InitializeApplication returns and is disposed only after all the clinic inserts
			// below.
			using var session = _helperRepository.OpenSession(_tokenProvider.GetConnectionAuth());
			var repositoryUsuarioAuth = session.GetRepository<UsuarioPerfilAuth>();
			// The transaction covers only this one Insert and is committed before any clinic data
			// is written. A later failure therefore does not undo the administrator-profile link.
			session.StartTransaction();
			await repositoryUsuarioAuth.Insert(usuarioPerfilAuthNew);
			session.CommitTransaction();
			// All twelve clinic services receive the token here, before the first Insert or Get
			// call made through any of them below, including calls made inside the private
			// helpers.
			_serviceUnidadeAtendimento.SetConnection(token);
			_serviceConvenio.SetConnection(token);
			_serviceProfissional.SetConnection(token);
			_serviceBeneficiario.SetConnection(token);
			_serviceUsuarioClinicAgenda.SetConnection(token);
			_serviceProcedimento.SetConnection(token);
			_serviceExame.SetConnection(token);
			_serviceCentroCusto.SetConnection(token);
			_serviceConta.SetConnection(token);
			_serviceAgenda.SetConnection(token);
			_serviceKit.SetConnection(token);
			_serviceTemplateDocumento.SetConnection(token);

			// The care unit reuses registration data: the trade name becomes its name, the mobile
			// number its phone and the login its e-mail.
			var unidadeAtendimento = new UnidadeAtendimento()
			{
				Endereco = register.Endereco,
				Nome = register.NomeFantasia,
				Telefone = register.CelularNumero,
				Email = register.Login
			};
			await _serviceUnidadeAtendimento.Insert(unidadeAtendimento);

			// This private-pay plan must be inserted before CreateBeneficiarioSamples, which looks
			// it up by TipoConvenio. The same object is also linked to both exam prices and to
			// every sample appointment.
			var convenio = new Convenio
			{
				Nome = "PARTICULAR",
				TipoConvenio = TipoConvenio.PARTICULAR,
				DataInclusao = DateTime.Now
			};
			await this._serviceConvenio.Insert(convenio);

			// Links the professional to the registering user through UsuarioId, and copies the
			// council and council-number details from the registration.
			var usuarioProfissional = new Profissional
			{
				Nome = register.Usuario,
				Login = register.Login,
				UsuarioId = usuarioPerfilAuth.UsuarioAuth.Id,
				ConselhoProfissional = register.ConselhoProfissional,
				NumeroConselhoProfissional = register.NumeroRegistro,
				Cpf = register.CnpjCpf.RemoveMask().Length > 11 ? null : register.CnpjCpf,
				UfConselho = register.UfConselho,
				Endereco = $"{register.Endereco?.Logradouro}, {register.Endereco?.Numero} - {register.Endereco?.Bairro} - {register.Endereco?.Municipio}/{register.Endereco?.Uf}"
			};
			// The login doubles as the professional's e-mail contact.
			usuarioProfissional.AddContato(TipoContato.EMAIL, register.Login);
			// The contact type depends on the length after RemoveMask. With 11 remaining
			// characters, for example "(11) 91234-5678", the number is recorded as CELULAR; with
			// 10 or fewer it is recorded as WHATSAPP. The number itself is stored with its mask.
			var tipoContato = register.CelularNumero.RemoveMask().Length > 10 ? TipoContato.CELULAR : TipoContato.WHATSAPP;
			usuarioProfissional.AddContato(tipoContato, register.CelularNumero);
			// The only CBO added is marked as the main one. Its Profissional back-reference is set
			// before it joins the Cbos list.
			var profissionalCbo = new ProfissionalCbo
			{
				Profissional = usuarioProfissional,
				Cbo = register.Cbo,
				Principal = true
			};
			usuarioProfissional.Cbos.Add(profissionalCbo);
			// Contacts and the CBO are attached before this call, so they are part of the entity
			// handed to Insert. The inserted professional is later passed to SetAgendaDefault, the
			// kit and the templates.
			await this._serviceProfissional.Insert(usuarioProfissional);

			// A single procedure is looked up by a fixed code and shared by both exams. Whatever
			// Get returns when nothing matches is assigned unchanged.
			var procedimento = await this._serviceProcedimento.Get(x => x.Codigo == "10101012");
			// The consultation exam is priced at register.ValorConsulta under the private-pay
			// plan. It is the only exam used by the sample appointments.
			var exameConsulta = new Exame
			{
				Codigo = "CONSULTA",
				Consulta = true,
				Procedimentos = new List<ExameProcedimento>
				{
					new ExameProcedimento
					{
						Convenio = convenio,
						Procedimento = procedimento,
						Valor = register.ValorConsulta
					}
				},
				Sinonimo = "CONSULTA"
			};
			await this._serviceExame.Insert(exameConsulta);

			// The follow-up exam uses the same plan and procedure as the consultation, but its
			// price is fixed at 0.
			var exameRetorno = new Exame
			{
				Codigo = "RETORNO",
				Consulta = true,
				Procedimentos = new List<ExameProcedimento>
				{
					new ExameProcedimento
					{
						Convenio = convenio,
						Procedimento = procedimento,
						Valor = 0
					}
				},
				Sinonimo = "RETORNO"
			};
			await this._serviceExame.Insert(exameRetorno);

			// The cost centre is stamped with the local time from DateTime.Now, as are the plan
			// and the account.
			var centroCustoAtendimento = new CentroCusto
			{
				DataInclusao = DateTime.Now,
				Descricao = "Atendimentos"
			};
			await this._serviceCentroCusto.Insert(centroCustoAtendimento);

			// The account is named after the registering user and starts with a balance of 0.
			var contaUsuario = new Conta
			{
				DataInclusao = DateTime.Now,
				Nome = register.Usuario,
				Saldo = 0
			};
			await this._serviceConta.Insert(contaUsuario);

			// This relies on the private-pay plan inserted earlier. The returned patients are the
			// same objects used to fill in the sample appointments.
			var beneficiarios = await this.CreateBeneficiarioSamples();
			// This has to run after the professional is inserted. The schedule it returns supplies
			// the professional reference for every sample appointment.
			var usuarioClinicAgenda = await this._serviceUsuarioClinicAgenda.SetAgendaDefault(usuarioProfissional);

			// The last three steps each depend on entities created above: the schedule, the plan,
			// the patients, the consultation exam and the professional.
			await CreateAgendaSamples(usuarioClinicAgenda, convenio, beneficiarios, exameConsulta);
			await CreateKitSample(usuarioProfissional);
			await CreateAtestadoAndPrescricaoSample(usuarioProfissional);
		}

		/// <summary>
		/// Builds a new list on every call. Ids follow insertion order, so after sorting they are
		/// no longer sequential; for example, "Assistente social" (Id 99) sorts ahead of "Auxiliar
		/// de enfermagem" (Id 103).
		/// </summary>
		public List<Cbo> GetCbos()
		{
			var cbos = new List<Cbo>();
			cbos.Add(new Cbo { Id = 1, Codigo = 201115, Descricao = "Geneticista" } );
			cbos.Add(new Cbo { Id = 2, Codigo = 203015, Descricao = "Pesquisador em biologia de microorganismos e parasitas" } );
			cbos.Add(new Cbo { Id = 3, Codigo = 213150, Descricao = "Físico médico" } );
			cbos.Add(new Cbo { Id = 4, Codigo = 221105, Descricao = "Biólogo" } );
			cbos.Add(new Cbo { Id = 5, Codigo = 223204, Descricao = "Cirurgião dentista - auditor" } );
			cbos.Add(new Cbo { Id = 6, Codigo = 223208, Descricao = "Cirurgião dentista - clínico geral" } );
			cbos.Add(new Cbo { Id = 7, Codigo = 223212, Descricao = "Cirurgião dentista - endodontista" } );
			cbos.Add(new Cbo { Id = 8, Codigo = 223216, Descricao = "Cirurgião dentista - epidemiologista" } );
			cbos.Add(new Cbo { Id = 9, Codigo = 223220, Descricao = "Cirurgião dentista - estomatologista" } );
			cbos.Add(new Cbo { Id = 10, Codigo = 223224, Descricao = "Cirurgião dentista - implantodontista" } );
			cbos.Add(new Cbo { Id = 11, Codigo = 223228, Descricao = "Cirurgião dentista - odontogeriatra" } );
			cbos.Add(new Cbo { Id = 12, Codigo = 223232, Descricao = "Cirurgião dentista - odontologista legal" } );
			cbos.Add(new Cbo { Id = 13, Codigo = 223236, Descricao = "Cirurgião dentista - odontopediatra" } );
			cbos.Add(new Cbo { Id = 14, Codigo = 223240, Descricao = "Cirurgião dentista - ortopedista e ortodontista" } );
			cbos.Add(new Cbo { Id = 15, Codigo = 223244, Descricao = "Cirurgião dentista - patologista bucal" } );
			cbos.Add(new Cbo { Id = 16, Codigo = 223248, Descricao = "Cirurgião dentista - periodontista" } );
			cbos.Add(new Cbo { Id = 17, Codigo = 223252, Descricao = "Cirurgião dentista - protesiólogo bucomaxilofacial" } );
			cbos.Add(new Cbo { Id = 18, Codigo = 223256, Descricao = "Cirurgião dentista - protesista" } );
			cbos.Add(new Cbo { Id = 19, Codigo = 223260, Descricao = "Cirurgião dentista - radiologista" } );
			cbos.Add(new Cbo { Id = 20, Codigo = 223264, Descricao = "Cirurgião dentista - reabilitador oral" } );
			cbos.Add(new Cbo { Id = 21, Codigo = 223268, Descricao = "Cirurgião dentista - traumatologista bucomaxilofacial" } );
			cbos.Add(new Cbo { Id = 22, Codigo = 223272, Descricao = "Cirurgião dentista de saúde coletiva" } );
			cbos.Add(new Cbo { Id = 23, Codigo = 223276, Descricao = "Cirurgião dentista - odontologia do trabalho" } );
			cbos.Add(new Cbo { Id = 24, Codigo = 223280, Descricao = "Cirurgião dentista - dentística" } );
			cbos.Add(new Cbo { Id = 25, Codigo = 223284, Descricao = "Cirurgião dentista - disfunção temporomandibular e dor orofacial" } );
			cbos.Add(new Cbo { Id = 26, Codigo = 223288, Descricao = "Cirurgião dentista - odontologia para pacientes com necessidades especiais" } );
			cbos.Add(new Cbo { Id = 27, Codigo = 223293, Descricao = "Cirurgião-dentista da estratégia de saúde da família" } );
			cbos.Add(new Cbo { Id = 28, Codigo = 223505, Descricao = "Enfermeiro" } );
			cbos.Add(new Cbo { Id = 29, Codigo = 223605, Descricao = "Fisioterapeuta geral" } );
			cbos.Add(new Cbo { Id = 30, Codigo = 223710, Descricao = "Nutricionista" } );
			cbos.Add(new Cbo { Id = 31, Codigo = 223810, Descricao = "Fonoaudiólogo" } );
			cbos.Add(new Cbo { Id = 32, Codigo = 223905, Descricao = "Terapeuta ocupacional" } );
			cbos.Add(new Cbo { Id = 33, Codigo = 223910, Descricao = "Ortoptista" } );
			cbos.Add(new Cbo { Id = 34, Codigo = 225103, Descricao = "Médico infectologista" } );
			cbos.Add(new Cbo { Id = 35, Codigo = 225105, Descricao = "Médico acupunturista" } );
			cbos.Add(new Cbo { Id = 36, Codigo = 225106, Descricao = "Médico legista" } );
			cbos.Add(new Cbo { Id = 37, Codigo = 225109, Descricao = "Médico Nefrologista" } );
			cbos.Add(new Cbo { Id = 38, Codigo = 225110, Descricao = "Médico alergista e imunologista" } );
			cbos.Add(new Cbo { Id = 39, Codigo = 225112, Descricao = "Médico neurologista" } );
			cbos.Add(new Cbo { Id = 40, Codigo = 225115, Descricao = "Médico angiologista" } );
			cbos.Add(new Cbo { Id = 41, Codigo = 225118, Descricao = "Médico nutrologista" } );
			cbos.Add(new Cbo { Id = 42, Codigo = 225120, Descricao = "Médico cardiologista" } );
			cbos.Add(new Cbo { Id = 43, Codigo = 225121, Descricao = "Médico oncologista clínico" } );
			cbos.Add(new Cbo { Id = 44, Codigo = 225122, Descricao = "Médico cancerologista pediátrico" } );
			cbos.Add(new Cbo { Id = 45, Codigo = 225124, Descricao = "Médico pediatra" } );
			cbos.Add(new Cbo { Id = 46, Codigo = 225125, Descricao = "Médico clínico" } );
			cbos.Add(new Cbo { Id = 47, Codigo = 225127, Descricao = "Médico pneumologista" } );
			cbos.Add(new Cbo { Id = 48, Codigo = 225130, Descricao = "Médico de família e comunidade" } );
			cbos.Add(new Cbo { Id = 49, Codigo = 225133, Descricao = "Médico psiquiatra" } );
			cbos.Add(new Cbo { Id = 50, Codigo = 225135, Descricao = "Médico dermatologista" } );
			cbos.Add(new Cbo { Id = 51, Codigo = 225136, Descricao = "Médico reumatologista" } );
			cbos.Add(new Cbo { Id = 52, Codigo = 225139, Descricao = "Médico sanitarista" } );
			cbos.Add(new Cbo { Id = 53, Codigo = 225140, Descricao = "Médico do trabalho" } );
			cbos.Add(new Cbo { Id = 54, Codigo = 225142, Descricao = "Médico da estratégia de saúde da família" } );
			cbos.Add(new Cbo { Id = 55, Codigo = 225145, Descricao = "Médico em medicina de tráfego" } );
			cbos.Add(new Cbo { Id = 56, Codigo = 225148, Descricao = "Médico anatomopatologista" } );
			cbos.Add(new Cbo { Id = 57, Codigo = 225150, Descricao = "Médico em medicina intensiva" } );
			cbos.Add(new Cbo { Id = 58, Codigo = 225151, Descricao = "Médico anestesiologista" } );
			cbos.Add(new Cbo { Id = 59, Codigo = 225155, Descricao = "Médico endocrinologista e metabologista" } );
			cbos.Add(new Cbo { Id = 60, Codigo = 225160, Descricao = "Médico fisiatra" } );
			cbos.Add(new Cbo { Id = 61, Codigo = 225165, Descricao = "Médico gastroenterologista" } );
			cbos.Add(new Cbo { Id = 62, Codigo = 225170, Descricao = "Médico generalista" } );
			cbos.Add(new Cbo { Id = 63, Codigo = 225175, Descricao = "Médico geneticista" } );
			cbos.Add(new Cbo { Id = 64, Codigo = 225180, Descricao = "Médico geriatra" } );
			cbos.Add(new Cbo { Id = 65, Codigo = 225185, Descricao = "Médico Hematologista" } );
			cbos.Add(new Cbo { Id = 66, Codigo = 225195, Descricao = "Médico Homeopata" } );
			cbos.Add(new Cbo { Id = 67, Codigo = 225203, Descricao = "Médico em cirurgia vascular" } );
			cbos.Add(new Cbo { Id = 68, Codigo = 225210, Descricao = "Médico cirurgião cardiovascular" } );
			cbos.Add(new Cbo { Id = 69, Codigo = 225215, Descricao = "Médico cirurgião de cabeça e pescoço" } );
			cbos.Add(new Cbo { Id = 70, Codigo = 225220, Descricao = "Médico cirurgião do aparelho digestivo" } );
			cbos.Add(new Cbo { Id = 71, Codigo = 225225, Descricao = "Médico cirurgião geral" } );
			cbos.Add(new Cbo { Id = 72, Codigo = 225230, Descricao = "Médico cirurgião pediátrico" } );
			cbos.Add(new Cbo { Id = 73, Codigo = 225235, Descricao = "Médico cirurgião plástico" } );
			cbos.Add(new Cbo { Id = 74, Codigo = 225240, Descricao = "Médico cirurgião torácico" } );
			cbos.Add(new Cbo { Id = 75, Codigo = 225250, Descricao = "Médico ginecologista e obstetra" } );
			cbos.Add(new Cbo { Id = 76, Codigo = 225255, Descricao = "Médico Mastologista" } );
			cbos.Add(new Cbo { Id = 77, Codigo = 225260, Descricao = "Médico  neurocirurgião" } );
			cbos.Add(new Cbo { Id = 78, Codigo = 225265, Descricao = "Médico oftalmologista" } );
			cbos.Add(new Cbo { Id = 79, Codigo = 225270, Descricao = "Médico ortopedista e traumatologista" } );
			cbos.Add(new Cbo { Id = 80, Codigo = 225275, Descricao = "Médico otorrinolaringologista" } );
			cbos.Add(new Cbo { Id = 81, Codigo = 225280, Descricao = "Médico proctologista" } );
			cbos.Add(new Cbo { Id = 82, Codigo = 225285, Descricao = "Médico urologista" } );
			cbos.Add(new Cbo { Id = 83, Codigo = 225290, Descricao = "Médico cancerologista cirúrgico" } );
			cbos.Add(new Cbo { Id = 84, Codigo = 225295, Descricao = "Médico cirurgião da mão" } );
			cbos.Add(new Cbo { Id = 85, Codigo = 225305, Descricao = "Médico citopatologista" } );
			cbos.Add(new Cbo { Id = 86, Codigo = 225310, Descricao = "Médico em endoscopia" } );
			cbos.Add(new Cbo { Id = 87, Codigo = 225315, Descricao = "Médico em medicina nuclear" } );
			cbos.Add(new Cbo { Id = 88, Codigo = 225320, Descricao = "Médico em radiologia e diagnóstico por imagem" } );
			cbos.Add(new Cbo { Id = 89, Codigo = 225325, Descricao = "Médico patologista" } );
			cbos.Add(new Cbo { Id = 90, Codigo = 225330, Descricao = "Médico radioterapeuta" } );
			cbos.Add(new Cbo { Id = 91, Codigo = 225335, Descricao = "Médico patologista clínico / medicina laboratorial" } );
			cbos.Add(new Cbo { Id = 92, Codigo = 225340, Descricao = "Médico hemoterapeuta" } );
			cbos.Add(new Cbo { Id = 93, Codigo = 225345, Descricao = "Médico hiperbarista" } );
			cbos.Add(new Cbo { Id = 94, Codigo = 225350, Descricao = "Médico neurofisiologista" } );
			cbos.Add(new Cbo { Id = 95, Codigo = 239425, Descricao = "Psicopedagogo" } );
			cbos.Add(new Cbo { Id = 96, Codigo = 251510, Descricao = "Psicólogo clínico" } );
			cbos.Add(new Cbo { Id = 97, Codigo = 251545, Descricao = "Neuropsicólogo" } );
			cbos.Add(new Cbo { Id = 98, Codigo = 251550, Descricao = "Psicanalista" } );
			cbos.Add(new Cbo { Id = 99, Codigo = 251605, Descricao = "Assistente social" } );
			cbos.Add(new Cbo { Id = 100, Codigo = 322205, Descricao = "Técnico de enfermagem" } );
			cbos.Add(new Cbo { Id = 101, Codigo = 322220, Descricao = "Técnico de enfermagem psiquiátrica" } );
			cbos.Add(new Cbo { Id = 102, Codigo = 322225, Descricao = "Instrumentador cirúrgico" } );
			cbos.Add(new Cbo { Id = 103, Codigo = 322230, Descricao = "Auxiliar de enfermagem" } );
			cbos.Add(new Cbo { Id = 104, Codigo = 516210, Descricao = "Cuidador de idosos" } );
			// Going by its description, this entry is the catch-all for an occupation that is
			// unknown or was not given.
			cbos.Add(new Cbo { Id = 105, Codigo = 999999, Descricao = "CBO desconhecido ou não informado pelo solicitante" } );

			// OrderBy with no comparer uses the current culture's default string comparison, and
			// ToList returns a new list that callers can change without affecting later calls.
			return cbos.OrderBy(x => x.Descricao).ToList();
		}
		/// <summary>
		/// Each entry has Id equal to Codigo. After sorting by Nome, "COREN" (Id 2) comes first and
		/// "OUT - Outros Conselhos" (Id 10) comes last.
		/// </summary>
		public List<ConselhoProfissional> GetConselhosProfissionais()
		{
			var conselhosProfissionais = new List<ConselhoProfissional>();
			conselhosProfissionais.Add(new ConselhoProfissional { Id = 1, Nome = "CRAS - Conselho Regional de Assistência Social", Codigo = 1 } );
			conselhosProfissionais.Add(new ConselhoProfissional { Id = 2, Nome = "COREN - Conselho Regional de Enfermagem", Codigo = 2 } );
			conselhosProfissionais.Add(new ConselhoProfissional { Id = 3, Nome = "CRF - Conselho Regional de Farmácia", Codigo = 3 } );
			conselhosProfissionais.Add(new ConselhoProfissional { Id = 4, Nome = "CRFA - Conselho Regional de Fonoaudiologia", Codigo = 4 } );
			conselhosProfissionais.Add(new ConselhoProfissional { Id = 5, Nome = "CREFITO - Conselho Regional de Fisioterapia e Terapia Ocupacional", Codigo = 5 } );
			conselhosProfissionais.Add(new ConselhoProfissional { Id = 6, Nome = "CRM - Conselho Regional de Medicina", Codigo = 6 } );
			conselhosProfissionais.Add(new ConselhoProfissional { Id = 7, Nome = "CRN - Conselho Regional de Nutrição", Codigo = 7 } );
			conselhosProfissionais.Add(new ConselhoProfissional { Id = 8, Nome = "CRO - Conselho Regional de Odontologia", Codigo = 8 } );
			conselhosProfissionais.Add(new ConselhoProfissional { Id = 9, Nome = "CRP - Conselho Regional de Psicologia", Codigo = 9 } );
			conselhosProfissionais.Add(new ConselhoProfissional { Id = 10, Nome = "OUT - Outros Conselhos", Codigo = 10 } );

			return conselhosProfissionais.OrderBy(x => x.Nome).ToList();
		}
		/// <summary>
		/// Codigo holds the two-digit state code, which has gaps, for example 17 followed by 21.
		/// The extra "EX" entry with code 98 covers foreign countries. After sorting by Nome, Acre
		/// (Id 2) comes first even though Rondônia was added first.
		/// </summary>
		public List<Uf> GetUfs()
		{
			var ufs = new List<Uf>();
			ufs.Add(new Uf { Id = 1, Nome = "Rondônia", Codigo = 11, Sigla = "RO" } );
			ufs.Add(new Uf { Id = 2, Nome = "Acre", Codigo = 12, Sigla = "AC" } );
			ufs.Add(new Uf { Id = 3, Nome = "Amazonas", Codigo = 13, Sigla = "AM" } );
			ufs.Add(new Uf { Id = 4, Nome = "Roraima", Codigo = 14, Sigla = "RR" } );
			ufs.Add(new Uf { Id = 5, Nome = "Pará", Codigo = 15, Sigla = "PA" } );
			ufs.Add(new Uf { Id = 6, Nome = "Amapá", Codigo = 16, Sigla = "AP" } );
			ufs.Add(new Uf { Id = 7, Nome = "Tocantins", Codigo = 17, Sigla = "TO" } );
			ufs.Add(new Uf { Id = 8, Nome = "Maranhão", Codigo = 21, Sigla = "MA" } );
			ufs.Add(new Uf { Id = 9, Nome = "Piauí", Codigo = 22, Sigla = "PI" } );
			ufs.Add(new Uf { Id = 10, Nome = "Ceará", Codigo = 23, Sigla = "CE" } );
			ufs.Add(new Uf { Id = 11, Nome = "Rio Grande do Norte", Codigo = 24, Sigla = "RN" } );
			ufs.Add(new Uf { Id = 12, Nome = "Paraíba", Codigo = 25, Sigla = "PB" } );
			ufs.Add(new Uf { Id = 13, Nome = "Pernambuco", Codigo = 26, Sigla = "PE" } );
			ufs.Add(new Uf { Id = 14, Nome = "Alagoas", Codigo = 27, Sigla = "AL" } );
			ufs.Add(new Uf { Id = 15, Nome = "Sergipe", Codigo = 28, Sigla = "SE" } );
			ufs.Add(new Uf { Id = 16, Nome = "Bahia", Codigo = 29, Sigla = "BA" } );
			ufs.Add(new Uf { Id = 17, Nome = "Minas Gerais", Codigo = 31, Sigla = "MG" } );
			ufs.Add(new Uf { Id = 18, Nome = "Espírito Santo", Codigo = 32, Sigla = "ES" } );
			ufs.Add(new Uf { Id = 19, Nome = "Rio de Janeiro", Codigo = 33, Sigla = "RJ" } );
			ufs.Add(new Uf { Id = 20, Nome = "São Paulo", Codigo = 35, Sigla = "SP" } );
			ufs.Add(new Uf { Id = 21, Nome = "Paraná", Codigo = 41, Sigla = "PR" } );
			ufs.Add(new Uf { Id = 22, Nome = "Santa Catarina", Codigo = 42, Sigla = "SC" } );
			ufs.Add(new Uf { Id = 23, Nome = "Rio Grande do Sul", Codigo = 43, Sigla = "RS" } );
			ufs.Add(new Uf { Id = 24, Nome = "Mato Grosso do Sul", Codigo = 50, Sigla = "MS" } );
			ufs.Add(new Uf { Id = 25, Nome = "Mato Grosso", Codigo = 51, Sigla = "MT" } );
			ufs.Add(new Uf { Id = 26, Nome = "Goiás", Codigo = 52, Sigla = "GO" } );
			ufs.Add(new Uf { Id = 27, Nome = "Distrito Federal", Codigo = 53, Sigla = "DF" } );
			ufs.Add(new Uf { Id = 28, Nome = "Países Estrangeiros", Codigo = 98, Sigla = "EX" });

			return ufs.OrderBy(x => x.Nome).ToList();
		}
		/// <summary>
		/// Creates five placeholder patients, all under the private-pay plan and all with the same
		/// masked phone numbers, and inserts them one after another.
		/// </summary>
		private async Task<List<Beneficiario>> CreateBeneficiarioSamples()
		{
			// The plan is fetched again through the service instead of being passed in. This only
			// finds it because InitializeApplication inserted it first.
			var convenioParticular = await this._serviceConvenio.Get(x => x.TipoConvenio == TipoConvenio.PARTICULAR);

			var pacientes = new List<Beneficiario>
			{
				new Beneficiario
				{
					Nome = "PACIENTE 1",
					DataNascimento = new DateTime(1976, 5, 3),
					Convenios = new List<BeneficiarioConvenio>
					{
						new BeneficiarioConvenio { Convenio = convenioParticular }
					},
					TelefoneCelular = "(99) 99999-9999",
					TelefoneResidencial = "(33) 3333-3333"
				},
				new Beneficiario
				{
					Nome = "PACIENTE 2",
					DataNascimento = new DateTime(1984, 7, 23),
					Convenios = new List<BeneficiarioConvenio>
					{
						new BeneficiarioConvenio { Convenio = convenioParticular }
					},
					TelefoneCelular = "(99) 99999-9999",
					TelefoneResidencial = "(33) 3333-3333"
				},
				new Beneficiario
				{
					Nome = "PACIENTE 3",
					DataNascimento = new DateTime(1960, 2, 17),
					Convenios = new List<BeneficiarioConvenio>
					{
						new BeneficiarioConvenio { Convenio = convenioParticular }
					},
					TelefoneCelular = "(99) 99999-9999",
					TelefoneResidencial = "(33) 3333-3333"
				},
				new Beneficiario
				{
					Nome = "PACIENTE 4",
					DataNascimento = new DateTime(1975, 1, 23),
					Convenios = new List<BeneficiarioConvenio>
					{
						new BeneficiarioConvenio { Convenio = convenioParticular }
					},
					TelefoneCelular = "(99) 99999-9999",
					TelefoneResidencial = "(33) 3333-3333"
				},
				new Beneficiario
				{
					Nome = "PACIENTE 5",
					DataNascimento = new DateTime(1986, 6, 11),
					Convenios = new List<BeneficiarioConvenio>
					{
						new BeneficiarioConvenio { Convenio = convenioParticular }
					},
					TelefoneCelular = "(99) 99999-9999",
					TelefoneResidencial = "(33) 3333-3333"
				}
			};

			// Inserts run sequentially. Each patient is awaited before the next one starts.
			foreach (var paciente in pacientes)
			{
				// Called on each patient right before its Insert, so whatever links it sets are in
				// place on the entity that Insert receives.
				paciente.AddInverseReferences();
				await this._serviceBeneficiario.Insert(paciente);
			}

			// Returns the same instances that were inserted. CreateAgendaSamples finds them by
			// their exact Nome values.
			return pacientes;
		}
		/// <summary>
		/// Books five 30-minute sample appointments: three on a base day and two on the following
		/// day, all with the same schedule, plan and consultation exam.
		/// </summary>
		private async Task CreateAgendaSamples(UsuarioClinicAgenda usuarioClinicAgenda, Convenio convenio, List<Beneficiario> beneficiarios, Exame exameConsulta)
		{
			// Shifts the base day so that both days fall on weekdays. Friday and Saturday both
			// move back to Thursday, so the next day is Friday; Sunday moves to Monday, so the
			// next day is Tuesday. For example, a Saturday run books on Thursday and Friday of
			// that week.
			DateTime Itime = DateTime.Now;
			if (Itime.DayOfWeek == DayOfWeek.Friday)
			{
				Itime = Itime.AddDays(-1);
			}
			else if (Itime.DayOfWeek == DayOfWeek.Saturday)
			{
				Itime = Itime.AddDays(-2);
			}
			else if (Itime.DayOfWeek == DayOfWeek.Sunday)
			{
				Itime = Itime.AddDays(1);
			}
			var horaAtual = Itime;

			// Only the date parts of these values are used. Each slot rebuilds its start and end
			// from Year, Month and Day with fixed clock times.
			var proximaData = horaAtual.AddDays(1);

			// Lookups use exact, case-sensitive Equals on the names given in
			// CreateBeneficiarioSamples. A missing name gives null, and the `?.` below then leaves
			// BeneficiarioConvenio null instead of throwing.
			var pacienteNaEspera = beneficiarios.FirstOrDefault(x => x.Nome.Equals("PACIENTE 1"));
			var pacienteNaEsperaConfirmado = beneficiarios.FirstOrDefault(x => x.Nome.Equals("PACIENTE 2"));
			var pacienteNaEsperaConfirmado2 = beneficiarios.FirstOrDefault(x => x.Nome.Equals("PACIENTE 3"));
			var pacienteAtendido = beneficiarios.FirstOrDefault(x => x.Nome.Equals("PACIENTE 5"));
			var pacienteCancelado = beneficiarios.FirstOrDefault(x => x.Nome.Equals("PACIENTE 4"));

			var agendas = new List<Agenda>
			{
				new Agenda
				{
					// Each appointment takes the first professional of the default schedule, or
					// null if the schedule has none. It also takes the patient's first plan link,
					// which is the only one the sample patients have.
					UsuarioClinicAgenda = usuarioClinicAgenda,
					AgendaProfissional = usuarioClinicAgenda.Profissionais.FirstOrDefault(),
					Convenio = convenio,
					Beneficiario = pacienteNaEspera,
					Exame = exameConsulta,
					BeneficiarioConvenio = pacienteNaEspera?.Convenios.FirstOrDefault(),
					Inicio = new DateTime(horaAtual.Year, horaAtual.Month, horaAtual.Day, 08, 00, 00),
					Fim = new DateTime(horaAtual.Year, horaAtual.Month, horaAtual.Day, 08, 30, 00),
					StatusAgendamento = StatusAgendamento.EmEspera,
					TipoAgenda = TipoAgenda.ATENDIMENTO
				},
				new Agenda
				{
					UsuarioClinicAgenda = usuarioClinicAgenda,
					AgendaProfissional = usuarioClinicAgenda.Profissionais.FirstOrDefault(),
					Convenio = convenio,
					Beneficiario = pacienteNaEsperaConfirmado,
					Exame = exameConsulta,
					BeneficiarioConvenio = pacienteNaEsperaConfirmado?.Convenios.FirstOrDefault(),
					Inicio = new DateTime(horaAtual.Year, horaAtual.Month, horaAtual.Day, 08, 30, 00),
					Fim = new DateTime(horaAtual.Year, horaAtual.Month, horaAtual.Day, 09, 00, 00),
					StatusAgendamento = StatusAgendamento.Confirmado,
					TipoAgenda = TipoAgenda.ATENDIMENTO
				},
				new Agenda
				{
					UsuarioClinicAgenda = usuarioClinicAgenda,
					AgendaProfissional = usuarioClinicAgenda.Profissionais.FirstOrDefault(),
					Convenio = convenio,
					Beneficiario = pacienteNaEsperaConfirmado2,
					Exame = exameConsulta,
					BeneficiarioConvenio = pacienteNaEsperaConfirmado2?.Convenios.FirstOrDefault(),
					Inicio = new DateTime(horaAtual.Year, horaAtual.Month, horaAtual.Day, 09, 00, 00),
					Fim = new DateTime(horaAtual.Year, horaAtual.Month, horaAtual.Day, 09, 30, 00),
					StatusAgendamento = StatusAgendamento.Agendado,
					TipoAgenda = TipoAgenda.ATENDIMENTO
				},
				new Agenda
				{
					UsuarioClinicAgenda = usuarioClinicAgenda,
					AgendaProfissional = usuarioClinicAgenda.Profissionais.FirstOrDefault(),
					Convenio = convenio,
					Beneficiario = pacienteCancelado,
					Exame = exameConsulta,
					BeneficiarioConvenio = pacienteCancelado?.Convenios.FirstOrDefault(),
					Inicio = new DateTime(proximaData.Year, proximaData.Month, proximaData.Day, 08, 00, 00),
					Fim = new DateTime(proximaData.Year, proximaData.Month, proximaData.Day, 08, 30, 00),
					StatusAgendamento = StatusAgendamento.Cancelado,
					TipoAgenda = TipoAgenda.ATENDIMENTO
				},
				new Agenda
				{
					UsuarioClinicAgenda = usuarioClinicAgenda,
					AgendaProfissional = usuarioClinicAgenda.Profissionais.FirstOrDefault(),
					Convenio = convenio,
					Beneficiario = pacienteAtendido,
					Exame = exameConsulta,
					BeneficiarioConvenio = pacienteAtendido?.Convenios.FirstOrDefault(),
					Inicio = new DateTime(proximaData.Year, proximaData.Month, proximaData.Day, 09, 00, 00),
					Fim = new DateTime(proximaData.Year, proximaData.Month, proximaData.Day, 09, 30, 00),
					StatusAgendamento = StatusAgendamento.Agendado,
					TipoAgenda = TipoAgenda.ATENDIMENTO
				}
			};

			// The appointments are inserted in list order, each awaited before the next.
			foreach (var agenda in agendas)
			{
				await this._serviceAgenda.Insert(agenda);
			}
		}
		/// <summary>
		/// Builds a three-procedure sample kit. Each procedure is fetched one at a time inside the
		/// collection initializer, in the listed order.
		/// </summary>
		private async Task CreateKitSample(Profissional profissional)
		{
			var procedimentos = new List<KitProcedimento>()
			{
				new KitProcedimento() { Procedimento= await this._serviceProcedimento.Get(x =>  x.Codigo.Equals("40304361")) },
				new KitProcedimento() { Procedimento= await this._serviceProcedimento.Get(x =>  x.Codigo.Equals("40311210")) },
				new KitProcedimento() { Procedimento= await this._serviceProcedimento.Get(x =>  x.Codigo.Equals("40302580")) },
			};

			// The kit is tied to the professional through UsuarioClinic, and the procedures are
			// attached before Insert.
			var kit = new Kit { Descricao = "KIT EXEMPLO ", Procedimentos = procedimentos, UsuarioClinic = profissional };
			await this._serviceKit.Insert(kit);
		}
		/// <summary>
		/// Inserts two HTML document templates owned by the professional: a declaration-type
		/// certificate and a prescription.
		/// </summary>
		private async Task CreateAtestadoAndPrescricaoSample(Profissional profissional)
		{
			// The Html is stored exactly as written, with HTML entities in place of accented
			// letters.
			var atestado = new TemplateDocumento
			{
				Contratado = profissional,
				Descricao = "Exemplo Atestado",
				TipoDocumento = TipoDocumentoAtendimento.CartaDeclaracao,
				Html = "<p>- Atesto que o paciente necessita de 1 (um) dia de afastamento do trabalho por motivo de consulta m&eacute;dica.</p><p><strong>Motivo: Consulta M&eacute;dica</strong></p>"
			};
			await this._serviceTemplateDocumento.Insert(atestado);

			// This prescription template follows the same pattern as the certificate but uses
			// TipoDocumentoAtendimento.Prescricao.
			var prescricao = new TemplateDocumento
			{
				Contratado = profissional,
				Descricao = "Exemplo Prescrição",
				TipoDocumento = TipoDocumentoAtendimento.Prescricao,
				Html = "<p>- <strong>MEDICA&Ccedil;&Atilde;O&nbsp;</strong></p><p>a) medicamento 1 - 20mg - tomar 1 de 8 / 8 horas</p><p><br />b) medicamento 2 - 70mg - tomar 1 de 6 / 6 horas</p>"
			};
			await this._serviceTemplateDocumento.Insert(prescricao);
		}

	}
}
