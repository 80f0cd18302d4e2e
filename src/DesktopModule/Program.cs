/*
 * Runs as a single-request native messaging host. It first calls Registry.ExecuteRegistry, then
 * reads one request, logs its resource name and dispatches on that string to a SAT Controller
 * method, to the update launcher or to the version reply. The UPDATE, VERSION and unknown-resource
 * branches each answer with one JObject through Request.SendData. An exception thrown anywhere in
 * that sequence is logged and turned into an error reply instead of ending the process unhandled.
 */
using System;
using System.Reflection;

using DesktopModule.SAT;
using DesktopModule.Utils;
using Newtonsoft.Json.Linq;

namespace DesktopModule
{
    class Program
    {
        /// <see cref="https://developer.chrome.com/docs/extensions/mv3/nativeMessaging/#native-messaging-host"/>
        static void Main()
        {
            try
            {
                // This runs before the request is read, so if it throws, no request is consumed
                // and only the catch block's error reply is sent.
                Registry.ExecuteRegistry();
                dynamic data = Request.GetData();
                Log.Print("INDEX \"" + (string) data.resource + "\"");

                // The match is exact and case-sensitive. For example, "sat.ConsultarSAT" is not
                // matched and falls through to the default branch.
                switch ((string) data.resource)
                {
                    // Some controller calls get the whole request object, while the parameterless
                    // ones ignore any other fields the request carries.
                    case "SAT.AtivarSAT":
                        Controller.AtivarSAT(data);
                        break;
                    case "SAT.ComunicarCertificadoICPBRASIL":
                        Controller.ComunicarCertificadoICPBRASIL(data);
                        break;
                    case "SAT.EnviarDadosVenda":
                        Controller.EnviarDadosVenda(data);
                        break;
                    case "SAT.CancelarUltimaVenda":
                        Controller.CancelarUltimaVenda(data);
                        break;
                    case "SAT.ConsultarSAT":
                        Controller.ConsultarSAT();
                        break;
                    case "SAT.TesteFimAFim":
                        Controller.TesteFimAFim(data);
                        break;
                    case "SAT.ConsultarStatusOperacional":
                        Controller.ConsultarStatusOperacional();
                        break;
                    case "SAT.ConsultarNumeroSessao":
                        Controller.ConsultarNumeroSessao(data);
                        break;
                    case "SAT.ConfigurarInterfaceDeRede":
                        Controller.ConfigurarInterfaceDeRede(data);
                        break;
                    case "SAT.AssociarAssinatura":
                        Controller.AssociarAssinatura(data);
                        break;
                    case "SAT.AtualizarSoftwareSAT":
                        Controller.AtualizarSoftwareSAT();
                        break;
                    case "SAT.ExtrairLogs":
                        Controller.ExtrairLogs();
                        break;
                    case "SAT.BloquearSAT":
                        Controller.BloquearSAT();
                        break;
                    case "SAT.DesbloquearSAT":
                        Controller.DesbloquearSAT();
                        break;
                    case "SAT.TrocarCodigoDeAtivacao":
                        Controller.TrocarCodigoDeAtivacao(data);
                        break;
                    case "SAT.ConsultarUltimaSessaoFiscal":
                        Controller.ConsultarUltimaSessaoFiscal();
                        break;
                    case "SAT.SetarEquipamentoSAT":
                        Controller.SetarEquipamentoSAT(data);
                        break;
                    case "SAT.SetarCodigoDeAtivacao":
                        Controller.SetarCodigoDeAtivacao(data);
                        break;
                    case "SAT.X64EquipmentList":
                        Controller.X64EquipmentList();
                        break;
                    case "SAT.X86EquipmentList":
                        Controller.X86EquipmentList();
                        break;
                    case "UPDATE":
                        {
                            // The batch file is started without waiting for it, so the reply below
                            // goes out while the update may still be running, and its outcome is
                            // never reported back.
                            System.Diagnostics.Process process = new System.Diagnostics.Process();
                            process.StartInfo.FileName = "system-update.bat";
                            process.StartInfo.CreateNoWindow = true;
                            process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                            process.Start();

                            dynamic content = new JObject();
                            content.message = "Verificando atualização do sistema.";
                            Request.SendData(content);
                        }
                        break;
                    case "VERSION":
                        {
                            dynamic content = new JObject();
                            content.message = Version();
                            Request.SendData(content);
                        }
                        break;
                    default:
                        dynamic result = new JObject();
                        // The requested name is echoed back. For example, resource "SAT.Foo" gives
                        // the message "Recurso 'SAT.Foo' não localizado."
                        result.message = string.Format("Recurso '{0}' não localizado.", (string) data.resource);
                        Request.SendData(result);
                        break;
                }
            }
            catch (Exception ex)
            {
                // This catch covers failures while reading the request, during dispatch and in the
                // earlier replies.
                Log.Print("ERROR \"" + ex.Message + "\"");
                dynamic content = new JObject();
                // Error replies carry both error and message, while the branches above send only
                // message, so the presence of error tells the caller the request failed.
                content.error = "An error occurred while sending the native message";
                content.message = ex.Message;
                Request.SendData(content);
            }
        }

        /// <summary>
        /// Reads the version of the assembly containing this code, not of the calling assembly.
        /// </summary>
        public static string Version()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
}
