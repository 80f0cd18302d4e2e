/*
 * Selects the "CSDevices" folder and the stdcall binding through Base; Init returns a new
 * instance.
 */
namespace DesktopModule.SAT.CSDevices
{
    internal class Framework : Base
    {
        public Framework() : base("CSDevices", "DLLStdCall")
        {
        }

        public static Base Init()
        {
            return new Framework();
        }
    }
}
