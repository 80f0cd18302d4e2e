/*
 * Selects the "Telematica" folder and the stdcall binding through Base; Init returns a new
 * instance.
 */
namespace DesktopModule.SAT.Telematica
{
    internal class Framework : Base
    {
        public Framework() : base("Telematica", "DLLStdCall")
        {
        }

        public static Base Init()
        {
            return new Framework();
        }
    }
}
