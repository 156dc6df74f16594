-- Views and sequences of the Clinic databases (021 Pelnerex.Clinic.Domain.Model), run by SchemaBuilder after
-- SchemaExport has made the tables of the convention mappings. The 12 Model.View classes are mapped read-only
-- onto these 11 views (one column per mapped property, "<Reference>_Id" for references; ProfissionalView is the
-- subclass that reads the Profissional rows of UsuarioClinicView); ServiceSequence draws from the three sequences.

create sequence if not exists numeroguiaprestador_seq;
create sequence if not exists sequencialtransacao_seq;
create sequence if not exists numerolote_seq;

create or replace view UsuarioClinicView as
    select u.Id, u.DataInclusao, u.DataAlteracao, u.Guid, u.Nome, u.Tipo
    from UsuarioClinic u;

create or replace view BeneficiarioView as
    select b.Id, b.DataInclusao, b.DataAlteracao, b.Guid, b.Nome, b.TelefoneResidencial, b.TelefoneCelular, b.Email
    from Beneficiario b;

create or replace view ConvenioView as
    select c.Id, c.DataInclusao, c.DataAlteracao, c.Guid, c.Nome
    from Convenio c;

create or replace view ExameView as
    select e.Id, e.DataInclusao, e.DataAlteracao, e.Guid, e.Codigo, e.Descricao, e.Sinonimo
    from Exame e;

create or replace view ExameProcedimentoView as
    select ep.Id, ep.DataInclusao, ep.DataAlteracao, ep.Guid, ep.Exame_Id, ep.Convenio_Id, ep.Valor
    from ExameProcedimento ep;

create or replace view AgendaView as
    select a.Id, a.DataInclusao, a.DataAlteracao, a.Guid, a.StatusAgendamento
    from Agenda a;

create or replace view FaturamentoLoteView as
    select f.Id, f.DataInclusao, f.DataAlteracao, f.Guid
    from FaturamentoLote f;

create or replace view MovimentacaoFinanceiraView as
    select m.Id, m.DataInclusao, m.DataAlteracao, m.Guid, m.ValorFinal
    from MovimentacaoFinanceira m;

create or replace view AtendimentoSecaoProntuarioView as
    select s.Id, s.DataInclusao, s.DataAlteracao, s.Guid
    from AtendimentoSecaoProntuario s;

create or replace view AtendimentoSecaoPerguntaView as
    select p.Id, p.DataInclusao, p.DataAlteracao, p.Guid, p.AtendimentoSecaoProntuario_Id, p.TipoRespostaProntuario,
           p.TipoRespostaProntuarioConfiguracao, p.Descricao, p.Resposta, p.Altura, p.Peso, p.Imc, p.Sc, p.Ordenacao
    from AtendimentoSecaoPergunta p;

-- one row per exam of an attendance, with the insurer's price of that exam
create or replace view ProducaoAtendimentoView as
    select ae.Id, ae.DataInclusao, ae.DataAlteracao, ae.Guid, a.DataAtendimento,
           a.ProfissionalExecutante_Id, a.Beneficiario_Id, a.Convenio_Id, ae.Exame_Id,
           a.AgendaId as Agenda_Id,
           (select min(ep.Id) from ExameProcedimento ep where ep.Exame_Id = ae.Exame_Id and ep.Convenio_Id = a.Convenio_Id)
               as ExameProcedimento_Id,
           a.MovimentacaoFinanceiraId as MovimentacaoFinanceira_Id,
           a.Repasse_Id,
           coalesce(ae.ValorTotalRepasse, 0) as ValorTotalRepasse
    from AtendimentoExame ae
    join Atendimento a on a.Id = ae.Atendimento_Id
    where not coalesce(ae.Cancelado, false);
