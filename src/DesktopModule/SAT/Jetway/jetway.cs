/*
 * Selects the "Jetway" folder and the stdcall binding through Base; Init returns a new instance.
 */
namespace DesktopModule.SAT.Jetway
{
    internal class Framework : Base
    {
        public Framework() : base("Jetway", "DLLStdCall")
        {
        }

        public static Base Init()
        {
            return new Framework();
        }
    }
}
