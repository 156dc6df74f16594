/*
 * Covers three utilities: ReplaceTemplate filling double-brace tokens from a Token object,
 * EnviaEmail sending over SMTP, and ServicoTotp producing and checking time-based codes. The mail
 * tests point the sender at a local netDumbster server on a free port and inspect what it
 * received. For attachments, a small hand-written SMTP listener records the raw DATA section
 * instead. All traffic stays on the loopback address.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Fenbetec.Auth.Dominio.ViewModels;
using Fenbetec.Dominio.Mailing;
using Fenbetec.Util.Mailing;
using Fenbetec.Util.Templating;
using netDumbster.smtp;
using Pelnerex.Totp.Domninio;
using Xunit;

namespace Fenbetec.Util.Tests
{
    public class ReplaceTemplateTests
    {
        [Theory]
        [InlineData("(contratoId eq {{ContratoId}})", "(contratoId eq 7)")]
        [InlineData("(contratoId eq {{Outro}})", "(contratoId eq {{Outro}})")]
        public void Parse_poe_o_valor_do_token_e_deixa_nome_desconhecido(string filtro, string esperado)
        {
            // A token naming a Token property is replaced by its value; an unknown name is left as
            // written, braces included.
            Assert.Equal(esperado, new ReplaceTemplate().Parse(new Token { ContratoId = 7 }, filtro));
        }
    }

    public class EnviaEmailTests
    {
        /// <summary>
        /// Plain SMTP to loopback without SSL. The first test expects the user name to appear as
        /// the sender address.
        /// </summary>
        private static ServidorSmtp Servidor(int porta) => new ServidorSmtp
        {
            SmtpServer = "127.0.0.1", SmtpPort = porta, UserName = "remetente@teste.example", Password = "x", EnableSsl = false
        };

        [Fact]
        public void Send_entrega_assunto_remetente_destinatarios_e_html()
        {
            // Gets a free port from ServidorTeste and starts netDumbster on it for this test only.
            var porta = ServidorTeste.PortaLivre();
            using (var smtp = SimpleSmtpServer.Start(porta))
            {
                new EnviaEmail().Send(Servidor(porta), "Assunto", "<b>corpo</b>", new List<string> { "para@teste.example" },
                    cc: new List<string> { "copia@teste.example" }, isBodyHtml: true);

                var email = Assert.Single(smtp.ReceivedEmail);
                Assert.Equal("Assunto", email.Subject);
                Assert.Equal("remetente@teste.example", email.FromAddress.Address);
                Assert.Contains(email.ToAddresses, a => a.Address == "para@teste.example");
                Assert.Contains(email.CcAddresses, a => a.Address == "copia@teste.example");
                // isBodyHtml must produce an HTML part, checked in the raw message data.
                Assert.Contains("Content-Type: text/html", email.Data);
            }
        }

        /// <summary>
        /// netDumbster drops multipart mail under Mono (its part reader reads AttachmentBase.ContentId,
        /// null on Mono), so the attachment is read from the SMTP conversation itself.
        /// </summary>
        [Fact]
        public void Send_entrega_o_anexo()
        {
            // Port 0 lets the OS choose, and the listener stays open so the sender can connect to
            // it.
            var ouvinte = new TcpListener(IPAddress.Loopback, 0);
            ouvinte.Start();
            // Serves one SMTP session in the background while Send runs on this thread.
            var dados = Task.Run(() => ReceberUmEmail(ouvinte));

            new EnviaEmail().Send(Servidor(((IPEndPoint)ouvinte.LocalEndpoint).Port), "Assunto", "corpo", new List<string> { "para@teste.example" },
                new List<AnexoEmail> { new AnexoEmail { File = Encoding.UTF8.GetBytes("conteudo"), FileName = "laudo.txt" } });

            // Waits up to five seconds for the session to end. The attachment is expected in
            // base64, so the encoded bytes are searched for rather than the plain text.
            Assert.True(dados.Wait(5000));
            Assert.Contains("filename=laudo.txt", dados.Result);
            Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("conteudo")), dados.Result);
            ouvinte.Stop();
        }

        /// <summary>
        /// Speaks just enough SMTP for one session. It greets with 220, answers every command with
        /// 250, gathers lines after DATA until the lone dot, and stops on QUIT, returning the
        /// gathered message text.
        /// </summary>
        private static string ReceberUmEmail(TcpListener ouvinte)
        {
            using (var cliente = ouvinte.AcceptTcpClient())
            using (var leitor = new StreamReader(cliente.GetStream()))
            using (var escritor = new StreamWriter(cliente.GetStream()) { NewLine = "\r\n", AutoFlush = true })
            {
                var dados = new StringBuilder();
                escritor.WriteLine("220 teste");
                // A null line means the client closed the connection without QUIT.
                for (string linha; (linha = leitor.ReadLine()) != null && !linha.StartsWith("QUIT");)
                {
                    if (!linha.StartsWith("DATA")) { escritor.WriteLine("250 ok"); continue; }
                    escritor.WriteLine("354 ok");
                    while ((linha = leitor.ReadLine()) != ".") dados.AppendLine(linha);
                    escritor.WriteLine("250 ok");
                }
                escritor.WriteLine("221 ok");
                return dados.ToString();
            }
        }

        [Fact]
        public void SendMailKit_entrega_em_texto_puro()
        {
            var porta = ServidorTeste.PortaLivre();
            using (var smtp = SimpleSmtpServer.Start(porta))
            {
                // No HTML flag is given here, and the message is expected as plain text.
                new EnviaEmail().SendMailKit(Servidor(porta), "Protocolo", "corpo", new List<string> { "para@teste.example" });

                var email = Assert.Single(smtp.ReceivedEmail);
                Assert.Equal("Protocolo", email.Subject);
                Assert.Contains("Content-Type: text/plain", email.Data);
            }
        }
    }

    public class ServicoTotpTests
    {
        [Fact]
        public void Codigo_gerado_verifica_so_com_a_mesma_chave()
        {
            var servico = new ServicoTotp();
            // restante holds the seconds left in the current code's period, expected between 1 and
            // 30.
            var codigo = servico.GetCode("chave-do-usuario", out var restante);

            Assert.InRange(restante, 1, 30);
            // The code verifies under the key that produced it and fails under a different key.
            Assert.True(servico.Verify("chave-do-usuario", codigo, out _));
            Assert.False(servico.Verify("outra-chave", codigo, out _));
        }
    }
}
