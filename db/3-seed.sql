-- The active Parametro (UrlAuth: the IAS stand-in that ./run serves; ConfiguracaoCache: the IAS database on
-- 127.0.0.1) and a few Traducao rows.
INSERT INTO parametro (version, apptoken, urlauth, tempovalidadetoken, timeoutproxy, ativo, permissionamentolocal,
    deveatualizarsecret, devedescobrirpermissoes, devedescobrirnetwork, desativarautenticacao,
    servidor, porta, basedados, usuario, senha, linguagempadrao, criadoem, ultimaalteracao)
VALUES (1, 'fenbetec-app', 'http://127.0.0.1:8080/Ias', 8, 300000, true, false,
    false, false, false, false,
    '127.0.0.1', 5432, 'fenbetec_ias', 'fenbetec', 'fenbetec', 0, now(), now());

INSERT INTO traducao (version, mensagem, ptbr, enus, esal, criadoem, ultimaalteracao) VALUES
    (1, 'menu.mensagem.registro.nao.encontrado', 'Registro não encontrado', 'Record not found', 'Registro no encontrado', now(), now()),
    (1, 'menu.mensagem.requisicao.vazia', 'Requisição vazia', 'Empty request', 'Solicitud vacía', now(), now()),
    (1, 'menu.mensagem.registro.sendo.usado', 'Registro em uso', 'Record in use', 'Registro en uso', now(), now());
