-- The active Parametro (UrlAuth: the IAS stand-in that ./run serves; ConfiguracaoCache: the IAS database on
-- 127.0.0.1; DeveAtualizarSecret and DeveDescobrirPermissoes: 012's first start registers the app anew and saves
-- both back as false), a few Traducao rows, and the rows 012 reads locally.
INSERT INTO parametro (version, apptoken, urlauth, tempovalidadetoken, timeoutproxy, ativo, permissionamentolocal,
    deveatualizarsecret, devedescobrirpermissoes, devedescobrirnetwork, desativarautenticacao,
    servidor, porta, basedados, usuario, senha, linguagempadrao, criadoem, ultimaalteracao)
VALUES (1, 'fenbetec-app', 'http://127.0.0.1:8080/Ias', 8, 300000, true, false,
    true, true, false, false,
    '127.0.0.1', 5432, 'fenbetec_ias', 'fenbetec', 'fenbetec', 0, now(), now());

INSERT INTO traducao (version, mensagem, ptbr, enus, esal, criadoem, ultimaalteracao) VALUES
    (1, 'menu.mensagem.registro.nao.encontrado', 'Registro não encontrado', 'Record not found', 'Registro no encontrado', now(), now()),
    (1, 'menu.mensagem.requisicao.vazia', 'Requisição vazia', 'Empty request', 'Solicitud vacía', now(), now()),
    (1, 'menu.mensagem.registro.sendo.usado', 'Registro em uso', 'Record in use', 'Registro en uso', now(), now());

-- 012: the AppDeploy of the AppToken above (its ApiSecret signs the tokens of requests that send AppToken; the IAS
-- stand-in's Ias.json holds the same app), a Contrato in force (1) and one whose Periodo ended (2), a Perfil in
-- each, a Usuario and its UsuarioPerfil (the rows of stubs/Ias/Ias.json with the same ids).
INSERT INTO empresa (id, version, razaosocial, nomefantasia, cnpjcpf, tipopessoa, criadoem, ultimaalteracao)
VALUES (1, 1, 'Clinica Exemplo Ltda', 'Clinica Exemplo', '11444777000161', 1, now(), now());
INSERT INTO appdeploy (id, version, nome, urllogo, apptoken, apisecret, criadoem, ultimaalteracao)
VALUES (1, 1, 'Fenbetec', 'http://127.0.0.1/logo.png', 'fenbetec-app', 'seed-api-secret-0001', now(), now());
INSERT INTO contrato (id, version, empresaid, appdeployid, inicio, fim, criadoem, ultimaalteracao) VALUES
    (1, 1, 1, 1, '2024-01-01', NULL, now(), now()),
    (2, 1, 1, 1, '2020-01-01', '2020-12-31', now(), now());
INSERT INTO perfil (id, version, contratoid, nome, permissaoinicial, superuser, criadoem, ultimaalteracao) VALUES
    (1, 1, 1, 'Administrador', true, false, now(), now()),
    (2, 1, 2, 'Leitor', false, false, now(), now());
INSERT INTO usuario (id, version, nome, login, tema, tentativalogin, criadoem, ultimaalteracao)
VALUES (1, 1, 'Ana Souza', 'ana@exemplo.com.br', 'claro', 0, now(), now());
INSERT INTO usuarioperfil (id, version, usuarioid, perfilid, criadoem, ultimaalteracao)
VALUES (1, 1, 1, 1, now(), now());
SELECT setval(pg_get_serial_sequence(t, 'id'), 10) FROM unnest(ARRAY['empresa', 'appdeploy', 'contrato', 'perfil', 'usuario', 'usuarioperfil']) AS t;
