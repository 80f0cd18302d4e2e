/*
 * Selects the "Bematech" folder and the stdcall binding through Base; Init returns a new instance.
 */
namespace DesktopModule.SAT.Bematech
{
    internal class Framework : Base
    {
        public Framework() : base("Bematech", "DLLStdCall")
        {
        }

        public static Base Init()
        {
            return new Framework();
        }
    }
}
