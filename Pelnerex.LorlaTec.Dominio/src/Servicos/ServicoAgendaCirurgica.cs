/*
 * Manages surgical schedule entries on top of the generic CRUD base. On insert, it derives the
 * planned start and end from the first date option and the room time, marks the entry pending,
 * records the responsible user and emails a request notice. On merge, it emails a confirmation
 * when a stored entry that was neither confirmed nor cancelled arrives as confirmed. Valida fills
 * derived fields (period of day, size band) and then applies separate rules for cancellations,
 * edits and new entries; each helper adds a message to the shared Mensagens list when it fails.
 * Other members shift the end of an ongoing surgery by 15 minutes, list free start times for a
 * room on a day, count surgeries per day for a PDF report, and mark finished confirmed surgeries
 * as concluded.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Pdf;
using Pelnerex.LorlaTec.Dominio.ViewModels;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Mailing;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    /// <summary>
    /// Most checks compare the incoming entity with the entries Consulta returns for the same Id,
    /// so their outcome depends on what is already stored, not only on the entity passed in.
    /// </summary>
    public class ServicoAgendaCirurgica : ServicoCrud<AgendaCirurgica>
    {
        /// <summary>
        /// Resolves users by login or Id, and supplies the notification recipients by profile type.
        /// </summary>
        private readonly ServicoUsuarioMed _servicoUsuarioMed;
        /// <summary>
        /// Used only by HorariosDisponiveis, to read a room's working hours and slot interval.
        /// </summary>
        private readonly ServicoSalaCirurgica _servicoSalaCirurgica;
        /// <summary>
        /// Sends the HTML notices built in EnviarEmail.
        /// </summary>
        private readonly IEnviaEmail _enviaEmail;
        /// <summary>
        /// Renders the nested count dictionary built by GerarRelatorioCirugiasMensal into PDF
        /// bytes.
        /// </summary>
        private readonly IServicoPdf _servicoPdf;
        /// <summary>
        /// The room service is the first parameter but is stored in the second field;
        /// repositorioHelper goes only to the base class.
        /// </summary>
        public ServicoAgendaCirurgica(ServicoSalaCirurgica salaCirurgica, ServicoUsuarioMed servicoUsuarioMed, IRepositorioHelper repositorioHelper, IEnviaEmail enviaEmail, IServicoPdf servicoPdf) : base(repositorioHelper)
        {
            _servicoUsuarioMed = servicoUsuarioMed;
            _servicoSalaCirurgica = salaCirurgica;
            _enviaEmail = enviaEmail;
            _servicoPdf = servicoPdf;
        }
        /// <summary>
        /// The order matters here. The dates and Responsavel must be set before EnviarEmail, which
        /// reads both. The email is sent before base.Inclui, so a new entity still has Id 0 and
        /// gets the request template. Example: DataCirurgiaOpcao1 at 10:00 with TempoSala 90 gives
        /// DataPrevistaFim 11:30.
        /// </summary>
        public override bool Inclui(AgendaCirurgica entidade, string loginUsuario)
        {
            // Only the first date option becomes the planned start; HorariosValidosInclusao words
            // its message about option 1 for this reason.
            entidade.DataPrevistaInicio = entidade.DataCirurgiaOpcao1;
            // TempoSala is a count of minutes.
            entidade.DataPrevistaFim = entidade.DataPrevistaInicio.AddMinutes(entidade.TempoSala);
            entidade.StatusAgendaCirurgica = StatusAgendaCirurgica.Pendente;
            // EnviarEmail reads Responsavel.Id right away, so the user must be resolved before the
            // notice is built.
            entidade.Responsavel = _servicoUsuarioMed.RetornaPorLogin(loginUsuario);
            // The boolean result is ignored, so a failed email never stops the insert.
            EnviarEmail(entidade);
            return base.Inclui(entidade, loginUsuario);
        }
        /// <summary>
        /// Fills in missing note authors first. It then sends a confirmation notice only on a real
        /// transition into Confirmada, before handing the entity to base.Merge.
        /// </summary>
        public override AgendaCirurgica Merge(AgendaCirurgica entidade, string loginUsuario)
        {
            foreach (var item in entidade.Notas)
            {
                // Notes that already carry a user keep it; only notes without one get the user
                // resolved from the current login.
                item.UsuarioMed = item.UsuarioMed == null ? _servicoUsuarioMed.RetornaPorLogin(loginUsuario) : item.UsuarioMed;
            }
            // The stored copy must exist and be in a state other than Confirmada or Cancelada, and
            // the incoming copy must be Confirmada. Merging an already confirmed entry again
            // therefore sends no second email, and a cancelled entry can't trigger one. Since Id
            // is non-zero here, EnviarEmail picks the confirmation template.
            if(Consulta(x => x.Id == entidade.Id && x.StatusAgendaCirurgica != StatusAgendaCirurgica.Confirmada && x.StatusAgendaCirurgica != StatusAgendaCirurgica.Cancelada).Count > 0 && entidade.StatusAgendaCirurgica == StatusAgendaCirurgica.Confirmada)
            {
                EnviarEmail(entidade);
            }
            return base.Merge(entidade, loginUsuario);
        }
        /// <summary>
        /// Maps a month number to its Portuguese name for the month footer of the email body.
        /// </summary>
        private string GetMes(int month)
        {
            switch (month)
            {
                case 1:
                    return "Janeiro";
                case 2:
                    return "Fevereiro";
                case 3:
                    return "Março";
                case 4:
                    return "Abril";
                case 5:
                    return "Maio";
                case 6:
                    return "Junho";
                case 7:
                    return "Julho";
                case 8:
                    return "Agosto";
                case 9:
                    return "Setembro";
                case 10:
                    return "Outubro";
                case 11:
                    return "Novembro";
                case 12:
                    return "Dezembro";
            }
            // Numbers outside 1–12 give null; DateTime.Month passed by EnviarEmail always falls
            // inside that range.
            return null;
        }

        /// <summary>
        /// Derived fields are written on every call, before any rule runs, so they change even when
        /// validation then fails. Period: Hour up to 12 is Manha (12:59 counts, since Hour is 12),
        /// 13–18 is Tarde, and the rest is Noite; DateTime.Hour is 0–23, so the last branch always
        /// matches. Size: TempoSala 120 gives Porte1, 121–240 gives Porte2 (240 → Porte2, 241 →
        /// Porte3), 241–360 gives Porte3, and above 360 gives Porte4.
        /// </summary>
        public override bool Valida(AgendaCirurgica entidade)
        {
            //Definir o período do dia
            if(entidade.DataPrevistaInicio.Hour <= 12)
            {
                entidade.PeriodoDia = PeriodoDia.Manha;
            }
            else if(entidade.DataPrevistaInicio.Hour <= 18)
            {
                entidade.PeriodoDia = PeriodoDia.Tarde;
            }
            else if(entidade.DataPrevistaInicio.Hour <= 24)
            {
                entidade.PeriodoDia = PeriodoDia.Noite;
            }
            // Definir o porte da cirugia
            if(entidade.TempoSala <= 120)
            {
                // Zero and negative room times also land here; TempoDeSalaValido rejects them
                // afterwards on the edit and insert paths.
                entidade.PorteCirurgia = PorteCirurgia.Porte1;
            }else if(entidade.TempoSala > 120 && entidade.TempoSala <= 240)
            {
                entidade.PorteCirurgia = PorteCirurgia.Porte2;
            }
            else if (entidade.TempoSala > 240 && entidade.TempoSala <= 360)
            {
                entidade.PorteCirurgia = PorteCirurgia.Porte3;
            }
            else if (entidade.TempoSala > 360)
            {
                entidade.PorteCirurgia = PorteCirurgia.Porte4;
            }
            // Validar inclusão
            if (EstaAlterando(entidade))
            {
                // A cancellation skips every room, time and overlap check; the only requirement is
                // a cancellation motive.
                if (EstaCancelando(entidade))
                {
                    // EstaCancelando already ensured the incoming status is Cancelada, so the
                    // missing motive decides the result.
                    if(entidade.StatusAgendaCirurgica == StatusAgendaCirurgica.Cancelada && entidade.MotivoCancelamentoCirurgia == null)
                    {
                        base.Mensagens.Add("Motivo do cancelamento é obrigatório.");
                        return false;
                    }
                    return true;
                }
                // Must run before HorariosValidosAlteração, which reads the room's working days
                // and hours without a null check.
                if(entidade.SalaCirurgica == null)
                {
                    base.Mensagens.Add("O campo Sala Cirúrgica é obrigatório!");
                    return false;
                }
                // Matches stored entries that share this room and whose room status is Inativo.
                // Any such match blocks the edit.
                if(Consulta(x => x.SalaCirurgica == entidade.SalaCirurgica && x.SalaCirurgica.Status == StatusSalaCirurgica.Inativo).Count > 0)
                {
                    base.Mensagens.Add("Sala inativa.");
                    return false;
                }
                // Short-circuit order: the first failing helper adds its message and the later
                // helpers don't run, so at most one of these messages appears per call.
                if (TempoDeSalaValido(entidade) && StatusValido(entidade) && HorariosValidosAlteração(entidade))
                {
                    // A successful non-cancelling edit clears any earlier cancellation motive, so
                    // the entry doesn't keep a stale reason.
                    entidade.MotivoCancelamentoCirurgia = null;
                    return true;
                }
                return false;
            }else if (EstaIncluindo(entidade))
            {
                // New entries (Id 0) get only the room-time and date checks. Room, working-day,
                // working-hour and overlap checks apply only on later edits.
                return TempoDeSalaValido(entidade) && HorariosValidosInclusao(entidade);
            }
            
            // Reached when Id is non-zero but no stored entry has that Id.
            return base.Valida(entidade);
        }
        
        /// <summary>
        /// Rejects zero or negative minutes, so DataPrevistaFim is always strictly after
        /// DataPrevistaInicio on a valid entry.
        /// </summary>
        private bool TempoDeSalaValido(AgendaCirurgica entidade)
        {
            if (entidade.TempoSala <= 0)
            {
                base.Mensagens.Add("Tempo de sala não pode ser menor ou igual à zero!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Cancellation is final: once the stored copy is Cancelada, every further edit is refused.
        /// A cancelled entry sent again as cancelled falls through from EstaCancelando (whose
        /// stored status must differ from Cancelada) and ends here after the room checks.
        /// </summary>
        private bool StatusValido(AgendaCirurgica entidade)
        {
            if(Consulta(x => x.Id == entidade.Id && x.StatusAgendaCirurgica == StatusAgendaCirurgica.Cancelada).Count > 0)
            {
                base.Mensagens.Add("Está solicitação foi cancelada. Caso necessário, é preciso criar uma nova solicitação.");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Equal start and end pass the first test. A start earlier than the current moment is
        /// refused.
        /// </summary>
        private bool HorariosValidosInclusao(AgendaCirurgica entidade)
        {
            if(entidade.DataPrevistaInicio > entidade.DataPrevistaFim)
            {
                base.Mensagens.Add("Data e hora de início não pode ser maior que a data e hora do fim!");
                return false;
            }if(entidade.DataPrevistaInicio < DateTime.Now)
            {
                // Id 0 means a new request, whose start was copied from DataCirurgiaOpcao1 in
                // Inclui, so the message names that option.
                if(entidade.Id == 0)
                {
                    base.Mensagens.Add("Data e hora da opção 1 não pode ser menor que a data e hora atual!");
                }
                else
                {
                    base.Mensagens.Add("Data e hora de início não pode ser menor que a data e hora atual!");
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Runs in a fixed order (ordering, working days, working hours, overlap) and stops at the
        /// first failure with its own message.
        /// </summary>
        private bool HorariosValidosAlteração(AgendaCirurgica entidade)
        {
            if (entidade.DataPrevistaInicio > entidade.DataPrevistaFim)
            {
                base.Mensagens.Add("Data e hora de início não pode ser maior que a data e hora do fim!");
                return false;
            }
            // DayOfWeek counts Sunday as 0, so adding 1 gives 1–7 for Sunday–Saturday. The start
            // day is compared with the room's first working day and the end day with its last.
            // Example: a Monday start gives 2 and is refused when the room's first working day
            // casts to 3.
            if ((int)entidade.DataPrevistaInicio.DayOfWeek + 1 < (int)entidade.SalaCirurgica.InicioSemanaTrabalho
                || (int)entidade.DataPrevistaFim.DayOfWeek + 1 > (int)entidade.SalaCirurgica.FimSemanaTrabalho)
            {
                base.Mensagens.Add("O dia deve estar dentro dos dias de funcionamento da sala!");
                return false;
            }
            // Only the time of day is compared. Example: a room open 07:00–19:00 refuses an entry
            // planned 18:00–19:30 because 19:30 is after the closing time.
            if(entidade.DataPrevistaInicio.TimeOfDay < entidade.SalaCirurgica.HoraInicialDiaTrabalho.TimeOfDay
                || entidade.DataPrevistaFim.TimeOfDay > entidade.SalaCirurgica.HoraFinalDiaTrabalho.TimeOfDay)
            {
                base.Mensagens.Add("Horários devem estar dentro do horário de funcionamento da sala!");
                return false; 
            }
            // Checked last because it queries stored entries of the same room.
            if (!HorarioEstaLivre(entidade))
            {
                base.Mensagens.Add("Já existe um horário agendado para essa data e hora nesta sala!");
                return false;
            }
            return true;
        }
        /// <summary>
        /// A zero Id marks an entity that hasn't been stored yet.
        /// </summary>
        private bool EstaIncluindo(AgendaCirurgica entidade)
        {
            if(entidade.Id == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True when a stored entry with this Id exists. Valida tests this before EstaIncluindo.
        /// </summary>
        private bool EstaAlterando(AgendaCirurgica entidade)
        {
            if (Consulta(x => x.Id == entidade.Id).Count > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True only on the transition from any non-cancelled stored status to an incoming
        /// Cancelada status.
        /// </summary>
        private bool EstaCancelando(AgendaCirurgica entidade)
        {
            if (Consulta(x => x.Id == entidade.Id && x.StatusAgendaCirurgica != StatusAgendaCirurgica.Cancelada).Count > 0 && entidade.StatusAgendaCirurgica == StatusAgendaCirurgica.Cancelada)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Three overlap shapes are searched in the same room, excluding the entry itself by Id: an
        /// existing entry covering the new start, one covering the new end, or one lying inside the
        /// new range. Touching ends are allowed. Example: existing 08:00–10:00 and new 10:00–11:00
        /// match none of them, since the first needs an end after 10:00, the second an end at or
        /// after 11:00, and the third a start at or after 10:00. Cancelled matches are dropped
        /// afterwards, so they never block a slot.
        /// </summary>
        private bool HorarioEstaLivre(AgendaCirurgica entidade)
        {
            List<AgendaCirurgica> cirurgiaHorarioDisponivelErrado = Consulta(x => (x.DataPrevistaInicio <= entidade.DataPrevistaInicio && x.DataPrevistaFim > entidade.DataPrevistaInicio && x.SalaCirurgica == entidade.SalaCirurgica && x.Id != entidade.Id) ||
                                                                                   (x.DataPrevistaInicio < entidade.DataPrevistaFim && x.DataPrevistaFim >= entidade.DataPrevistaFim && x.SalaCirurgica == entidade.SalaCirurgica && x.Id != entidade.Id) ||
                                                                                   (x.DataPrevistaInicio >= entidade.DataPrevistaInicio && x.DataPrevistaFim <= entidade.DataPrevistaFim && x.SalaCirurgica == entidade.SalaCirurgica && x.Id != entidade.Id));
            //Caso encontre um horario disponivel errado retornar false
            if(cirurgiaHorarioDisponivelErrado.Any(x => x.StatusAgendaCirurgica != StatusAgendaCirurgica.Cancelada))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the recipient list and an HTML body, then sends one message. With Id 0 it builds
        /// a request notice; otherwise it builds a confirmation notice. Any exception inside, such
        /// as a null Responsavel or Profissional, is caught and turned into false. The same address
        /// can appear more than once, because the responsible user, the professional and the
        /// profile lists are added separately.
        /// </summary>
        public bool EnviarEmail(AgendaCirurgica entidade)
        {
            try
            {
                string procedimentos = "";
                string htmlString = "";
                // Collected addresses in insertion order; nothing removes repeats.
                List<string> listaEmail = new List<string>();
                ServidorSmtp servidorSmtp = new ServidorSmtp { SmtpServer = "smtp.mail.example", SmtpPort = 587, UserName = "no-reply@mail.example", Password = "SMTP_PASSWORD", EnableSsl = false };
             
                // One list item per procedure description. With no items the procedure list in the
                // body is empty.
                foreach (var item in entidade.Itens)
                {
                    procedimentos += $"<li style='list-style-type: circle; font-size: 14px; padding: 5px;'><p style='font-size: 14px; margin-top: 10px; color: black;'>{item.Descricao}</p></li>";
                }

                // Matched against UsuarioMed.Tipo to pick profile-wide recipients. The
                // confirmation path adds a third value.
                List<string> perfisNome = new List<string> { "UsuarioOperadora", "Secretaria" };

                // The stored user is looked up by Id to check Ativo. Only an active responsible
                // user contributes an address, and only their first contact of type Email.
                UsuarioMedContato enderecoIndividual = _servicoUsuarioMed.Retorna(entidade.Responsavel.Id).Ativo ? entidade.Responsavel?.Contatos?.FirstOrDefault(x => x.TipoContato == TipoContato.Email) : null;
                if (enderecoIndividual != null)
                {
                    listaEmail.Add(enderecoIndividual.Descricao);
                }
                // Id 0 marks the request case, which Inclui reaches before the entry is stored.
                if (entidade.Id == 0)
                {
                    foreach (UsuarioMed usuarioMed in _servicoUsuarioMed.Consulta(x => perfisNome.Contains(x.Tipo)))
                    {
                        // Users without an Email contact are skipped; only the first Email contact
                        // of each user is used.
                        UsuarioMedContato email = usuarioMed.Contatos.FirstOrDefault(x => x.TipoContato == TipoContato.Email) ?? null;
                        if (email != null)
                        {
                            listaEmail.Add(email.Descricao);
                        }
                    }
                    // Request body: heading, procedure list, then a day block with the day number,
                    // the hour and minute padded to two digits, and the month name. Example: a
                    // start on the 5th of March at 09:05 shows 5, 09:05 and Março.
                    htmlString = "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional //EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'><html xmlns='http://www.w3.org/1999/xhtml' xmlns:o='urn:schemas-microsoft-com:office:office' xmlns:v='urn:schemas-microsoft-com:vml'><head> <meta charset='UTF-8'> <meta name='viewport' content='width=device-width, initial-scale=1.0'>  <meta http-equiv='X-UA-Compatible' content='ie=edge'> <link href='https://fonts.googleapis.com/css?family=Roboto' rel='stylesheet' type='text/css'/> <title>Layout E-mail</title></head><body style='margin: 0; padding: 0; font-family: Roboto;'> </div><div> <div id='all-content' style='border: black 1px solid; margin: 10px auto; padding: 20px; width: 800px; border-radius: 20px; color: black;'> <div class='container' style='width: 100%; overflow: hidden;'> <div class='content' style='margin: 5px; float: left; width: 60%; overflow: hidden;'> <div class='content-item' style='float: left;'> <h1 style='font-size: 20px; color: #00995D;'>Solicitação de Cirurgia</h1> <p style='font-size:14px; margin-top: 10px; color:black'>Foi solicitada uma cirurgia. Segue algumas informações da solicitação:</p><br><hr> </div><div class='content-item' style='float: left; font-size: 20px;'> <div class='subtitle'> <h1 style='margin-top: 10px; font-size: 20px; color: #00995D;'>Procedimentos:</h1> </div><ul>"+ procedimentos + " </ul> </div></div><div class='due-content' style='margin: 10px 15px; text-align: center; float: right; width: 35%; overflow: hidden; color: #00995D;'> <header style='height: 60px;' class='cabecalho'> <h1 style='font-size: 18px; padding-top: 20px; margin-top: 0;'>Dia</h1> </header> <section id='dia' style='height: 120px;; font-size: 18px;'> <h1 style='margin-top: 0; padding-top: 8px; margin-bottom: 8px; font-size: 55px;'>" + entidade.DataPrevistaInicio.Day.ToString() + " </h1> <span id='hora'>" + entidade.DataPrevistaInicio.Hour.ToString("D2") + ":" + entidade.DataPrevistaInicio.Minute.ToString("D2") + "</span> </section> <footer id='mes'> <h1 style='margin: auto; font-size: 30px; padding: 8px 0;'>" + GetMes(entidade.DataPrevistaInicio.Month) + "</h1> </footer> </div></div></div></body></html>";
                }
                else
                {
                    // Confirmations also go to every user whose Tipo is Profissional, on top of
                    // the two request profiles.
                    perfisNome.Add("Profissional");
                    List<UsuarioMed> listaDeEmails = _servicoUsuarioMed.Consulta(x => perfisNome.Contains(x.Tipo));
                    // Profissional itself is dereferenced without a null check. Its own first
                    // Email contact is added before the profile-wide addresses.
                    UsuarioMedContato enderecoIndividualProfissional = entidade.Profissional.Contatos?.FirstOrDefault(x => x.TipoContato == TipoContato.Email);
                    if (enderecoIndividualProfissional != null)
                    {
                        listaEmail.Add(enderecoIndividualProfissional.Descricao);
                    }
                    foreach (UsuarioMed usuarioMed in listaDeEmails)
                    {
                        UsuarioMedContato email = usuarioMed.Contatos.FirstOrDefault(x => x.TipoContato == TipoContato.Email) ?? null;
                        if (email != null)
                        {
                            listaEmail.Add(email.Descricao);
                        }
                    }
                    // Confirmation body: the same layout as the request, with a different heading
                    // and a greeting that uses the professional's Nome.
                    htmlString = "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional //EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'><html xmlns='http://www.w3.org/1999/xhtml' xmlns:o='urn:schemas-microsoft-com:office:office' xmlns:v='urn:schemas-microsoft-com:vml'><head> <meta charset='UTF-8'> <meta name='viewport' content='width=device-width, initial-scale=1.0'>  <meta http-equiv='X-UA-Compatible' content='ie=edge'> <link href='https://fonts.googleapis.com/css?family=Roboto' rel='stylesheet' type='text/css'/> <title>Layout E-mail</title></head><body style='margin: 0; padding: 0; font-family: Roboto;'> </div><div> <div id='all-content' style='border: black 1px solid; margin: 10px auto; padding: 20px; width: 800px; border-radius: 20px; color: black;'> <div class='container' style='width: 100%; overflow: hidden;'> <div class='content' style='margin: 5px; float: left; width: 60%; overflow: hidden;'> <div class='content-item' style='float: left;'> <h1 style='font-size: 20px; color: #00995D;'>Confirmação de Cirurgia</h1> <p style='font-size:14px; margin-top: 10px; color:black'>Prezado(a) Doutor(a) " + entidade.Profissional.Nome + ". Foi confirmada uma cirurgia. Contamos com sua presença!</p><br><hr> </div><div class='content-item' style='float: left; font-size: 20px;'> <div class='subtitle'> <h1 style='margin-top: 10px; font-size: 20px; color: #00995D;'>Procedimentos:</h1> </div><ul>" + procedimentos + " </ul> </div></div><div class='due-content' style='margin: 10px 15px; text-align: center; float: right; width: 35%; overflow: hidden; color: #00995D;'> <header style='height: 60px;' class='cabecalho'> <h1 style='font-size: 18px; padding-top: 20px; margin-top: 0;'>Dia</h1> </header> <section id='dia' style='height: 120px;; font-size: 18px;'> <h1 style='margin-top: 0; padding-top: 8px; margin-bottom: 8px; font-size: 55px;'>" + entidade.DataPrevistaInicio.Day.ToString() + " </h1> <span id='hora'>" + entidade.DataPrevistaInicio.Hour.ToString("D2") + ":" +  entidade.DataPrevistaInicio.Minute.ToString("D2") + "</span> </section> <footer id='mes'> <h1 style='margin: auto; font-size: 30px; padding: 8px 0;'>" + GetMes(entidade.DataPrevistaInicio.Month) + "</h1> </footer> </div></div></div></body></html>";
                }

                // The subject depends on Id > 0 and the body template on Id == 0, so both match
                // for any non-negative Id.
                _enviaEmail.Send(servidorSmtp, entidade.Id > 0 ? "Confirmação de Cirurgia" : "Solicitação de Cirurgia", htmlString, listaEmail, null, null, null, null, null, false, true);
                return true;
            }
            catch (Exception)
            {
                // Every failure returns false. Inclui and Merge ignore this value, so saving never
                // depends on delivery.
                return false;
            }
        }

        /// <summary>
        /// Extends an ongoing surgery by 15 minutes. The entry must have this Id, must have
        /// started, must not have ended, and its room must be Ativo. It returns an empty list when
        /// no entry qualifies and a one-element list otherwise. Example: an entry ending at 10:30
        /// ends at 10:45 after the call. The change goes through Merge, so the note-author fill and
        /// the confirmation check run as well.
        /// </summary>
        public List<CirurgiaViewModel> AdiarTermino(long id, string loginUsuario)
        {
            AgendaCirurgica agendaCirurgica = Consulta(x => 
                x.Id == id && 
                x.DataPrevistaInicio <= DateTime.Now && 
                x.SalaCirurgica.Status == StatusSalaCirurgica.Ativo && 
                x.DataPrevistaFim >= DateTime.Now
            ).FirstOrDefault();
            if (agendaCirurgica == null)
            {
                return new List<CirurgiaViewModel>();
            }
            agendaCirurgica.DataPrevistaFim = agendaCirurgica.DataPrevistaFim.AddMinutes(15);
            AgendaCirurgica entidade = Merge(agendaCirurgica, loginUsuario);
            // Profissional and SalaCirurgica must be set on the merged entity, since their names
            // are read here.
            return new List<CirurgiaViewModel>
            {
                new CirurgiaViewModel(entidade.Id, entidade.Profissional.Nome, entidade.PacienteNome, entidade.SalaCirurgica.Nome, entidade.DataPrevistaInicio, entidade.DataPrevistaFim)
            };
        }

        /// <summary>
        /// Uses the same lookup as AdiarTermino but moves the end 15 minutes earlier, and returns
        /// null when no ongoing entry qualifies.
        /// </summary>
        public CirurgiaViewModel AnteciparTermino(long id, string loginUsuario)
        {
            AgendaCirurgica agendaCirurgica = Consulta(x => 
                x.Id == id && 
                x.DataPrevistaInicio <= DateTime.Now && 
                x.SalaCirurgica.Status == StatusSalaCirurgica.Ativo && 
                x.DataPrevistaFim >= DateTime.Now
            ).FirstOrDefault();
            if (agendaCirurgica == null)
            {
                return null;
            }
            agendaCirurgica.DataPrevistaFim = agendaCirurgica.DataPrevistaFim.AddMinutes(-15);
            AgendaCirurgica entidade = Merge(agendaCirurgica, loginUsuario);
            // If the earlier end has already passed, the status sweep runs. Example: at 10:20 an
            // end of 10:30 becomes 10:15, and the sweep marks it Concluida along with every other
            // confirmed entry whose end has passed.
            if(entidade.DataPrevistaFim <= DateTime.Now)
            {
                // Seta as confirmadas já encerradas como concluídas
                AtualizarStatusCirurgias();
            }
            return new CirurgiaViewModel(entidade.Id, entidade.Profissional.Nome, entidade.PacienteNome, entidade.SalaCirurgica.Nome, entidade.DataPrevistaInicio, entidade.DataPrevistaFim);
        }

        /// <summary>
        /// Lists the start times on a given day when the room is not occupied. Busy intervals come
        /// from the day's non-cancelled entries in that room. Candidate slots run from the room's
        /// opening time in steps of IntervaloTempo minutes, plus the closing time. Example: room
        /// 07:00–12:00, interval 60, one entry 08:00–10:00; the slots 07, 08, 09, 10, 11 and 12
        /// lose 08 and 09, giving 07:00, 10:00, 11:00 and 12:00. Only the slot start is tested, not
        /// whether a surgery would fit after it.
        /// </summary>
        public List<string> HorariosDisponiveis(long idSala, DateTime dia)
        {
            // All rooms are fetched and then filtered in memory. An unknown idSala leaves this
            // null, and reading its hours below then throws.
            SalaCirurgica salaCirurgica = _servicoSalaCirurgica.Consulta().FirstOrDefault(x => x.Id == idSala);
            List<string> HorariosAtePorIntervalo = new List<string>();
            List<AgendaCirurgica> horariosNaoDisponiveis = Consulta(x => 
                x.DataPrevistaInicio.Date == dia.Date && 
                x.SalaCirurgica.Id == idSala &&
                x.StatusAgendaCirurgica != StatusAgendaCirurgica.Cancelada
            ).OrderBy(x => x.DataPrevistaInicio).ToList();

            // Keys are just sequential counters used for iteration; each value holds the entry's
            // start and end time of day, in that order.
            Dictionary<int, List<TimeSpan>> listaCirurgiasPlanejadas = new Dictionary<int, List<TimeSpan>>();
            int index = 0;
            foreach (AgendaCirurgica agendaCirurgica in horariosNaoDisponiveis)
            {
                listaCirurgiasPlanejadas.Add(index, new List<TimeSpan> { agendaCirurgica.DataPrevistaInicio.TimeOfDay, agendaCirurgica.DataPrevistaFim.TimeOfDay });
                index++;
            }

            // Subdivide os horários de trabalho conforme o intervalo de tempo da sala
            var horarios = SubdivideHorarios(salaCirurgica.HoraInicialDiaTrabalho.TimeOfDay, salaCirurgica.HoraFinalDiaTrabalho.TimeOfDay, (int)salaCirurgica.IntervaloTempo);
            // Appended because SubdivideHorarios excludes the closing time, so the list always
            // ends with it, even when the interval doesn't land on it.
            horarios.Add(salaCirurgica.HoraFinalDiaTrabalho.TimeOfDay);
            foreach (var time in horarios)
            {
                if (PodeAdicionar(time, listaCirurgiasPlanejadas))
                {
                    // Formatted as two-digit hours and minutes, for example 07:00.
                    HorariosAtePorIntervalo.Add($"{time.Hours:00}:{time.Minutes:00}");
                }
            }
            return HorariosAtePorIntervalo;
        }

        /// <summary>
        /// Produces times from inicio (included) up to fim (excluded) in steps of interval minutes.
        /// Example: 07:00 to 08:30 with 30 gives 07:00, 07:30 and 08:00. The interval must be
        /// positive; with zero or a negative value, time never reaches fim.
        /// </summary>
        private List<TimeSpan> SubdivideHorarios(TimeSpan inicio, TimeSpan fim, int interval)
        {
            var horarios = new List<TimeSpan>();
            for (var time = inicio; time < fim; time = time.Add(new TimeSpan(hours: 0, minutes: interval, seconds: 0)))
            {
                horarios.Add(time);
            }
            return horarios;
        }

        /// <summary>
        /// A slot is busy when it is at or after an interval's start and before its end. A slot
        /// equal to an end time is therefore free, and with no intervals every slot is free.
        /// </summary>
        private bool PodeAdicionar(TimeSpan horario, Dictionary<int, List<TimeSpan>> horariosIndisponiveis)
        {
            foreach (KeyValuePair<int, List<TimeSpan>> kvp in horariosIndisponiveis)
            {
                if (horario >= kvp.Value.FirstOrDefault() && horario < kvp.Value.LastOrDefault())
                {
                    return false; // Horário totalmente dentro de um intervalo
                }
            }
            return true; // Horário está fora de todos os intervalos
        }

        /// <summary>
        /// Parses both bounds with DateTime.Parse using the current culture. It then fills one
        /// count per day for each label, indexed by the day's offset from inicio, and passes the
        /// nested dictionary to the PDF service. Every category except the cancellation reasons
        /// counts only Concluida entries; the cancellation reasons count only Cancelada entries.
        /// </summary>
        public byte[] GerarRelatorioCirugiasMensal(string inicio, string fim)
        {
            DateTime _inicio = DateTime.Parse(inicio);
            DateTime _fim = DateTime.Parse(fim);
            // The range is inclusive, so the 1st to the 3rd gives 2 + 1 = 3 cells, indexed 0–2.
            // Partial days are truncated by Days. If fim is two or more days before inicio, the
            // size is negative and the array creation below throws.
            int totalDays = (_fim - _inicio).Days + 1; // Calcula o número total de dias
            // Entries are selected by the date of their planned start, whatever their end.
            List<AgendaCirurgica> relatorioCirurgias = Consulta(x => x.DataPrevistaInicio.Date >= _inicio.Date && x.DataPrevistaInicio.Date <= _fim.Date && x.StatusAgendaCirurgica == StatusAgendaCirurgica.Concluida);
            // Feeds only the cancellation-reason rows and the cancelled total.
            List<AgendaCirurgica> relatorioCirurgiasCanceladas = Consulta(x => x.DataPrevistaInicio.Date >= _inicio.Date && x.DataPrevistaInicio.Date <= _fim.Date && x.StatusAgendaCirurgica == StatusAgendaCirurgica.Cancelada);
            
            List<int> quantidadDeCirurgias = new List<int>(3);
            quantidadDeCirurgias.Add(relatorioCirurgias.Count(x => x.StatusAgendaCirurgica == StatusAgendaCirurgica.Concluida));
            quantidadDeCirurgias.Add(relatorioCirurgias.Count(x => x.StatusAgendaCirurgica == StatusAgendaCirurgica.Cancelada));
            quantidadDeCirurgias.Add(relatorioCirurgias.Count());

            // Category name maps to labels, and each label maps to an array with one cell per day
            // in the range. TOTAIS uses single-cell arrays, which the day loop never touches.
            Dictionary<string, Dictionary<string, int[]>> relatorio = new Dictionary<string, Dictionary<string, int[]>>
            {
                {
                    "PERÍODO", new Dictionary<string, int[]>
                    {
                        { "MANHÃ", new int[totalDays] },
                        { "TARDE", new int[totalDays] },
                        { "NOITE", new int[totalDays] },
                    }
                },
                {
                    "CARÁTER DA CIRURGIA", new Dictionary<string, int[]>
                    {
                        { "ABULATORIAL", new int[totalDays] }, 
                        { "INTERNADO", new int[totalDays] },
                        { "ELETIVA", new int[totalDays] },
                        { "URGÊNCIA", new int[totalDays] }
                    }
                },
                {
                    "TIPO DA CIRURGIA", new Dictionary<string, int[]>
                    {
                        { "LIMPA", new int[totalDays] },
                        { "CONTAMINADA", new int[totalDays] },
                        { "POTENC. CONTAMINADA", new int[totalDays] },
                        { "INFECTADA", new int[totalDays] }
                    }
                },
                {
                    "TIPO DA ANESTESIA", new Dictionary<string, int[]>
                    {
                        { "ANESTESIA GERAL", new int[totalDays] },
                        { "RAQUE", new int[totalDays] },
                        { "PERIDURAL", new int[totalDays] },
                        { "INALATÓRIA", new int[totalDays] },
                        { "LOCAL", new int[totalDays] },
                        { "SEDAÇÃO", new int[totalDays] },
                        { "BLOQUEIO", new int[totalDays] }
                    }
                },
                {
                    "PORTE", new Dictionary<string, int[]>
                    {
                        { "PORTE 1", new int[totalDays] },
                        { "PORTE 2", new int[totalDays] },
                        { "PORTE 3", new int[totalDays] },
                        { "PORTE 4", new int[totalDays] }
                    }
                },
                {
                    "MOTIVO DE CANCELAMENTO", new Dictionary<string, int[]>
                    {
                        { "MOTIVO MÉDICO", new int[totalDays] },
                        { "FALTA DE MATERIAL", new int[totalDays] },
                        { "MATERIAL CONTAMINADO", new int[totalDays] },
                        { "AUSÊNCIA DO PACIENTE", new int[totalDays] },
                        { "FALTA DE LEITO", new int[totalDays] },
                        { "EXCESSO DE CIRURGIA", new int[totalDays] }
                    }
                },
                {
                    "TOTAIS", new Dictionary<string, int[]>
                    {
                        { "CIRURGIAS REALIZADAS", new int[1] },
                        { "CIRURGIAS CANCELADAS", new int[1] },
                        { "TODAS AS CIRURGIAS", new int[1] },
                    }
                }
            };

            int index = 0;
            // current starts at _inicio and advances one day per pass; index keeps the matching
            // array position.
            for (DateTime current = _inicio; current <= _fim; current = current.AddDays(1))
            {
                // Each pass visits all categories; the name checks route each one to its counts,
                // and TOTAIS matches none of them.
                foreach (KeyValuePair<string, Dictionary<string, int[]>> categoria in relatorio)
                {
                    if (categoria.Key.Equals("PERÍODO"))
                    {
                        foreach (string key in categoria.Value.Keys)
                        {
                            switch (key)
                            {
                                case "MANHÃ":
                                    // SetValue(count, index) writes the day's cell. Each count
                                    // scans the whole list, so work grows with days times labels
                                    // times entries.
                                    categoria.Value["MANHÃ"].SetValue(relatorioCirurgias.Count(x => x.PeriodoDia == PeriodoDia.Manha && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                                case "TARDE":
                                    categoria.Value["TARDE"].SetValue(relatorioCirurgias.Count(x => x.PeriodoDia == PeriodoDia.Tarde && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                                case "NOITE":
                                    categoria.Value["NOITE"].SetValue(relatorioCirurgias.Count(x => x.PeriodoDia == PeriodoDia.Noite && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                            }
                        }
                    }
                    if (categoria.Key.Equals("CARÁTER DA CIRURGIA"))
                    {
                        foreach (string key in categoria.Value.Keys)
                        {
                            switch (key)
                            {
                                case "ABULATORIAL":
                                    // The label spelling differs from the enum name; only the
                                    // label text reaches the PDF.
                                    categoria.Value["ABULATORIAL"].SetValue(relatorioCirurgias.Count(x => x.CaraterCirurgia == CaraterCirurgia.Ambulatorial && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                                case "INTERNADO":
                                    categoria.Value["INTERNADO"].SetValue(relatorioCirurgias.Count(x => x.CaraterCirurgia == CaraterCirurgia.Internado && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                                case "ELETIVA":
                                    categoria.Value["ELETIVA"].SetValue(relatorioCirurgias.Count(x => x.CaraterCirurgia == CaraterCirurgia.Eletiva && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                                case "URGÊNCIA":
                                    categoria.Value["URGÊNCIA"].SetValue(relatorioCirurgias.Count(x => x.CaraterCirurgia == CaraterCirurgia.Urgencia && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                            }
                        }
                    }
                    if (categoria.Key.Equals("TIPO DA CIRURGIA"))
                    {
                        foreach (string key in categoria.Value.Keys)
                        {
                            switch (key)
                            {
                                case "LIMPA":
                                    categoria.Value["LIMPA"].SetValue(relatorioCirurgias.Count(x => x.TipoCirurgia == TipoCirurgia.Limpa && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                                case "CONTAMINADA":
                                    categoria.Value["CONTAMINADA"].SetValue(relatorioCirurgias.Count(x => x.TipoCirurgia == TipoCirurgia.Contaminada && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                                case "POTENC. CONTAMINADA":
                                    categoria.Value["POTENC. CONTAMINADA"].SetValue(relatorioCirurgias.Count(x => x.TipoCirurgia == TipoCirurgia.PotencialmenteContaminada && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                                case "INFECTADA":
                                    categoria.Value["INFECTADA"].SetValue(relatorioCirurgias.Count(x => x.TipoCirurgia == TipoCirurgia.Infectada && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                            }
                        }
                    }
                    if (categoria.Key.Equals("TIPO DA ANESTESIA"))
                    {
                        foreach (string key in categoria.Value.Keys)
                        {
                            switch (key)
                            {
                                case "ANESTESIA GERAL":
                                    categoria.Value["ANESTESIA GERAL"].SetValue(relatorioCirurgias.Count(x => x.TipoAnestesia == TipoAnestesia.Geral && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                                case "RAQUE":
                                    categoria.Value["RAQUE"].SetValue(relatorioCirurgias.Count(x => x.TipoAnestesia == TipoAnestesia.Raque && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                                case "PERIDURAL":
                                    categoria.Value["PERIDURAL"].SetValue(relatorioCirurgias.Count(x => x.TipoAnestesia == TipoAnestesia.Peridural && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                                case "INALATÓRIA":
                                    categoria.Value["INALATÓRIA"].SetValue(relatorioCirurgias.Count(x => x.TipoAnestesia == TipoAnestesia.Inalatoria && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                                case "LOCAL":
                                    categoria.Value["LOCAL"].SetValue(relatorioCirurgias.Count(x => x.TipoAnestesia == TipoAnestesia.Local && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                                case "SEDAÇÃO":
                                    categoria.Value["SEDAÇÃO"].SetValue(relatorioCirurgias.Count(x => x.TipoAnestesia == TipoAnestesia.Sedacao && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                                case "BLOQUEIO":
                                    categoria.Value["BLOQUEIO"].SetValue(relatorioCirurgias.Count(x => x.TipoAnestesia == TipoAnestesia.Bloqueio && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                            }
                        }
                    }
                    if (categoria.Key.Equals("PORTE"))
                    {
                        foreach (string key in categoria.Value.Keys)
                        {
                            switch (key)
                            {
                                case "PORTE 1":
                                    // The size band was stored by Valida from TempoSala when the
                                    // entry was last validated.
                                    categoria.Value["PORTE 1"].SetValue(relatorioCirurgias.Count(x => x.PorteCirurgia == PorteCirurgia.Porte1 && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                                case "PORTE 2":
                                    categoria.Value["PORTE 2"].SetValue(relatorioCirurgias.Count(x => x.PorteCirurgia == PorteCirurgia.Porte2 && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                                case "PORTE 3":
                                    categoria.Value["PORTE 3"].SetValue(relatorioCirurgias.Count(x => x.PorteCirurgia == PorteCirurgia.Porte3 && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                                case "PORTE 4":
                                    categoria.Value["PORTE 4"].SetValue(relatorioCirurgias.Count(x => x.PorteCirurgia == PorteCirurgia.Porte4 && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                            }
                        }
                    }
                    if (categoria.Key.Equals("MOTIVO DE CANCELAMENTO"))
                    {
                        foreach (string key in categoria.Value.Keys)
                        {
                            switch (key)
                            {
                                case "MOTIVO MÉDICO":
                                    // Counted from the cancelled list, matched on the motive
                                    // required when cancelling.
                                    categoria.Value["MOTIVO MÉDICO"].SetValue(relatorioCirurgiasCanceladas.Count(x => x.MotivoCancelamentoCirurgia == MotivoCancelamentoCirurgia.MotivoMedico && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                                case "FALTA DE MATERIAL":
                                    categoria.Value["FALTA DE MATERIAL"].SetValue(relatorioCirurgiasCanceladas.Count(x => x.MotivoCancelamentoCirurgia == MotivoCancelamentoCirurgia.FaltaMaterial && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                                case "MATERIAL CONTAMINADO":
                                    categoria.Value["MATERIAL CONTAMINADO"].SetValue(relatorioCirurgiasCanceladas.Count(x => x.MotivoCancelamentoCirurgia == MotivoCancelamentoCirurgia.MaterialContaminado && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                                case "AUSÊNCIA DO PACIENTE":
                                    categoria.Value["AUSÊNCIA DO PACIENTE"].SetValue(relatorioCirurgiasCanceladas.Count(x => x.MotivoCancelamentoCirurgia == MotivoCancelamentoCirurgia.AusenciaPaciente && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                                case "FALTA DE LEITO":
                                    categoria.Value["FALTA DE LEITO"].SetValue(relatorioCirurgiasCanceladas.Count(x => x.MotivoCancelamentoCirurgia == MotivoCancelamentoCirurgia.FaltaLeito && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                                case "EXCESSO DE CIRURGIA":
                                    categoria.Value["EXCESSO DE CIRURGIA"].SetValue(relatorioCirurgiasCanceladas.Count(x => x.MotivoCancelamentoCirurgia == MotivoCancelamentoCirurgia.ExcessoCirurgia && x.DataPrevistaInicio.Date == current.Date), index);
                                    break;
                            }
                        }
                    }
                }
                index++;
            }
            // Totals go into cell 0, the only cell of each TOTAIS array.
            relatorio["TOTAIS"]["CIRURGIAS REALIZADAS"].SetValue(relatorioCirurgias.Count, 0);
            relatorio["TOTAIS"]["CIRURGIAS CANCELADAS"].SetValue(relatorioCirurgiasCanceladas.Count, 0);
            // Concluded plus cancelled entries in the range; other statuses aren't part of this
            // total.
            relatorio["TOTAIS"]["TODAS AS CIRURGIAS"].SetValue(relatorioCirurgias.Count + relatorioCirurgiasCanceladas.Count(), 0);
            // Re-parses the original strings, so the PDF receives the same bounds as the counts.
            return _servicoPdf.GerarRelatorioCirurgiasPdf(relatorio, DateTime.Parse(inicio), DateTime.Parse(fim));
        }

        /// <summary>
        /// Marks every confirmed entry whose planned end has passed as Concluida, then saves the
        /// whole list through SalvaSemLog and returns its result. It runs on its own and from
        /// AnteciparTermino.
        /// </summary>
        public bool AtualizarStatusCirurgias()
        {
            List<AgendaCirurgica> listaAgendaCirurgica = Consulta(x => x.StatusAgendaCirurgica == StatusAgendaCirurgica.Confirmada && x.DataPrevistaFim < DateTime.Now);
            foreach(AgendaCirurgica agenda in listaAgendaCirurgica)
            {
                agenda.StatusAgendaCirurgica = StatusAgendaCirurgica.Concluida;
            }
            return SalvaSemLog(listaAgendaCirurgica);
        }
    }
}
