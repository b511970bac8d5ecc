/*
 * Sends one e-mail over SMTP using the server, port, SSL setting, credentials, recipients,
 * subject, body and attachments carried in the company's e-mail settings. Nothing is thrown to the
 * caller: success returns an empty string, and any exception becomes a returned error text
 * followed by the exception message.
 */
using Sigee.DTO;
using System;
using System.Net.Mail;
using System.Net;

namespace Sigee.BLL
{
    public class EmailBLL
    {
        public string EnviarEmail(EmpresaDTO empresaDTO)
        {
            try
            {
                using MailMessage mail = new MailMessage();

                // Split always yields at least one element, so the length checks below always
                // pass. Empty entries from a blank list or doubled commas are skipped, but entries
                // are not trimmed.
                string[] destinatarios = empresaDTO.Email.Destinararios.Split(',');
                string[] cc = empresaDTO.Email.Cc.Split(',');

                if (destinatarios.Length > 0)
                {
                    foreach (string email in destinatarios)
                    {
                        if (email != "")
                        {
                            mail.To.Add(email);
                        }
                    }
                }

                if (cc.Length > 0)
                {
                    foreach (string email in cc)
                    {
                        if (email != "")
                        {
                            mail.CC.Add(email);
                        }
                    }
                }

                mail.Subject = empresaDTO.Email.Assunto;
                mail.IsBodyHtml = empresaDTO.Email.EmailHtml;
                mail.Body = empresaDTO.Email.CorpoEmail;
                // The sender address is the authentication user lowercased and trimmed, while the
                // credentials below use that user exactly as stored.
                mail.From = new MailAddress(empresaDTO.Email.UsuarioAutenticacao.ToLower().Trim());

                if (empresaDTO.Email.Anexos != null)
                {
                    if (empresaDTO.Email.Anexos.Count > 0)
                    {
                        for (int i = 0; i < empresaDTO.Email.Anexos.Count; i++)
                        {
                            mail.Attachments.Add(new Attachment(empresaDTO.Email.Anexos[i]));
                        }
                    }
                }

                using SmtpClient client = new SmtpClient(empresaDTO.Email.ServidorSmtp, empresaDTO.Email.Porta);
                client.EnableSsl = empresaDTO.Email.HabilitaSsl;
                client.UseDefaultCredentials = false;
                client.Credentials = new NetworkCredential(empresaDTO.Email.UsuarioAutenticacao, empresaDTO.Email.SenhaAutenticacao);
                client.Send(mail);

                // Both using declarations dispose the client and the message when the try block is
                // left, on success or on failure.
                return "";
            }
            catch (Exception ex)
            {
                return "Erro ao enviar o e-mail: " + ex.Message ;
            }
        }
    }
}
