/*
 * Selects the "Sweda" folder and stdcall binding through Base; Init returns a new instance.
 */
namespace DesktopModule.SAT.Sweda
{
    internal class Framework : Base
    {
        public Framework() : base("Sweda", "DLLStdCall")
        {
        }

        public static Base Init()
        {
            return new Framework();
        }
    }
}
