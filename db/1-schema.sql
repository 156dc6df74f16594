-- Written by NHibernate's SchemaExport from Fenbetec.Repositorio's mappings (drop lines left out).
    create table LogEntidade (
        Id  bigserial,
       Version int4 not null,
       NomeEntidade text,
       LoginUsuario text,
       DataHora timestamp,
       Tipo int4,
       EntidadeId int8,
       EntidadeDescricao text,
       UltimaAlteracao timestamp,
       CriadoEm timestamp,
       primary key (Id)
    );

    create table LogHttp (
        Id  bigserial,
       Version int4 not null,
       Controller varchar(100),
       Acao varchar(100),
       TipoVerbo int4,
       Parametros text,
       TipoEntidade varchar(100),
       ContratoId int8,
       UsuarioId int8,
       UsuarioNome text,
       UltimaAlteracao timestamp,
       CriadoEm timestamp,
       primary key (Id)
    );

    create table LogPropriedade (
        Id  bigserial,
       Version int4 not null,
       LogEntidadeId int8,
       NomePropriedade text,
       TipoPropriedade text,
       ValorAntigo text,
       ValorNovo text,
       Descricao text,
       UltimaAlteracao timestamp,
       CriadoEm timestamp,
       primary key (Id)
    );

    create table Parametro (
        Id  bigserial,
       Version int4 not null,
       AppToken varchar(50),
       SenhaMaster varchar(50),
       AppTokenINotificacao varchar(50),
       UrlINotificacao varchar(200),
       UsuarioINotificacao varchar(100),
       SenhaINotificacao varchar(50),
       UrlFrontEnd varchar(200),
       IpAppDeploy varchar(15),
       PortaAppDeploy int4,
       UrlAuth varchar(200),
       Ativo boolean,
       PermissionamentoLocal boolean,
       DeveAtualizarSecret boolean,
       DeveDescobrirPermissoes boolean,
       DeveDescobrirNetwork boolean,
       DesativarAutenticacao boolean,
       TempoValidadeToken int4,
       Servidor varchar(15),
       Porta int4,
       BaseDados varchar(50),
       Usuario varchar(50),
       Senha varchar(50),
       TimeoutProxy int4,
       SchemaApp varchar(50),
       SenhaAcesso text,
       LinguagemPadrao int4,
       UltimaAlteracao timestamp,
       CriadoEm timestamp,
       primary key (Id)
    );

    create table ParametroChaveValor (
        Id  bigserial,
       Version int4 not null,
       ParametroId int8,
       Chave text,
       Valor text,
       UltimaAlteracao timestamp,
       CriadoEm timestamp,
       primary key (Id)
    );

    create table Traducao (
        Id  bigserial,
       Version int4 not null,
       Mensagem varchar(200),
       PtBr varchar(400),
       EnUs varchar(400),
       EsAl varchar(400),
       UltimaAlteracao timestamp,
       CriadoEm timestamp,
       primary key (Id)
    );

    create table Acesso (
        Id  bigserial,
       Version int4 not null,
       UsuarioId int8,
       Login varchar(70),
       Senha varchar(70),
       LoginStatus int4,
       Mensagem varchar(500),
       DataAcesso timestamp,
       AppDeployId int8,
       Ip varchar(15),
       UltimaAlteracao timestamp,
       CriadoEm timestamp,
       primary key (Id)
    );

    create table AppDeploy (
        Id  bigserial,
       Version int4 not null,
       Nome varchar(70),
       UrlLogo varchar(200),
       UrlBase varchar(200),
       AppToken varchar(50),
       ApiSecret varchar(20),
       UltimaAlteracao timestamp,
       CriadoEm timestamp,
       primary key (Id)
    );

    create table AppDeployImagem (
        Id  bigserial,
       Version int4 not null,
       Arquivo text,
       Binario text,
       Posicao int2,
       AppDeployId int8,
       UltimaAlteracao timestamp,
       CriadoEm timestamp,
       primary key (Id)
    );

    create table Contrato (
        Id  bigserial,
       Version int4 not null,
       EmpresaId int8,
       AppDeployId int8,
       Inicio timestamp,
       Fim timestamp,
       UrlBase varchar(200),
       UltimaAlteracao timestamp,
       CriadoEm timestamp,
       primary key (Id)
    );

    create table Empresa (
        Id  bigserial,
       Version int4 not null,
       RazaoSocial varchar(70),
       NomeFantasia varchar(70),
       CnpjCpf varchar(18),
       IeRg varchar(20),
       TipoPessoa int4,
       Cep varchar(8),
       Endereco varchar(200),
       NumeroEndereco varchar(10),
       Complemento varchar(500),
       NomeAbreviado varchar(20),
       WebSite varchar(40),
       Latitude varchar(20),
       Longitude varchar(20),
       UltimaAlteracao timestamp,
       CriadoEm timestamp,
       primary key (Id)
    );

    create table Favorito (
        Id  bigserial,
       Version int4 not null,
       AppDeployId int8,
       UsuarioId int8,
       Estado text,
       Padrao boolean,
       UltimaAlteracao timestamp,
       CriadoEm timestamp,
       primary key (Id)
    );

    create table Perfil (
        Id  bigserial,
       Version int4 not null,
       ContratoId int8,
       Nome varchar(70),
       PermissaoInicial boolean,
       SuperUser boolean,
       UltimaAlteracao timestamp,
       CriadoEm timestamp,
       primary key (Id)
    );

    create table Permissao (
        Id  bigserial,
       Version int4 not null,
       RecursoId int8,
       PerfilId int8,
       Acesso boolean,
       UltimaAlteracao timestamp,
       CriadoEm timestamp,
       primary key (Id)
    );

    create table Recurso (
        Id  bigserial,
       Version int4 not null,
       AppDeployId int8,
       Nome varchar(250),
       Acao varchar(70),
       DataDesativacao timestamp,
       UrlOrigem text,
       UltimaAlteracao timestamp,
       CriadoEm timestamp,
       primary key (Id)
    );

    create table Refresh (
        Id  bigserial,
       Version int4 not null,
       AppDeployId int8,
       AtualizadoEm timestamp,
       UltimaAlteracao timestamp,
       CriadoEm timestamp,
       primary key (Id)
    );

    create table Usuario (
        Id  bigserial,
       Version int4 not null,
       Nome varchar(70),
       Login varchar(70),
       Senha text,
       CelularNumero varchar(11),
       Tema varchar(20),
       DataDesativacao timestamp,
       TentativaLogin int4,
       UltimoAcesso timestamp,
       Imagem text,
       UltimaAlteracao timestamp,
       CriadoEm timestamp,
       primary key (Id)
    );

    create table UsuarioPerfil (
        Id  bigserial,
       Version int4 not null,
       UsuarioId int8,
       PerfilId int8,
       UltimaAlteracao timestamp,
       CriadoEm timestamp,
       primary key (Id)
    );

    alter table LogPropriedade 
        add constraint FK_3C7E663C 
        foreign key (LogEntidadeId) 
        references LogEntidade;

    alter table ParametroChaveValor 
        add constraint FK_F66EC15B 
        foreign key (ParametroId) 
        references Parametro;

    alter table Acesso 
        add constraint FK_7B0F21B 
        foreign key (UsuarioId) 
        references Usuario;

    alter table Acesso 
        add constraint FK_6A96245B 
        foreign key (AppDeployId) 
        references AppDeploy;

    alter table AppDeployImagem 
        add constraint FK_932DA716 
        foreign key (AppDeployId) 
        references AppDeploy;

    alter table Contrato 
        add constraint FK_CEF15A0F 
        foreign key (EmpresaId) 
        references Empresa;

    alter table Contrato 
        add constraint FK_ED731A25 
        foreign key (AppDeployId) 
        references AppDeploy;

    alter table Favorito 
        add constraint FK_3BEB00DD 
        foreign key (AppDeployId) 
        references AppDeploy;

    alter table Favorito 
        add constraint FK_1A863523 
        foreign key (UsuarioId) 
        references Usuario;

    alter table Perfil 
        add constraint FK_7FB883E 
        foreign key (ContratoId) 
        references Contrato;

    alter table Permissao 
        add constraint FK_F4D73F0D 
        foreign key (RecursoId) 
        references Recurso;

    alter table Permissao 
        add constraint FK_265368A4 
        foreign key (PerfilId) 
        references Perfil;

    alter table Recurso 
        add constraint FK_A7AA7E67 
        foreign key (AppDeployId) 
        references AppDeploy;

    alter table Refresh 
        add constraint FK_BE985161 
        foreign key (AppDeployId) 
        references AppDeploy;

    alter table UsuarioPerfil 
        add constraint FK_8AAC8C58 
        foreign key (UsuarioId) 
        references Usuario;

    alter table UsuarioPerfil 
        add constraint FK_11A65073 
        foreign key (PerfilId) 
        references Perfil;
