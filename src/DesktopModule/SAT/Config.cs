/*
 * Reads SAT settings from small text files kept by Data: which device is configured, its
 * activation code, and a rolling session counter. Valid checks that a device has been chosen and,
 * if not, reports that back through Request before returning false. EquipamentoSAT maps the stored
 * device name to the Init result of the matching vendor framework. NumeroSessao advances the
 * counter and saves it on every call.
 */
using DesktopModule.Utils;
using Newtonsoft.Json.Linq;

namespace DesktopModule.SAT
{
    public class Config
    {
        internal static bool Valid()
        {
            // Data.Load creates a missing file as empty, so a never-configured device reads as ""
            // instead of throwing.
            if (Data.Load("fab-SAT.txt") == "")
            {
                // The dynamic type lets the message property be added to the JObject by name.
                dynamic dataResponse = new JObject();
                dataResponse.message = "SAT-CFe não configurado.";

                Request.SendData(dataResponse);
                
                return false;
            }
            else
                return true;
        }

        internal static Base EquipamentoSAT()
        {
            // The stored text must match a label exactly, including case; an empty or unknown
            // value falls through to the Emulador default.
            switch (Data.Load("fab-SAT.txt"))
            {
                case "Bematech":
                    return Bematech.Framework.Init();
                case "ControlID":
                    return ControlID.Framework.Init();
                case "CS Devices":
                    return CSDevices.Framework.Init();
                case "Daruma":
                    return Daruma.Framework.Init();
                case "Dimep":
                    return Dimep.Framework.Init();
                case "Elgin":
                    return Elgin.Framework.Init();
                case "Emulador":
                    return Emulador.Framework.Init();
                case "Gertec":
                    return Gertec.Framework.Init();
                case "Jetway":
                    return Jetway.Framework.Init();
                case "Kryptus":
                    return Kryptus.Framework.Init();
                case "Nitere":
                    return Nitere.Framework.Init();
                case "Sweda":
                    return Sweda.Framework.Init();
                case "Tanca":
                    return Tanca.Framework.Init();
                case "Telematica":
                    return Telematica.Framework.Init();
                case "Urano":
                    return Urano.Framework.Init();
                default:
                    return Emulador.Framework.Init();
            }
        }

        internal static string CodigoDeAtivacao()
        {
            return Data.Load("cod-SAT.txt");
        }

        /// <summary>
        /// Each call uses up one number. With "41" stored, it returns and saves 42. An empty file
        /// yields 1, and 9999999 wraps to 1, so values stay between 1 and 9999999.
        /// </summary>
        internal static int NumeroSessao()
        {
            string text = Data.Load("sess-SAT.txt");

            int result = text == "" ? 1 : int.Parse(text) + 1;

            if (result > 9999999)
                result = 1;

            Data.Save("sess-SAT.txt", result.ToString());

            return result;
        }
    }
}
