/*
 * Selects the "Dimep" folder and stdcall binding through Base; Init returns a new instance.
 */
namespace DesktopModule.SAT.Dimep
{
    internal class Framework : Base
    {
        public Framework() : base("Dimep", "DLLStdCall")
        {
        }

        public static Base Init()
        {
            return new Framework();
        }
    }
}
